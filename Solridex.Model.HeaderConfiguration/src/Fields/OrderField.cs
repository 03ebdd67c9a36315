/*
 * Identifies one order attribute by an OrderFieldProperty value. It offers visitor dispatch, value
 * equality with a matching hash, and conversion to a Field whose Source is Order; the static
 * members are ready-made shared instances.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.Fields
{
    public class OrderField : IField, IEquatable<OrderField>
    {
        public OrderFieldProperty Property { get; set; }

        public T ApplyVisitor<T>(IFieldVisitor<T> visitor) => visitor.Visit(this);
        public TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state) => visitor.Visit(this, state);
        /// <summary>
        /// Equal only when Property matches; a null argument gives false.
        /// </summary>
        public bool Equals(OrderField other) => other?.Property == Property;
        public override bool Equals(object obj) => Equals(obj as OrderField);
        public override int GetHashCode() => String.Format("{0}.{1}", typeof(OrderField).FullName, Property).GetHashCode();
        /// <summary>
        /// Uses Source "Order" and the enum member name, so OrderField.URI becomes Order.URI;
        /// renaming an enum member changes this text.
        /// </summary>
        public Field ToField() => new Field { Source = Sources.Order, Attribute = Property.ToString() };

        /// <summary>
        /// readonly fixes only the reference, and Property stays settable, so a change made through
        /// one of these shared instances affects every holder and changes its hash.
        /// </summary>
        public static readonly OrderField AccessionNumber = new OrderField { Property = OrderFieldProperty.AccessionNumber };
        public static readonly OrderField DateObserved = new OrderField { Property = OrderFieldProperty.DateObserved };
        public static readonly OrderField Description = new OrderField { Property = OrderFieldProperty.Description };
        public static readonly OrderField OrderingPhysician = new OrderField { Property = OrderFieldProperty.OrderingPhysician };
        public static readonly OrderField OrderNumber = new OrderField { Property = OrderFieldProperty.OrderNumber };
        public static readonly OrderField OrderStatus = new OrderField { Property = OrderFieldProperty.OrderStatus };
        public static readonly OrderField URI = new OrderField { Property = OrderFieldProperty.URI };
    }
}
