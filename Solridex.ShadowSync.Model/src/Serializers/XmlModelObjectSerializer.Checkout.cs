/*
 * Reads a Checkout from XML by walking the children of the current element and handing
 * WorkItemTypes, LocalWorkItems and CorrectionItem to other serializers, each of which consumes
 * its own child element. Unrecognised names, foreign namespaces and non-element nodes are skipped,
 * and the loop ends once the parent's end tag has been consumed.
 */
using Solridex.Core;
using System;
using System.Xml;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.Model.Serializers
{
	/// <summary>A serializer for the Solridex.ShadowSync.Model.Checkout class.</summary>
	public partial class XmlModelObjectSerializer : IXmlSerializer<Checkout>
	{
		/// <summary>Deserializes the specified XML reader into an object.</summary>
		async Task<Checkout> IXmlSerializer<Checkout>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new Checkout();

			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}

			// Captured before Read because Read moves off the start tag; for <Checkout/> this is
			// true and a fresh Checkout with nothing set is returned.
			var isEmptyElement = xmlReader.IsEmptyElement;

			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
						{
							switch (xmlReader.LocalName)
							{
								case "WorkItemTypes":
									data.WorkItemTypes = await internalSerializer34.DeserializeAsync(xmlReader);
									break;

								case "LocalWorkItems":
									data.LocalWorkItems = await internalSerializer35.DeserializeAsync(xmlReader);
									break;

								case "CorrectionItem":
									data.CorrectionItem = await ((IXmlSerializer<CorrectionItem>)this).DeserializeAsync(xmlReader);
									break;

								// We don't know how to handle these items so we
								// skip them.

								default:
									await xmlReader.SkipAsync();
									break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;

					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;

					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}
	}
}
