/*
 * Identifies a document header attribute by a HeaderFieldProperty value. It supports value
 * equality, visitor dispatch and conversion to the generic Field form, and its static members are
 * shared ready-made instances.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.Fields
{
    public class HeaderField : IField, IEquatable<HeaderField>
    {
        public HeaderFieldProperty Property { get; set; }

        public T ApplyVisitor<T>(IFieldVisitor<T> visitor) => visitor.Visit(this);
        public TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state) => visitor.Visit(this, state);
        /// <summary>
        /// When other is null, other?.Property is null, which never equals a set enum value, so the
        /// result is false.
        /// </summary>
        public bool Equals(HeaderField other) => other?.Property == Property;
        public override bool Equals(object obj) => Equals(obj as HeaderField);
        /// <summary>
        /// Hashes text such as "Solridex.Model.HeaderConfiguration.Fields.HeaderField.Author",
        /// which agrees with Equals and differs from the text of other field kinds that hold the
        /// same member name.
        /// </summary>
        public override int GetHashCode() => String.Format("{0}.{1}", typeof(HeaderField).FullName, Property).GetHashCode();
        public Field ToField() => new Field { Source = Sources.Header, Attribute = Property.ToString() };

        public static readonly HeaderField DateDictated = new HeaderField { Property = HeaderFieldProperty.DateDictated };
        public static readonly HeaderField Author = new HeaderField { Property = HeaderFieldProperty.Author };
        public static readonly HeaderField DocumentType = new HeaderField { Property = HeaderFieldProperty.DocumentType };
        public static readonly HeaderField Location = new HeaderField { Property = HeaderFieldProperty.Location };
        public static readonly HeaderField PatientLetter = new HeaderField { Property = HeaderFieldProperty.PatientLetter };
    }
}
