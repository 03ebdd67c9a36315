/*
 * Holds text content together with its media type, and either may be null.
 */
namespace Solridex.InScribe.ServiceProxy.Data
{
	public class StringMediaContent
	{
		public string? ContentString { get; set; }

		public string? MediaType { get; set; }
	}
}
