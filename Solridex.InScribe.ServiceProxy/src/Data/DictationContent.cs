/*
 * Holds raw dictation bytes together with their media type, and either may be null.
 */
namespace Solridex.InScribe.ServiceProxy.Data
{
	public class DictationContent
	{
		public byte[]? ContentBytes { get; set; }
		public string? MediaType { get; set; }
	}
}
