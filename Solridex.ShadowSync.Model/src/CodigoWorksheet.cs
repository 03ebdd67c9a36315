/*
 * A worksheet identified by Uri that holds its list of CodigoMessage entries.
 */
namespace Solridex.ShadowSync.Model
{
    public class CodigoWorksheet
    {
        public Uri? Id { get; set; }

        public List<CodigoMessage>? Messages { get; set; }


    }
}
