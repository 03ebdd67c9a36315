/*
 * Converts several model types to and from XML child elements in one fixed namespace, with one
 * Read/Write pair per type. Every reader starts on the wrapper element's start tag. It fills
 * properties from the child elements it recognises, skips all other nodes, and consumes the
 * wrapper's end tag, so the reader is left on the node after the wrapper. Every writer emits child
 * elements only for properties that are non-null or have a value; the caller writes the wrapper
 * tags around them. Nested values are read and written through other methods of this partial
 * class, which must keep the same contract.
 */
using System.Globalization;
using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers;

public partial class XmlModelSerializer
{
	/// <summary>
	/// Builds a Resource from its wrapper element. For example,
	/// &lt;Resource&gt;&lt;Code&gt;A&lt;/Code&gt;&lt;Extra/&gt;&lt;Name&gt;B&lt;/Name&gt;&lt;/Resource&gt;
	/// gives Code "A" and Name "B". Extra is skipped, Id keeps the value new Resource() gave it,
	/// and the reader ends just past &lt;/Resource&gt;.
	/// </summary>
	public async Task<Resource> ReadResourceAsync(XmlReader xmlReader)
	{
		var data = new Resource();

		// IsStartElement first moves past whitespace, comments and processing instructions to
		// content. The check then rejects a reader that is not on an element, such as one at end
		// of input or on an end tag, before any node is consumed.
		if (xmlReader.IsStartElement() == false)
		{
			throw new InvalidOperationException();
		}

		// IsEmptyElement must be captured before Read, because after Read it describes the next
		// node. For <Resource/> there is no end tag to consume. Without this early return, the
		// loop would read the parent's end tag as its own.
		bool isEmpty = xmlReader.IsEmptyElement;

		// If Read reports end of input, or the element was self-closing, the result keeps all its
		// default property values.
		if (xmlReader.Read() == false || isEmpty) return data;

		// The loop leaves only through the return on the wrapper's end tag, or through an
		// exception from one of the reads.
		while (true)
		{
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
				{
					// Matching uses both namespace and local name. A child such as Code in any
					// other namespace falls to the else branch and is skipped.
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
					{
						switch (xmlReader.LocalName)
						{
							case "Code":
							{
								// ReadElementContentAsString consumes the start tag, the text and
								// the end tag. The reader is left on the next sibling, so break
								// can return straight to the switch. A repeated element overwrites
								// the earlier value, so the last one wins.
								data.Code = xmlReader.ReadElementContentAsString();
								break;
							}

							case "Id":
							{
								// ReadElementContentAsUri comes from an imported extension. Like
								// the string read, it consumes the whole child element.
								data.Id = xmlReader.ReadElementContentAsUri();
								break;
							}

							case "Name":
							{
								data.Name = xmlReader.ReadElementContentAsString();
								break;
							}
							default:
							{
								// Unrecognised names in the namespace are skipped together with
								// all their descendants, so extra elements do not stop the read.
								await xmlReader.SkipAsync();
								break;
							}
						}
					}
					else
					{
						await xmlReader.SkipAsync();
					}
					break;
				}

				// Every child element is consumed whole, so an end tag seen here belongs to the
				// wrapper. ReadEndElement moves past it, and the nested-read callers in this class
				// depend on that final position.
				case XmlNodeType.EndElement:
				{
					xmlReader.ReadEndElement();
					return data;
				}
				default:
				{
					// Whitespace, text and comments between children land here. Skip on a node
					// that is not an element just advances one node.
					await xmlReader.SkipAsync();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Writes only the child elements of a Resource; the caller must open and close the wrapper.
	/// The order here (Id, Code, Name) differs from the order of the reader's cases. This does not
	/// matter, because the reader matches children in any order.
	/// </summary>
	public async Task WriteResourceAsync(Resource data, XmlWriter xmlWriter)
	{
		// Each string value goes through RemoveInvalidXmlCharacters before WriteElementString.
		// Null properties are omitted entirely rather than written as empty elements.
		if (null != data.Id)
			xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", data.Id.ToString().RemoveInvalidXmlCharacters());

		if (null != data.Code)
			xmlWriter.WriteElementString("Code", "http://solridex.com/ShadowSync", data.Code.RemoveInvalidXmlCharacters());

		if (null != data.Name)
			xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.Name.RemoveInvalidXmlCharacters());

		// All writes above are synchronous. Awaiting an already-completed task returns at once and
		// adds no asynchronous work.
		await Task.FromResult(0);
	}

	/// <summary>
	/// Reads a Ticket from its wrapper element by the same pattern as ReadResourceAsync,
	/// recognising 14 child names. Uris, strings, nullable integers and Atom-formatted dates each
	/// use their own reader extension.
	/// </summary>
	public async Task<Ticket> ReadTicketAsync(XmlReader xmlReader)
	{
		var data = new Ticket();
			
		if (xmlReader.IsStartElement() == false)
		{
			throw new InvalidOperationException();
		}

		bool isEmpty = xmlReader.IsEmptyElement;

		if (xmlReader.Read() == false || isEmpty) return data;

		while (true)
		{
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
				{
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
					{
						switch (xmlReader.LocalName)
						{
							case "Application":
							{
								data.Application = xmlReader.ReadElementContentAsUri();
								break;
							}

							case "Assignee":
							{
								data.Assignee = xmlReader.ReadElementContentAsUri();
								break;
							}

							case "Caller":
							{
								data.Caller = xmlReader.ReadElementContentAsString();
								break;
							}

							case "DateClosed":
							{
								// The Atom date reader pairs with ToAtomDateString in
								// WriteTicketAsync. Both sides must use the same format for a
								// written ticket to read back.
								data.DateClosed = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								break;
							}

							case "DateOpened":
							{
								data.DateOpened = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								break;
							}

							case "EmailAddress":
							{
								data.EmailAddress = xmlReader.ReadElementContentAsString();
								break;
							}

							case "Message":
							{
								data.Message = xmlReader.ReadElementContentAsString();
								break;
							}

							case "Number":
							{
								// Number and TranscriptionID use the nullable Int32 reader. If the
								// element is absent, the property keeps its default from new
								// Ticket().
								data.Number = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "PhoneNumber":
							{
								data.PhoneNumber = xmlReader.ReadElementContentAsString();
								break;
							}

							case "Priority":
							{
								data.Priority = xmlReader.ReadElementContentAsUri();
								break;
							}

							case "Status":
							{
								data.Status = xmlReader.ReadElementContentAsUri();
								break;
							}

							case "Submitter":
							{
								data.Submitter = xmlReader.ReadElementContentAsUri();
								break;
							}

							// The element name here is TranscriptionID with a capital D. The
							// switch compares names case-sensitively, so this differs from the
							// TranscriptionId that the report-entry methods use.
							case "TranscriptionID":
							{
								data.TranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "User":
							{
								data.User = xmlReader.ReadElementContentAsUri();
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
					}
					else
					{
						await xmlReader.SkipAsync();
					}
					break;
				}

				case XmlNodeType.EndElement:
				{
					xmlReader.ReadEndElement();
					return data;
				}
				default:
				{
					await xmlReader.SkipAsync();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Writes the same 14 children that ReadTicketAsync recognises, each only when the property is
	/// set. Values from integers and nullable integers are written without
	/// RemoveInvalidXmlCharacters, because their digits and sign need none.
	/// </summary>
	public async Task WriteTicketAsync(Ticket data, XmlWriter xmlWriter)
	{
		// Number.Value.ToString() uses the current culture. For example, 42 is written as "42".
		if (data.Number.HasValue)
			xmlWriter.WriteElementString("Number", "http://solridex.com/ShadowSync", data.Number.Value.ToString());

		if (null != data.User)
			xmlWriter.WriteElementString("User", "http://solridex.com/ShadowSync", data.User.ToString().RemoveInvalidXmlCharacters());

		if (null != data.Application)
			xmlWriter.WriteElementString("Application", "http://solridex.com/ShadowSync", data.Application.ToString().RemoveInvalidXmlCharacters());

		if (null != data.Assignee)
			xmlWriter.WriteElementString("Assignee", "http://solridex.com/ShadowSync", data.Assignee.ToString().RemoveInvalidXmlCharacters());

		if (null != data.Caller)
			xmlWriter.WriteElementString("Caller", "http://solridex.com/ShadowSync", data.Caller.RemoveInvalidXmlCharacters());

		if (null != data.PhoneNumber)
			xmlWriter.WriteElementString("PhoneNumber", "http://solridex.com/ShadowSync", data.PhoneNumber.RemoveInvalidXmlCharacters());

		if (null != data.EmailAddress)
			xmlWriter.WriteElementString("EmailAddress", "http://solridex.com/ShadowSync", data.EmailAddress.RemoveInvalidXmlCharacters());

		if (null != data.Message)
			xmlWriter.WriteElementString("Message", "http://solridex.com/ShadowSync", data.Message.RemoveInvalidXmlCharacters());

		// Dates are written as ToAtomDateString produces them, so
		// ReadElementContentAsAtomDateTimeOffset can parse them back.
		if (data.DateOpened.HasValue)
			xmlWriter.WriteElementString("DateOpened", "http://solridex.com/ShadowSync",
				data.DateOpened.Value.ToAtomDateString());

		if (data.DateClosed.HasValue)
			xmlWriter.WriteElementString("DateClosed", "http://solridex.com/ShadowSync",
				data.DateClosed.Value.ToAtomDateString());

		// Submitter, Priority and Status are Uris. They are written through ToString() and then
		// character-filtered like the string fields.
		if (null != data.Submitter)
			xmlWriter.WriteElementString("Submitter", "http://solridex.com/ShadowSync", data.Submitter.ToString().RemoveInvalidXmlCharacters());

		if (null != data.Priority)
			xmlWriter.WriteElementString("Priority", "http://solridex.com/ShadowSync", data.Priority.ToString().RemoveInvalidXmlCharacters());

		if (null != data.Status)
			xmlWriter.WriteElementString("Status", "http://solridex.com/ShadowSync", data.Status.ToString().RemoveInvalidXmlCharacters());

		if (data.TranscriptionID.HasValue)
			xmlWriter.WriteElementString("TranscriptionID", "http://solridex.com/ShadowSync", data.TranscriptionID.Value.ToString());

		await Task.FromResult(0);
	}

	/// <summary>
	/// Reads a TicketAttachment, recognising only Name. Any other child, including attachment
	/// content, is skipped whole.
	/// </summary>
	public async Task<TicketAttachment> ReadTicketAttachmentAsync(XmlReader xmlReader)
	{
		var data = new TicketAttachment();
			
		if (xmlReader.IsStartElement() == false)
		{
			throw new InvalidOperationException();
		}

		bool isEmpty = xmlReader.IsEmptyElement;

		if (xmlReader.Read() == false || isEmpty) return data;

		while (true)
		{
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
				{
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
					{
						switch (xmlReader.LocalName)
						{
							case "Name":
							{
								data.Name = xmlReader.ReadElementContentAsString();
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
					}
					else
					{
						await xmlReader.SkipAsync();
					}
					break;
				}

				case XmlNodeType.EndElement:
				{
					xmlReader.ReadEndElement();
					return data;
				}
				default:
				{
					await xmlReader.SkipAsync();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Writes only the Name child, and omits it when Name is null. An attachment with no name
	/// therefore writes nothing between the caller's wrapper tags.
	/// </summary>
	public async Task WriteTicketAttachmentAsync(TicketAttachment data, XmlWriter xmlWriter)
	{
		if (null != data.Name)
			xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.Name.RemoveInvalidXmlCharacters());

		await Task.FromResult(0);
	}

	/// <summary>
	/// Reads TranscriptionAppends, whose only recognised child is Count, by the shared reader
	/// pattern.
	/// </summary>
	public async Task<TranscriptionAppends> ReadTranscriptionAppendsAsync(XmlReader xmlReader)
	{
		var data = new TranscriptionAppends();
			
		if (xmlReader.IsStartElement() == false)
		{
			throw new InvalidOperationException();
		}

		bool isEmpty = xmlReader.IsEmptyElement;

		if (xmlReader.Read() == false || isEmpty) return data;

		while (true)
		{
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
				{
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
					{
						switch (xmlReader.LocalName)
						{
							case "Count":
							{
								data.Count = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
					}
					else
					{
						await xmlReader.SkipAsync();
					}
					break;
				}

				case XmlNodeType.EndElement:
				{
					xmlReader.ReadEndElement();
					return data;
				}
				default:
				{
					await xmlReader.SkipAsync();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Emits Count only when it has a value. For example, Count 3 becomes
	/// &lt;Count&gt;3&lt;/Count&gt; in the namespace.
	/// </summary>
	public async Task WriteTranscriptionAppendsAsync(TranscriptionAppends data, XmlWriter xmlWriter)
	{
		if (data.Count.HasValue)
			xmlWriter.WriteElementString("Count", "http://solridex.com/ShadowSync", data.Count.Value.ToString());

		await Task.FromResult(0);
	}

	/// <summary>
	/// Reads TranscriptionCounts from its wrapper, recognising 10 children: nine nullable integers
	/// or booleans, plus the CharacterCountType Uri.
	/// </summary>
	public async Task<TranscriptionCounts> ReadTranscriptionCountsAsync(XmlReader xmlReader)
	{
		var data = new TranscriptionCounts();
			
		if (xmlReader.IsStartElement() == false)
		{
			throw new InvalidOperationException();
		}

		bool isEmpty = xmlReader.IsEmptyElement;

		if (xmlReader.Read() == false || isEmpty) return data;

		while (true)
		{
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
				{
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
					{
						switch (xmlReader.LocalName)
						{
							case "CharacterCountType":
							{
								data.CharacterCountType = xmlReader.ReadElementContentAsUri();
								break;
							}

							case "CharactersPerUnit":
							{
								data.CharactersPerUnit = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "QTCharacterCount":
							{
								data.QTCharacterCount = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "QTLineCount":
							{
								data.QTLineCount = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "StandardCharacterCount":
							{
								data.StandardCharacterCount = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "StandardLineCount":
							{
								data.StandardLineCount = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "TotalCharacterCount":
							{
								data.TotalCharacterCount = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "TotalLineCount":
							{
								data.TotalLineCount = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "UseAAMT":
							{
								// UseAAMT and UseQT use the nullable Boolean reader. A missing
								// element leaves the property at its default.
								data.UseAAMT = xmlReader.ReadElementContentAsNullableBoolean();
								break;
							}

							case "UseQT":
							{
								data.UseQT = xmlReader.ReadElementContentAsNullableBoolean();
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
					}
					else
					{
						await xmlReader.SkipAsync();
					}
					break;
				}

				case XmlNodeType.EndElement:
				{
					xmlReader.ReadEndElement();
					return data;
				}
				default:
				{
					await xmlReader.SkipAsync();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Writes the 10 TranscriptionCounts children in a fixed order that differs from the reader's
	/// case order. Booleans are written as bool.ToString() produces them, "True" or "False".
	/// </summary>
	public async Task WriteTranscriptionCountsAsync(TranscriptionCounts data, XmlWriter xmlWriter)
	{
		if (data.UseAAMT.HasValue)
			xmlWriter.WriteElementString("UseAAMT", "http://solridex.com/ShadowSync", data.UseAAMT.Value.ToString());

		if (data.UseQT.HasValue)
			xmlWriter.WriteElementString("UseQT", "http://solridex.com/ShadowSync", data.UseQT.Value.ToString());

		// CharacterCountType is the one Uri in this type and the only value here that is
		// character-filtered.
		if (null != data.CharacterCountType)
			xmlWriter.WriteElementString("CharacterCountType", "http://solridex.com/ShadowSync", data.CharacterCountType.ToString().RemoveInvalidXmlCharacters());

		if (data.CharactersPerUnit.HasValue)
			xmlWriter.WriteElementString("CharactersPerUnit", "http://solridex.com/ShadowSync", data.CharactersPerUnit.Value.ToString());

		if (data.TotalLineCount.HasValue)
			xmlWriter.WriteElementString("TotalLineCount", "http://solridex.com/ShadowSync", data.TotalLineCount.Value.ToString());

		if (data.TotalCharacterCount.HasValue)
			xmlWriter.WriteElementString("TotalCharacterCount", "http://solridex.com/ShadowSync", data.TotalCharacterCount.Value.ToString());

		if (data.StandardLineCount.HasValue)
			xmlWriter.WriteElementString("StandardLineCount", "http://solridex.com/ShadowSync", data.StandardLineCount.Value.ToString());

		if (data.StandardCharacterCount.HasValue)
			xmlWriter.WriteElementString("StandardCharacterCount", "http://solridex.com/ShadowSync", data.StandardCharacterCount.Value.ToString());

		if (data.QTLineCount.HasValue)
			xmlWriter.WriteElementString("QTLineCount", "http://solridex.com/ShadowSync", data.QTLineCount.Value.ToString());

		if (data.QTCharacterCount.HasValue)
			xmlWriter.WriteElementString("QTCharacterCount", "http://solridex.com/ShadowSync", data.QTCharacterCount.Value.ToString());

		await Task.FromResult(0);
	}

	/// <summary>
	/// Reads a TranscriptionLogEntry. Besides its scalar fields, it reads a nested Transcription
	/// through ReadTranscriptionAsync.
	/// </summary>
	public async Task<TranscriptionLogEntry> ReadTranscriptionLogEntryAsync(XmlReader xmlReader)
	{
		var data = new TranscriptionLogEntry();
			
		if (xmlReader.IsStartElement() == false)
		{
			throw new InvalidOperationException();
		}

		bool isEmpty = xmlReader.IsEmptyElement;

		if (xmlReader.Read() == false || isEmpty) return data;

		while (true)
		{
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
				{
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
					{
						switch (xmlReader.LocalName)
						{
							case "DocumentPrice":
							{
								// DocumentPrice uses the nullable Decimal reader. The writer emits
								// it with the invariant culture, so a '.' separator is what gets
								// read back.
								data.DocumentPrice = xmlReader.ReadElementContentAsNullableDecimal();
								break;
							}

							case "Lines":
							{
								data.Lines = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "QTLines":
							{
								data.QTLines = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "Transcription":
							{
								// The reader sits on the <Transcription> start tag when this call
								// is made. ReadTranscriptionAsync must consume through the
								// matching end tag, so that the loop resumes on the next sibling
								// and does not mistake that end tag for the wrapper's.
								data.Transcription = await ReadTranscriptionAsync(xmlReader);
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
					}
					else
					{
						await xmlReader.SkipAsync();
					}
					break;
				}

				case XmlNodeType.EndElement:
				{
					xmlReader.ReadEndElement();
					return data;
				}
				default:
				{
					await xmlReader.SkipAsync();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Writes the children of a TranscriptionLogEntry. The nested Transcription gets its own
	/// wrapper here, because WriteTranscriptionAsync writes only the inner children.
	/// </summary>
	public async Task WriteTranscriptionLogEntryAsync(TranscriptionLogEntry data, XmlWriter xmlWriter)
	{
		if (null != data.Transcription)
		{
			// The start and end calls must stay balanced around the nested write. If the nested
			// write throws, the element is left open on the writer.
			xmlWriter.WriteStartElement("Transcription", "http://solridex.com/ShadowSync");
			await WriteTranscriptionAsync(data.Transcription, xmlWriter);
			xmlWriter.WriteEndElement();
		}

		if (data.Lines.HasValue)
			xmlWriter.WriteElementString("Lines", "http://solridex.com/ShadowSync", data.Lines.Value.ToString());

		if (data.QTLines.HasValue)
			xmlWriter.WriteElementString("QTLines", "http://solridex.com/ShadowSync", data.QTLines.Value.ToString());

		// InvariantCulture fixes the decimal separator. For example, 12.5 is written as "12.5" and
		// never as "12,5", whatever the thread's culture is.
		if (data.DocumentPrice.HasValue)
			xmlWriter.WriteElementString("DocumentPrice", "http://solridex.com/ShadowSync", data.DocumentPrice.Value.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Reads a TranscriptionLogSearch: a Client Uri and two date ranges, each read through
	/// ReadDateRangeConstructAsync.
	/// </summary>
	public async Task<TranscriptionLogSearch> ReadTranscriptionLogSearchAsync(XmlReader xmlReader)
	{
		var data = new TranscriptionLogSearch();
			
		if (xmlReader.IsStartElement() == false)
		{
			throw new InvalidOperationException();
		}

		bool isEmpty = xmlReader.IsEmptyElement;

		if (xmlReader.Read() == false || isEmpty) return data;

		while (true)
		{
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
				{
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
					{
						switch (xmlReader.LocalName)
						{
							case "Client":
							{
								data.Client = xmlReader.ReadElementContentAsUri();
								break;
							}

							case "DateDelivered":
							{
								// DateDelivered and DateTranscribed are nested elements. The range
								// reader starts on their start tag and must consume up to their
								// end tag, just as the nested Transcription read does.
								data.DateDelivered = await ReadDateRangeConstructAsync(xmlReader);
								break;
							}

							case "DateTranscribed":
							{
								data.DateTranscribed = await ReadDateRangeConstructAsync(xmlReader);
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
					}
					else
					{
						await xmlReader.SkipAsync();
					}
					break;
				}

				case XmlNodeType.EndElement:
				{
					xmlReader.ReadEndElement();
					return data;
				}
				default:
				{
					await xmlReader.SkipAsync();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Writes the two date ranges inside their own DateTranscribed and DateDelivered wrappers, then
	/// the Client Uri. Ranges that are null are omitted.
	/// </summary>
	public async Task WriteTranscriptionLogSearchAsync(TranscriptionLogSearch data, XmlWriter xmlWriter)
	{
		if (null != data.DateTranscribed)
		{
			// WriteDateRangeConstructAsync writes only the range's children. This call supplies
			// the element that ReadDateRangeConstructAsync will later start on.
			xmlWriter.WriteStartElement("DateTranscribed", "http://solridex.com/ShadowSync");
			await WriteDateRangeConstructAsync(data.DateTranscribed, xmlWriter);
			xmlWriter.WriteEndElement();
		}

		if (null != data.DateDelivered)
		{
			xmlWriter.WriteStartElement("DateDelivered", "http://solridex.com/ShadowSync");
			await WriteDateRangeConstructAsync(data.DateDelivered, xmlWriter);
			xmlWriter.WriteEndElement();
		}

		if (null != data.Client)
			xmlWriter.WriteElementString("Client", "http://solridex.com/ShadowSync", data.Client.ToString().RemoveInvalidXmlCharacters());
	}

	/// <summary>
	/// Reads a TranscriptionReportEntry, recognising 15 children. Client here is a plain string,
	/// while TranscriptionLogSearch reads Client as a Uri.
	/// </summary>
	public async Task<TranscriptionReportEntry> ReadTranscriptionReportEntryAsync(XmlReader xmlReader)
	{
		var data = new TranscriptionReportEntry();
			
		if (xmlReader.IsStartElement() == false)
		{
			throw new InvalidOperationException();
		}

		bool isEmpty = xmlReader.IsEmptyElement;

		if (xmlReader.Read() == false || isEmpty) return data;

		while (true)
		{
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
				{
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
					{
						switch (xmlReader.LocalName)
						{
							case "Author":
							{
								data.Author = xmlReader.ReadElementContentAsString();
								break;
							}

							case "Client":
							{
								data.Client = xmlReader.ReadElementContentAsString();
								break;
							}

							case "DocumentPrice":
							{
								// DocumentPrice and TemplateRate are decimals.
								// WriteTranscriptionReportEntryAsync writes both with the
								// invariant culture, which keeps the round trip independent of
								// culture.
								data.DocumentPrice = xmlReader.ReadElementContentAsNullableDecimal();
								break;
							}

							case "DocumentType":
							{
								data.DocumentType = xmlReader.ReadElementContentAsString();
								break;
							}

							case "IsShadowScribe":
							{
								data.IsShadowScribe = xmlReader.ReadElementContentAsNullableBoolean();
								break;
							}

							case "IsStat":
							{
								data.IsStat = xmlReader.ReadElementContentAsNullableBoolean();
								break;
							}

							case "Lines":
							{
								data.Lines = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "Location":
							{
								data.Location = xmlReader.ReadElementContentAsString();
								break;
							}

							case "PatientId":
							{
								data.PatientId = xmlReader.ReadElementContentAsString();
								break;
							}

							case "PatientName":
							{
								data.PatientName = xmlReader.ReadElementContentAsString();
								break;
							}

							case "QTLines":
							{
								data.QTLines = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							case "ReceiptCode":
							{
								data.ReceiptCode = xmlReader.ReadElementContentAsString();
								break;
							}

							case "TemplateRate":
							{
								data.TemplateRate = xmlReader.ReadElementContentAsNullableDecimal();
								break;
							}

							case "TranscriptionLengthInSeconds":
							{
								data.TranscriptionLengthInSeconds = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}

							// The lowercase-d TranscriptionId is the name this type expects. A
							// TranscriptionID element, as Ticket uses, would fall to the default
							// case and be skipped.
							case "TranscriptionId":
							{
								data.TranscriptionId = xmlReader.ReadElementContentAsNullableInt32();
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
					}
					else
					{
						await xmlReader.SkipAsync();
					}
					break;
				}

				case XmlNodeType.EndElement:
				{
					xmlReader.ReadEndElement();
					return data;
				}
				default:
				{
					await xmlReader.SkipAsync();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Writes the 15 report-entry children in a fixed order, each only when set. Strings are
	/// character-filtered, decimals use the invariant culture, and integers and booleans use plain
	/// ToString().
	/// </summary>
	public async Task WriteTranscriptionReportEntryAsync(TranscriptionReportEntry data, XmlWriter xmlWriter)
	{
		if (data.TranscriptionId.HasValue)
			xmlWriter.WriteElementString("TranscriptionId", "http://solridex.com/ShadowSync", data.TranscriptionId.Value.ToString());

		if (null != data.PatientId)
			xmlWriter.WriteElementString("PatientId", "http://solridex.com/ShadowSync", data.PatientId.RemoveInvalidXmlCharacters());

		if (null != data.PatientName)
			xmlWriter.WriteElementString("PatientName", "http://solridex.com/ShadowSync", data.PatientName.RemoveInvalidXmlCharacters());

		if (null != data.Author)
			xmlWriter.WriteElementString("Author", "http://solridex.com/ShadowSync", data.Author.RemoveInvalidXmlCharacters());

		if (null != data.DocumentType)
			xmlWriter.WriteElementString("DocumentType", "http://solridex.com/ShadowSync", data.DocumentType.RemoveInvalidXmlCharacters());

		if (null != data.Location)
			xmlWriter.WriteElementString("Location", "http://solridex.com/ShadowSync", data.Location.RemoveInvalidXmlCharacters());

		if (null != data.ReceiptCode)
			xmlWriter.WriteElementString("ReceiptCode", "http://solridex.com/ShadowSync", data.ReceiptCode.RemoveInvalidXmlCharacters());

		if (data.Lines.HasValue)
			xmlWriter.WriteElementString("Lines", "http://solridex.com/ShadowSync", data.Lines.Value.ToString());

		if (data.QTLines.HasValue)
			xmlWriter.WriteElementString("QTLines", "http://solridex.com/ShadowSync", data.QTLines.Value.ToString());

		// For example, a DocumentPrice of 1234.50 is written as "1234.50". Decimal keeps its
		// scale, and the invariant culture adds no group separator.
		if (data.DocumentPrice.HasValue)
			xmlWriter.WriteElementString("DocumentPrice", "http://solridex.com/ShadowSync", data.DocumentPrice.Value.ToString(CultureInfo.InvariantCulture));

		if (data.IsStat.HasValue)
			xmlWriter.WriteElementString("IsStat", "http://solridex.com/ShadowSync", data.IsStat.Value.ToString());

		if (data.IsShadowScribe.HasValue)
			xmlWriter.WriteElementString("IsShadowScribe", "http://solridex.com/ShadowSync", data.IsShadowScribe.Value.ToString());

		if (null != data.Client)
			xmlWriter.WriteElementString("Client", "http://solridex.com/ShadowSync", data.Client.RemoveInvalidXmlCharacters());

		// TemplateRate follows the same invariant-culture rule as DocumentPrice, so both decimal
		// fields read back identically on any machine.
		if (data.TemplateRate.HasValue)
			xmlWriter.WriteElementString("TemplateRate", "http://solridex.com/ShadowSync", data.TemplateRate.Value.ToString(CultureInfo.InvariantCulture));

		// TranscriptionLengthInSeconds is written as a whole number of seconds. For example, 90
		// becomes "90".
		if (data.TranscriptionLengthInSeconds.HasValue)
			xmlWriter.WriteElementString("TranscriptionLengthInSeconds", "http://solridex.com/ShadowSync", data.TranscriptionLengthInSeconds.Value.ToString());

		await Task.FromResult(0);
	}

	/// <summary>
	/// Reads a TranscriptionReportSearch. Its shape matches TranscriptionLogSearch, except that the
	/// client filter is a ClientCode string rather than a Client Uri.
	/// </summary>
	public async Task<TranscriptionReportSearch> ReadTranscriptionReportSearchAsync(XmlReader xmlReader)
	{
		var data = new TranscriptionReportSearch();
			
		if (xmlReader.IsStartElement() == false)
		{
			throw new InvalidOperationException();
		}

		bool isEmpty = xmlReader.IsEmptyElement;

		if (xmlReader.Read() == false || isEmpty) return data;

		while (true)
		{
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
				{
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
					{
						switch (xmlReader.LocalName)
						{
							case "ClientCode":
							{
								data.ClientCode = xmlReader.ReadElementContentAsString();
								break;
							}

							case "DateDelivered":
							{
								// Each range is delegated to ReadDateRangeConstructAsync, which
								// must leave the reader past the range's end tag, as the shared
								// pattern requires.
								data.DateDelivered = await ReadDateRangeConstructAsync(xmlReader);
								break;
							}

							case "DateTranscribed":
							{
								data.DateTranscribed = await ReadDateRangeConstructAsync(xmlReader);
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
					}
					else
					{
						await xmlReader.SkipAsync();
					}
					break;
				}

				case XmlNodeType.EndElement:
				{
					xmlReader.ReadEndElement();
					return data;
				}
				default:
				{
					await xmlReader.SkipAsync();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Writes the optional DateTranscribed and DateDelivered ranges inside their own wrappers, then
	/// ClientCode. An empty search, with all three null, writes no children at all.
	/// </summary>
	public async Task WriteTranscriptionReportSearchAsync(TranscriptionReportSearch data, XmlWriter xmlWriter)
	{
		if (null != data.DateTranscribed)
		{
			xmlWriter.WriteStartElement("DateTranscribed", "http://solridex.com/ShadowSync");
			await WriteDateRangeConstructAsync(data.DateTranscribed, xmlWriter);
			xmlWriter.WriteEndElement();
		}

		if (null != data.DateDelivered)
		{
			xmlWriter.WriteStartElement("DateDelivered", "http://solridex.com/ShadowSync");
			await WriteDateRangeConstructAsync(data.DateDelivered, xmlWriter);
			xmlWriter.WriteEndElement();
		}

		// ClientCode is filtered like the other strings before being written. Because the reader
		// matches children in any order, emitting it last does not affect reading.
		if (null != data.ClientCode)
			xmlWriter.WriteElementString("ClientCode", "http://solridex.com/ShadowSync", data.ClientCode.RemoveInvalidXmlCharacters());
	}
}
