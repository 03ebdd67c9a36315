/*
 * Pairs a recipient user id string with an acknowledged flag.
 */
namespace Solridex.ShadowSync.Model
{
    public class CodigoReceiptAcknowledgment
    {
        public string? UserId { get; set; }

        public bool? IsAcknowledged { get; set; }
    }
}
