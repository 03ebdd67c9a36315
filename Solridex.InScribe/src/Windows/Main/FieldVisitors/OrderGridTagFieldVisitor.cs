/*
 * Gives each order field property a string tag, and null for other field kinds or an unmatched
 * order property. The tags are the same names OrderBindingDataFieldVisitor uses as binding paths,
 * so a tag and a binding produced for one property agree.
 */
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    public class OrderGridTagFieldVisitor : IFieldVisitor<string>
    {
        #region IFieldVisitor<string> Members

        public string Visit(OrderField field)
        {
            switch (field.Property)
            {
                case OrderFieldProperty.AccessionNumber: return "AccessionNumber";
                case OrderFieldProperty.DateObserved: return "DateObserved";
                case OrderFieldProperty.Description: return "Description";
                case OrderFieldProperty.OrderingPhysician: return "OrderingPhysician";
                case OrderFieldProperty.OrderNumber: return "OrderNumber";
                // OrderStatus is tagged OrderStatusCode rather than its own name.
                case OrderFieldProperty.OrderStatus: return "OrderStatusCode";
                default:
                    return null;
            }
        }

        public string Visit(HeaderField field)
        {
            return null;
        }

        public string Visit(UnknownField field)
        {
            return null;
        }

        public string Visit(PatientVisitField field)
        {
            return null;
        }

        public string Visit(PatientField field)
        {
            return null;
        }

        #endregion
    }
}
