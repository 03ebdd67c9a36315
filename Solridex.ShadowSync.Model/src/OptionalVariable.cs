/*
 * A single name and value pair, both stored as strings.
 */
namespace Solridex.ShadowSync.Model
{
	public class OptionalVariable
	{
		public string Name { get; set; }
		public string Value { get; set; }
	}
}
