/*
 * A location described only by code, name and description strings, without an id.
 */
namespace Solridex.ShadowSync.Model
{
	public class LocationResource
	{
		public string Code { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
    }
}
