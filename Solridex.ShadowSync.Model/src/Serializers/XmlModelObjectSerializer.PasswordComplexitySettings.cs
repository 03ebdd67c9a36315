/*
 * Writes PasswordComplexitySettings as child elements in the ShadowSync namespace, one for each
 * property that has a value, and then closes the element the caller opened.
 */
using Solridex.Core;
using System.Xml;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.Model.Serializers
{
	/// <summary>A serializer for the Solridex.ShadowSync.Model.PasswordComplexitySettings class.</summary>
	public partial class XmlModelObjectSerializer : IXmlSerializer<PasswordComplexitySettings>
	{
		/// <summary>Serializes the given object to the specified XML writer.</summary>
		async Task IXmlSerializer<PasswordComplexitySettings>.SerializeAsync(PasswordComplexitySettings element, XmlWriter xmlWriter)
		{
			// The namespace is declared only when no enclosing element already binds it, and
			// before any child element so that the attribute lands on the open start tag.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}

			// An unset nullable setting is omitted rather than written empty. For a MinimumLength
			// of 8, the output is <MinimumLength>8</MinimumLength>.
			if (element.MinimumLength != null)
			{
				xmlWriter.WriteElementString("MinimumLength", NAMESPACE_ShadowSync, element.MinimumLength.Value.ToString());
			}

			if (element.HistoryCount != null)
			{
				xmlWriter.WriteElementString("HistoryCount", NAMESPACE_ShadowSync, element.HistoryCount.Value.ToString());
			}

			if (element.PatternLength != null)
			{
				xmlWriter.WriteElementString("PatternLength", NAMESPACE_ShadowSync, element.PatternLength.Value.ToString());
			}

			// Boolean settings are written with Boolean.ToString, which gives "True" or "False",
			// so anything that reads them back must accept that capitalisation.
			if (element.IsCaseSensitive != null)
			{
				xmlWriter.WriteElementString("IsCaseSensitive", NAMESPACE_ShadowSync, element.IsCaseSensitive.Value.ToString());
			}

			if (element.RequireUpperCase != null)
			{
				xmlWriter.WriteElementString("RequireUpperCase", NAMESPACE_ShadowSync, element.RequireUpperCase.Value.ToString());
			}

			if (element.RequireLowerCase != null)
			{
				xmlWriter.WriteElementString("RequireLowerCase", NAMESPACE_ShadowSync, element.RequireLowerCase.Value.ToString());
			}

			if (element.RequireNumerical != null)
			{
				xmlWriter.WriteElementString("RequireNumerical", NAMESPACE_ShadowSync, element.RequireNumerical.Value.ToString());
			}

			if (element.RequireSpecial != null)
			{
				xmlWriter.WriteElementString("RequireSpecial", NAMESPACE_ShadowSync, element.RequireSpecial.Value.ToString());
			}

			if (element.UsernamePatternLength != null)
			{
				xmlWriter.WriteElementString("UsernamePatternLength", NAMESPACE_ShadowSync, element.UsernamePatternLength.Value.ToString());
			}

			// This closes the caller's WriteStartElement, so the caller must not close the element
			// itself.
			xmlWriter.WriteEndElement();
		}
	}
}
