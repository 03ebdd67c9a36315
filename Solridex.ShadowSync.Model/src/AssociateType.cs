/*
 * Pairs a name with a client code string, and both are optional.
 */
namespace Solridex.ShadowSync.Model
{
    public class AssociateType
    {
        public string? Name { get; set; }
        public string? ClientCode { get; set; }
    }
}
