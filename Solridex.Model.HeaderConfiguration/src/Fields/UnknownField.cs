/*
 * Carries a field from any source as free Source and Attribute strings, which are fixed at
 * construction so its hash stays stable.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.Fields
{
    public class UnknownField : IField, IEquatable<UnknownField>
    {
        public string Source { get; private set; }
        public string Attribute { get; private set; }
        public UnknownField(string source, string attribute)
        {
            Source = source;
            Attribute = attribute;
        }

        public T ApplyVisitor<T>(IFieldVisitor<T> visitor) => visitor.Visit(this);
        public TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state) => visitor.Visit(this, state);
        public bool Equals(UnknownField other) => other != null && other.Source == Source && other.Attribute == Attribute;
        public override bool Equals(object obj) => Equals(obj as UnknownField);
        /// <summary>
        /// Null parts format as empty text. The pairs ("Lab.X","Y") and ("Lab","X.Y") hash the same
        /// string, yet Equals still separates them. An UnknownField that matches a known field's
        /// ToField output never equals that field.
        /// </summary>
        public override int GetHashCode() => String.Format("{0}: {1}.{2}", typeof(UnknownField).FullName, Source, Attribute).GetHashCode();
        public Field ToField() => new Field { Source = Source, Attribute = Attribute };
    }
}
