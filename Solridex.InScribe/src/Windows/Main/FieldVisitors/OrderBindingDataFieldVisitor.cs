/*
 * Maps each order field property to a binding path on the order object. These bindings have no
 * Source, so they resolve against whatever DataContext they are applied under. The Visit methods
 * are explicit interface implementations, reachable only through IFieldVisitor<BindingBase>. Only
 * order fields produce a binding, and other field kinds or unmatched order properties return null.
 */
using System.Windows.Data;
using Solridex.InScribe.ValueConverters;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    public class OrderBindingDataFieldVisitor : IFieldVisitor<BindingBase>
    {
        #region IFieldVisitor<BindingBase> Members

        BindingBase IFieldVisitor<BindingBase>.Visit(HeaderField field)
        {
            return null;
        }

        BindingBase IFieldVisitor<BindingBase>.Visit(UnknownField field)
        {
            return null;
        }
        BindingBase IFieldVisitor<BindingBase>.Visit(OrderField field)
        {
            // These paths match the strings OrderGridTagFieldVisitor returns for the same
            // properties, including OrderStatus mapping to OrderStatusCode.
            Binding binding;

            switch (field.Property)
            {
                case OrderFieldProperty.AccessionNumber: binding = new Binding("AccessionNumber"); break;
                // DateObserved is the only binding here that carries a converter.
                case OrderFieldProperty.DateObserved: binding = new Binding("DateObserved") { Converter = new DateTimeOffsetStringValueConverter() }; break;
                case OrderFieldProperty.Description: binding = new Binding("Description"); break;
                case OrderFieldProperty.OrderingPhysician: binding = new Binding("OrderingPhysician"); break;
                case OrderFieldProperty.OrderNumber: binding = new Binding("OrderNumber"); break;
                case OrderFieldProperty.OrderStatus: binding = new Binding("OrderStatusCode"); break;
                default:
                    return null;
            }

            return binding;
        }

        BindingBase IFieldVisitor<BindingBase>.Visit(PatientVisitField field)
        {
            return null;
        }

        BindingBase IFieldVisitor<BindingBase>.Visit(PatientField field)
        {
            return null;
        }

        #endregion
    }
}
