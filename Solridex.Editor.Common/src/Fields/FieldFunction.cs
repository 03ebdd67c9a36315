/*
 * Defines the modifiers that follow a field's type in bracketed text, one class per syntax that
 * ParseFieldFunctions recognises, each holding that syntax's argument. Like fields, each class
 * double-dispatches: the void ApplyVisitor calls the visitor overload for its own type, and the
 * generic one returns that overload's result. A visitor can therefore compute a value per function
 * without casting. Every property stays settable after construction.
 */
using System.Collections.Generic;
using Solridex.Editor.Common;

namespace Solridex.Editor.Common.Fields
{
    public abstract class FieldFunction
    {
        public abstract void ApplyVisitor(IFieldFunctionVisitor visitor);

        public abstract T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor);
    }

    /// <summary>
    /// Value is the whole raw segment as written, e.g. "case(Upper)" or "if(a,b)", so unrecognised
    /// text survives parsing.
    /// </summary>
    public class UnknownFieldFunction : FieldFunction
    {
        public UnknownFieldFunction(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>
    /// Built from "use(x)" with Name "x"; "use()" gives an empty name.
    /// </summary>
    public class GetDiscreteDataFieldFunction : FieldFunction
    {
        public GetDiscreteDataFieldFunction(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>
    /// Built from "name(x)" with Name "x".
    /// </summary>
    public class SetDiscreteDataFieldFunction : FieldFunction
    {
        public SetDiscreteDataFieldFunction(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>
    /// Built from "caption(text)". Text may hold slashes or spaces but no colon, since segments are
    /// split at colons.
    /// </summary>
    public class CaptionFieldFunction : FieldFunction
    {
        public CaptionFieldFunction(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>
    /// Built from "default(value)", e.g. "yes|no:default(no)" gives Value "no".
    /// </summary>
    public class DefaultSelectionFieldFunction : FieldFunction
    {
        public DefaultSelectionFieldFunction(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>
    /// Built from "multiselect(and)" with Conjunction "and"; "multiselect()" gives an empty one.
    /// </summary>
    public class MultiSelectFieldFunction : FieldFunction
    {
        public MultiSelectFieldFunction(string conjunction)
        {
            Conjunction = conjunction;
        }

        public string Conjunction { get; set; }

        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>
    /// Built only for the four lower-case arguments upper, lower, title and sentence of
    /// "case(...)".
    /// </summary>
    public class TextCaseFieldFunction : FieldFunction
    {
        public TextCaseFieldFunction(TextCase value)
        {
            Value = value;
        }

        public TextCase Value { get; set; }

        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>
    /// Built from "if(name=value,true,false)". None of the four parts contains a comma, and the
    /// name and value contain no '='.
    /// </summary>
    public class ConditionalFieldFunction : FieldFunction
    {
        public ConditionalFieldFunction(string fieldName, string fieldValue, string trueValue, string falseValue)
        {
            FieldName = fieldName;
            FieldValue = fieldValue;
            TrueValue = trueValue;
            FalseValue = falseValue;
        }

        public string FieldName { get; set; }
        public string FieldValue { get; set; }
        public string TrueValue { get; set; }
        public string FalseValue { get; set; }

        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>
    /// Built only from the exact segment "noprog()" and carries no data.
    /// </summary>
    public class NoProgressFieldFunction : FieldFunction
    {
        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>
    /// Built only from the exact segment "hidden()" and carries no data.
    /// </summary>
    public class HiddenFieldFunction : FieldFunction
    {
        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>
    /// Built from a slash-separated segment such as "a/b/c". Items are in order with empties kept,
    /// and there are always at least two because the segment held a slash.
    /// </summary>
    public class ListFieldFunction : FieldFunction
    {
        public List<string> Items { get; set; }

        public ListFieldFunction(List<string> items)
        {
            Items = items;
        }

        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }
        
        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }
}
