/*
 * Defines the field objects the parser produces: an abstract base carrying a display name and a
 * sequence of field functions, and one subclass per field kind holding that kind's data. Each
 * subclass overrides both visitor methods to pass itself to the visitor overload for its own type,
 * so visitor code picks per-kind behaviour without type checks. The async form returns whatever
 * Task the visitor returns and passes the cancellation token through.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Editor.Common.Fields
{
    public abstract class Field
    {
        public abstract void ApplyVisitor(IFieldVisitor visitor);
        public abstract Task<T> ApplyVisitorAsync<T>(IAsyncFieldVisitor<T> visitor, CancellationToken cancellationToken);

        /// <summary>
        /// May be null: Parse leaves it unset on the UnknownField results from unparseable TIME or
        /// MSECTIME text.
        /// </summary>
        public IEnumerable<FieldFunction> Functions { get; set; }

        public string DisplayName { get; set; }
    }

    public class UnknownField : Field
    {
        public override void ApplyVisitor(IFieldVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override Task<T> ApplyVisitorAsync<T>(IAsyncFieldVisitor<T> visitor, CancellationToken cancellationToken)
        {
            return visitor.VisitAsync(this, cancellationToken);
        }
    }

    public class ChoiceField : Field
    {
        /// <summary>
        /// The pieces of a '|'-separated type, in order, with empty pieces included.
        /// </summary>
        public IEnumerable<string> Values { get; set; }

        public override void ApplyVisitor(IFieldVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override Task<T> ApplyVisitorAsync<T>(IAsyncFieldVisitor<T> visitor, CancellationToken cancellationToken)
        {
            return visitor.VisitAsync(this, cancellationToken);
        }
    }

    public class DictationTemplateField : Field
    {
        public string Name { get; set; }
        /// <summary>
        /// True when parsed from TEMPLATEUSE and false for TEMPLATE.
        /// </summary>
        public bool IsIndirectReference { get; set; }

        public override void ApplyVisitor(IFieldVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override Task<T> ApplyVisitorAsync<T>(IAsyncFieldVisitor<T> visitor, CancellationToken cancellationToken)
        {
            return visitor.VisitAsync(this, cancellationToken);
        }
    }

    public class DictationTimeMarkerField : Field
    {
        /// <summary>
        /// An offset read as minutes:seconds from TIME or as milliseconds from MSECTIME.
        /// </summary>
        public TimeSpan Marker { get; set; }
        /// <summary>
        /// Chooses which of those two forms GetFieldString writes.
        /// </summary>
        public bool UseMSecTimestamp { get; set; }

        public override void ApplyVisitor(IFieldVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override Task<T> ApplyVisitorAsync<T>(IAsyncFieldVisitor<T> visitor, CancellationToken cancellationToken)
        {
            return visitor.VisitAsync(this, cancellationToken);
        }
    }

    public class CurrentDateField : Field
    {
        public override void ApplyVisitor(IFieldVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override Task<T> ApplyVisitorAsync<T>(IAsyncFieldVisitor<T> visitor, CancellationToken cancellationToken)
        {
            return visitor.VisitAsync(this, cancellationToken);
        }
    }

    public class ProblemListField : Field
    {
        public string Name { get; set; }

        public override void ApplyVisitor(IFieldVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override Task<T> ApplyVisitorAsync<T>(IAsyncFieldVisitor<T> visitor, CancellationToken cancellationToken)
        {
            return visitor.VisitAsync(this, cancellationToken);
        }
    }

    public class DemographicsField : Field
    {
        /// <summary>
        /// Chosen by Parse from the field's type name.
        /// </summary>
        public DemographicsFieldReference Reference { get; set; }

        public override void ApplyVisitor(IFieldVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override Task<T> ApplyVisitorAsync<T>(IAsyncFieldVisitor<T> visitor, CancellationToken cancellationToken)
        {
            return visitor.VisitAsync(this, cancellationToken);
        }
    }
}
