/*
 * A single key and value pair, both held as Uri.
 */
namespace Solridex.ShadowSync.Model
{
    public class UriKeyValueConstruct
    {
        public Uri? Key { get; set; }
        public Uri? Value { get; set; }
    }
}
