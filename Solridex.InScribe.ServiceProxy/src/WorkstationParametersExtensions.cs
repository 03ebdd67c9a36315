/*
 * Turns WorkstationParameters into a Base64 string by first serializing it to an XML document and
 * then encoding that XML as UTF-8 bytes.
 */
using System.Threading.Tasks;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using Solridex.Core;

namespace Solridex.InScribe.ServiceProxy
{
	public static class WorkstationParametersExtensions
	{
		public static async Task<string?> ToBase64StringAsync(this WorkstationParameters? workstationParameters)
		{
			// A null input gives a null result instead of an exception.
			if (workstationParameters is null)
				return null;

			IXmlSerializer<WorkstationParameters> xmlSerializer = new WorkstationParametersXmlSerializer();
			// The root element is named "WorkstationParameters".
			var xmlString = await xmlSerializer.SerializeDocumentAsync(workstationParameters, "WorkstationParameters", false);

			// Base64 makes the UTF-8 XML bytes into plain ASCII text. For example, three input
			// bytes become four output characters.
			return System.Convert.ToBase64String(TextEncodings.UTF8.GetBytes(xmlString));
		}
	}
}
