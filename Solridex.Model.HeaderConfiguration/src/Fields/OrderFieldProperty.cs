/*
 * Order attributes; OrderField.ToField uses each member name as its Attribute text.
 */
namespace Solridex.Model.HeaderConfiguration.Fields
{
    public enum OrderFieldProperty
    {
        OrderNumber,
        Description,
        OrderStatus,
        OrderingPhysician,
        AccessionNumber,
        DateObserved,
        URI
    }
}
