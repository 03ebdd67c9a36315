using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers;

public partial class XmlModelSerializer
{
	/// <summary>
	/// Builds a CompanyClientRelationship from the current element, filling only the properties
	/// whose child elements appear. For example, `&lt;CompanyClientRelationship/&gt;` returns a
	/// fresh object with every property at its default. A repeated child overwrites the earlier
	/// value, so the last one wins.
	/// </summary>
	public async Task<CompanyClientRelationship> ReadCompanyClientRelationshipAsync(XmlReader xmlReader)
	{
		var data = new CompanyClientRelationship();
		// IsStartElement first moves past whitespace, comments and processing instructions to
		// content. It then requires an element start tag, so calling this while on text or an end
		// tag throws.
		if (!xmlReader.IsStartElement())
			throw new InvalidOperationException();
		// This must be captured before Read, because after Read the reader is on the next node.
		// For an empty element, Read moves past the whole element and the loop must not run, or it
		// would consume the parent's following siblings as if they were children.
		var skip = xmlReader.IsEmptyElement;
		// If Read returns false, the input has ended, and the partly filled object is returned.
		if (xmlReader.Read() && !skip)
		{
			// The loop ends only through the return in the EndElement branch. Every other branch
			// moves the reader forward before continuing.
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					// The ReadElementContentAs helpers consume the start tag, the content and the
					// end tag. The next iteration therefore looks at the following node without an
					// explicit Read.
					case XmlNodeType.Element:
						// Only elements in the ShadowSync namespace are matched, and names are
						// case-sensitive. An element with the same local name in another namespace
						// or in no namespace maps to null and is skipped by the default branch.
						switch (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync" ? xmlReader.LocalName : null)
						{
							case "AutomaticDictationCheckIn":
								data.AutomaticDictationCheckIn = xmlReader.ReadElementContentAsAtomTimeSpan();
								// This continue targets the enclosing while loop, so each
								// recognised element is consumed and the loop looks at the next
								// sibling.
								continue;
							case "CanAddAssociates":
								data.CanAddAssociates = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "CanKeepWorkLocal":
								data.CanKeepWorkLocal = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "EnableClientFeedback":
								data.EnableClientFeedback = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "EnableRetrieveAndCorrect":
								data.EnableRetrieveAndCorrect = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "IsClientPrimaryCompany":
								data.IsClientPrimaryCompany = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "MarkTextFromPriorTranscriptionAsQT":
								data.MarkTextFromPriorTranscriptionAsQT = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "QABeforeRelease":
								data.QABeforeRelease = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "QAIsOptional":
								data.QAIsOptional = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "StatusLevels":
								data.StatusLevels = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							default:
								// Unknown elements are skipped along with their whole subtree.
								// Extra or newer child elements therefore do not stop the known
								// fields from being read.
								await xmlReader.SkipAsync();
								continue;
						}
					// Because every child element is consumed whole, any EndElement reached here
					// is the container's own closing tag. ReadEndElement consumes it and leaves
					// the reader on the node after it, which the calling code expects.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						// This handles text, whitespace, comments and similar nodes between
						// children. On a non-element node, Skip simply advances one node.
						await xmlReader.SkipAsync();
						continue;
				}
			}
		}
		return data;
	}

	/// <summary>
	/// Writes one element per property that has a value. The order differs from the reader's case
	/// order, which is fine because the reader accepts children in any order.
	/// </summary>
	public async Task WriteCompanyClientRelationshipAsync(CompanyClientRelationship data, XmlWriter xmlWriter)
	{
		if (data.StatusLevels.HasValue)
			xmlWriter.WriteElementString("StatusLevels", "http://solridex.com/ShadowSync", data.StatusLevels.Value.ToString());
		if (data.AutomaticDictationCheckIn.HasValue)
			xmlWriter.WriteElementString("AutomaticDictationCheckIn", "http://solridex.com/ShadowSync", data.AutomaticDictationCheckIn.Value.ToAtomString());
		if (data.MarkTextFromPriorTranscriptionAsQT.HasValue)
			xmlWriter.WriteElementString("MarkTextFromPriorTranscriptionAsQT", "http://solridex.com/ShadowSync", data.MarkTextFromPriorTranscriptionAsQT.Value.ToString());
		if (data.EnableRetrieveAndCorrect.HasValue)
			xmlWriter.WriteElementString("EnableRetrieveAndCorrect", "http://solridex.com/ShadowSync", data.EnableRetrieveAndCorrect.Value.ToString());
		if (data.EnableClientFeedback.HasValue)
			xmlWriter.WriteElementString("EnableClientFeedback", "http://solridex.com/ShadowSync", data.EnableClientFeedback.Value.ToString());
		if (data.CanKeepWorkLocal.HasValue)
			xmlWriter.WriteElementString("CanKeepWorkLocal", "http://solridex.com/ShadowSync", data.CanKeepWorkLocal.Value.ToString());
		if (data.QABeforeRelease.HasValue)
			xmlWriter.WriteElementString("QABeforeRelease", "http://solridex.com/ShadowSync", data.QABeforeRelease.Value.ToString());
		if (data.CanAddAssociates.HasValue)
			xmlWriter.WriteElementString("CanAddAssociates", "http://solridex.com/ShadowSync", data.CanAddAssociates.Value.ToString());
		if (data.QAIsOptional.HasValue)
			xmlWriter.WriteElementString("QAIsOptional", "http://solridex.com/ShadowSync", data.QAIsOptional.Value.ToString());
		if (data.IsClientPrimaryCompany.HasValue)
			xmlWriter.WriteElementString("IsClientPrimaryCompany", "http://solridex.com/ShadowSync", data.IsClientPrimaryCompany.Value.ToString());
		// Awaiting a completed task gives the method an await even though every write above is
		// synchronous.
		await Task.FromResult(0);
	}

	/// <summary>
	/// CompanySupportInformation has two string fields. ReadElementContentAsString returns an empty
	/// string for an empty element, so `&lt;SystemName/&gt;` yields "" rather than null.
	/// </summary>
	public async Task<CompanySupportInformation> ReadCompanySupportInformationAsync(XmlReader xmlReader)
	{
		var data = new CompanySupportInformation();
		if (!xmlReader.IsStartElement())
			throw new InvalidOperationException();
		var skip = xmlReader.IsEmptyElement;
		if (xmlReader.Read() && !skip)
		{
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync" ? xmlReader.LocalName : null)
						{
							case "LicenseDescription":
								data.LicenseDescription = xmlReader.ReadElementContentAsString();
								continue;
							case "SystemName":
								data.SystemName = xmlReader.ReadElementContentAsString();
								continue;
							default:
								await xmlReader.SkipAsync();
								continue;
						}
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						continue;
				}
			}
		}
		return data;
	}

	public async Task WriteCompanySupportInformationAsync(CompanySupportInformation data, XmlWriter xmlWriter)
	{
		// A null string is omitted entirely, while an empty string is written as an empty element
		// that reads back as "". Text fields pass through RemoveInvalidXmlCharacters before being
		// written, but numbers and booleans do not.
		if (data.LicenseDescription != null)
			xmlWriter.WriteElementString("LicenseDescription", "http://solridex.com/ShadowSync", data.LicenseDescription.RemoveInvalidXmlCharacters());
		if (data.SystemName != null)
			xmlWriter.WriteElementString("SystemName", "http://solridex.com/ShadowSync", data.SystemName.RemoveInvalidXmlCharacters());
		await Task.FromResult(0);
	}

	/// <summary>
	/// Reads a CompanyUser, including the nested Name element. All other fields are flat strings or
	/// nullable integers.
	/// </summary>
	public async Task<CompanyUser> ReadCompanyUserAsync(XmlReader xmlReader)
	{
		var data = new CompanyUser();
		if (!xmlReader.IsStartElement())
			throw new InvalidOperationException();
		var skip = xmlReader.IsEmptyElement;
		if (xmlReader.Read() && !skip)
		{
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync" ? xmlReader.LocalName : null)
						{
							case "Email":
								data.Email = xmlReader.ReadElementContentAsString();
								continue;
							case "Name":
								// The Name element goes to the nested reader while the reader is
								// on its start tag. This loop relies on that reader returning with
								// the cursor just after Name's end tag, like the other Read
								// methods here.
								data.Name = await ReadNameConstructAsync(xmlReader);
								continue;
							case "PasswordDaysLeft":
								data.PasswordDaysLeft = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							case "Phone1":
								data.Phone1 = xmlReader.ReadElementContentAsString();
								continue;
							case "Phone2":
								data.Phone2 = xmlReader.ReadElementContentAsString();
								continue;
							case "UserId":
								data.UserId = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							case "UserName":
								data.UserName = xmlReader.ReadElementContentAsString();
								continue;
							default:
								await xmlReader.SkipAsync();
								continue;
						}
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						continue;
				}
			}
		}
		return data;
	}

	/// <summary>
	/// No completed-task await is needed at the end, since the nested Name write already supplies
	/// one.
	/// </summary>
	public async Task WriteCompanyUserAsync(CompanyUser data, XmlWriter xmlWriter)
	{
		if (data.UserName != null)
			xmlWriter.WriteElementString("UserName", "http://solridex.com/ShadowSync", data.UserName.RemoveInvalidXmlCharacters());
		if (data.Name != null)
		{
			// The wrapper element is opened and closed here because the nested writer emits only
			// Name's children, following the same convention as every Write method in this class.
			xmlWriter.WriteStartElement("Name", "http://solridex.com/ShadowSync");
			await WriteNameConstructAsync(data.Name, xmlWriter);
			xmlWriter.WriteEndElement();
		}
		// Here UserId is a nullable integer written as a number. In
		// DeviceFolderConfigurationOption, UserId is a Uri.
		if (data.UserId.HasValue)
			xmlWriter.WriteElementString("UserId", "http://solridex.com/ShadowSync", data.UserId.Value.ToString());
		if (data.PasswordDaysLeft.HasValue)
			xmlWriter.WriteElementString("PasswordDaysLeft", "http://solridex.com/ShadowSync", data.PasswordDaysLeft.Value.ToString());
		if (data.Email != null)
			xmlWriter.WriteElementString("Email", "http://solridex.com/ShadowSync", data.Email.RemoveInvalidXmlCharacters());
		if (data.Phone1 != null)
			xmlWriter.WriteElementString("Phone1", "http://solridex.com/ShadowSync", data.Phone1.RemoveInvalidXmlCharacters());
		if (data.Phone2 != null)
			xmlWriter.WriteElementString("Phone2", "http://solridex.com/ShadowSync", data.Phone2.RemoveInvalidXmlCharacters());
	}

	/// <summary>
	/// Reads CompanyUserSettings, a set of nullable permission flags plus three nullable integer
	/// limits. Every field is optional.
	/// </summary>
	public async Task<CompanyUserSettings> ReadCompanyUserSettingsAsync(XmlReader xmlReader)
	{
		var data = new CompanyUserSettings();
		if (!xmlReader.IsStartElement())
			throw new InvalidOperationException();
		var skip = xmlReader.IsEmptyElement;
		if (xmlReader.Read() && !skip)
		{
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync" ? xmlReader.LocalName : null)
						{
							case "CanAddAssociates":
								data.CanAddAssociates = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "CanCheckForNewDictations":
								data.CanCheckForNewDictations = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "CanCreateNewTranscriptions":
								data.CanCreateNewTranscriptions = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "CanEditPatient":
								data.CanEditPatient = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "CanUploadContent":
								data.CanUploadContent = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "CanPrint":
								data.CanPrint = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "CanViewPool":
								data.CanViewPool = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "CanViewPriorTranscriptions":
								data.CanViewPriorTranscriptions = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							// The two work-item limits are read independently, and nothing here
							// checks how they relate to each other or whether they are negative.
							case "MaximumIncompleteLocalWorkItemCount":
								data.MaximumIncompleteLocalWorkItemCount = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							case "MaximumLocalWorkItemCount":
								data.MaximumLocalWorkItemCount = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							case "QALevel":
								data.QALevel = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							case "ShowFinalCounts":
								data.ShowFinalCounts = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							default:
								await xmlReader.SkipAsync();
								continue;
						}
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						continue;
				}
			}
		}
		return data;
	}

	/// <summary>
	/// Each setting is written only when it has a value, so an object with no values set produces
	/// an empty container element.
	/// </summary>
	public async Task WriteCompanyUserSettingsAsync(CompanyUserSettings data, XmlWriter xmlWriter)
	{
		if (data.CanEditPatient.HasValue)
			xmlWriter.WriteElementString("CanEditPatient", "http://solridex.com/ShadowSync", data.CanEditPatient.Value.ToString());
		if (data.CanUploadContent.HasValue)
			xmlWriter.WriteElementString("CanUploadContent", "http://solridex.com/ShadowSync", data.CanUploadContent.Value.ToString());
		if (data.CanCreateNewTranscriptions.HasValue)
			xmlWriter.WriteElementString("CanCreateNewTranscriptions", "http://solridex.com/ShadowSync", data.CanCreateNewTranscriptions.Value.ToString());
		if (data.CanAddAssociates.HasValue)
			xmlWriter.WriteElementString("CanAddAssociates", "http://solridex.com/ShadowSync", data.CanAddAssociates.Value.ToString());
		if (data.CanViewPool.HasValue)
			xmlWriter.WriteElementString("CanViewPool", "http://solridex.com/ShadowSync", data.CanViewPool.Value.ToString());
		if (data.CanViewPriorTranscriptions.HasValue)
			xmlWriter.WriteElementString("CanViewPriorTranscriptions", "http://solridex.com/ShadowSync", data.CanViewPriorTranscriptions.Value.ToString());
		if (data.CanPrint.HasValue)
			xmlWriter.WriteElementString("CanPrint", "http://solridex.com/ShadowSync", data.CanPrint.Value.ToString());
		if (data.ShowFinalCounts.HasValue)
			xmlWriter.WriteElementString("ShowFinalCounts", "http://solridex.com/ShadowSync", data.ShowFinalCounts.Value.ToString());
		if (data.CanCheckForNewDictations.HasValue)
			xmlWriter.WriteElementString("CanCheckForNewDictations", "http://solridex.com/ShadowSync", data.CanCheckForNewDictations.Value.ToString());
		if (data.MaximumLocalWorkItemCount.HasValue)
			xmlWriter.WriteElementString("MaximumLocalWorkItemCount", "http://solridex.com/ShadowSync", data.MaximumLocalWorkItemCount.Value.ToString());
		if (data.MaximumIncompleteLocalWorkItemCount.HasValue)
			xmlWriter.WriteElementString("MaximumIncompleteLocalWorkItemCount", "http://solridex.com/ShadowSync", data.MaximumIncompleteLocalWorkItemCount.Value.ToString());
		if (data.QALevel.HasValue)
			xmlWriter.WriteElementString("QALevel", "http://solridex.com/ShadowSync", data.QALevel.Value.ToString());
		await Task.FromResult(0);
	}

	/// <summary>
	/// Reads a CorrectionItem that links a client Uri with two transcription IDs.
	/// </summary>
	public async Task<CorrectionItem> ReadCorrectionItemAsync(XmlReader xmlReader)
	{
		var data = new CorrectionItem();
		if (!xmlReader.IsStartElement())
			throw new InvalidOperationException();
		var skip = xmlReader.IsEmptyElement;
		if (xmlReader.Read() && !skip)
		{
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync" ? xmlReader.LocalName : null)
						{
							case "Client":
								// The client is read as a Uri, while both transcription IDs are
								// nullable integers.
								data.Client = xmlReader.ReadElementContentAsUri();
								continue;
							case "CorrectionTranscriptionID":
								data.CorrectionTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							case "OriginalTranscriptionID":
								data.OriginalTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							default:
								await xmlReader.SkipAsync();
								continue;
						}
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						continue;
				}
			}
		}
		return data;
	}

	public async Task WriteCorrectionItemAsync(CorrectionItem data, XmlWriter xmlWriter)
	{
		// Uri.ToString gives the unescaped canonical form rather than OriginalString, so that form
		// is what gets written and later read back.
		if (null != data.Client)
			xmlWriter.WriteElementString("Client", "http://solridex.com/ShadowSync", data.Client.ToString().RemoveInvalidXmlCharacters());
		if (data.OriginalTranscriptionID.HasValue)
			xmlWriter.WriteElementString("OriginalTranscriptionID", "http://solridex.com/ShadowSync", data.OriginalTranscriptionID.Value.ToString());
		if (data.CorrectionTranscriptionID.HasValue)
			xmlWriter.WriteElementString("CorrectionTranscriptionID", "http://solridex.com/ShadowSync", data.CorrectionTranscriptionID.Value.ToString());
		await Task.FromResult(0);
	}

	/// <summary>
	/// Reads a DateRangeConstruct whose Start and End are independent and optional. Nothing here
	/// checks that Start comes before End, so an open-ended range has only one of them.
	/// </summary>
	public async Task<DateRangeConstruct> ReadDateRangeConstructAsync(XmlReader xmlReader)
	{
		var data = new DateRangeConstruct();
		if (!xmlReader.IsStartElement())
			throw new InvalidOperationException();
		var skip = xmlReader.IsEmptyElement;
		if (xmlReader.Read() && !skip)
		{
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync" ? xmlReader.LocalName : null)
						{
							case "End":
								data.End = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								continue;
							case "Start":
								data.Start = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								continue;
							default:
								await xmlReader.SkipAsync();
								continue;
						}
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						continue;
				}
			}
		}
		return data;
	}

	public async Task WriteDateRangeConstructAsync(DateRangeConstruct data, XmlWriter xmlWriter)
	{
		// Dates are written with the Atom date helper to match
		// ReadElementContentAsAtomDateTimeOffset in the reader.
		if (data.Start.HasValue)
			xmlWriter.WriteElementString("Start", "http://solridex.com/ShadowSync", data.Start.Value.ToAtomDateString());
		if (data.End.HasValue)
			xmlWriter.WriteElementString("End", "http://solridex.com/ShadowSync", data.End.Value.ToAtomDateString());
		await Task.FromResult(0);
	}

	/// <summary>
	/// Reads a DeviceFolderConfigurationOption made of four Uri identifiers and one optional flag.
	/// </summary>
	public async Task<DeviceFolderConfigurationOption> ReadDeviceFolderConfigurationOptionAsync(XmlReader xmlReader)
	{
		var data = new DeviceFolderConfigurationOption();
		if (!xmlReader.IsStartElement())
			throw new InvalidOperationException();
		var skip = xmlReader.IsEmptyElement;
		if (xmlReader.Read() && !skip)
		{
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync" ? xmlReader.LocalName : null)
						{
							case "ClientId":
								data.ClientId = xmlReader.ReadElementContentAsUri();
								continue;
							case "DocumentId":
								data.DocumentId = xmlReader.ReadElementContentAsUri();
								continue;
							case "IsStat":
								data.IsStat = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "LocationId":
								data.LocationId = xmlReader.ReadElementContentAsUri();
								continue;
							case "UserId":
								data.UserId = xmlReader.ReadElementContentAsUri();
								continue;
							default:
								await xmlReader.SkipAsync();
								continue;
						}
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						continue;
				}
			}
		}
		return data;
	}

	/// <summary>
	/// The four Uri fields and the flag are each written only when set. The order is ClientId,
	/// DocumentId, IsStat, LocationId, UserId.
	/// </summary>
	public async Task WriteDeviceFolderConfigurationOptionAsync(DeviceFolderConfigurationOption data, XmlWriter xmlWriter)
	{
		if (null != data.ClientId)
			xmlWriter.WriteElementString("ClientId", "http://solridex.com/ShadowSync", data.ClientId.ToString().RemoveInvalidXmlCharacters());
		if (null != data.DocumentId)
			xmlWriter.WriteElementString("DocumentId", "http://solridex.com/ShadowSync", data.DocumentId.ToString().RemoveInvalidXmlCharacters());
		if (data.IsStat.HasValue)
			xmlWriter.WriteElementString("IsStat", "http://solridex.com/ShadowSync", data.IsStat.Value.ToString());
		if (null != data.LocationId)
			xmlWriter.WriteElementString("LocationId", "http://solridex.com/ShadowSync", data.LocationId.ToString().RemoveInvalidXmlCharacters());
		if (null != data.UserId)
			xmlWriter.WriteElementString("UserId", "http://solridex.com/ShadowSync", data.UserId.ToString().RemoveInvalidXmlCharacters());
		await Task.FromResult(0);
	}

	/// <summary>
	/// DictationOrderInfo carries a single Uri Id. Any other child in the namespace is skipped.
	/// </summary>
	public async Task<DictationOrderInfo> ReadDictationOrderInfoAsync(XmlReader xmlReader)
	{
		var data = new DictationOrderInfo();
		if (!xmlReader.IsStartElement())
			throw new InvalidOperationException();
		var skip = xmlReader.IsEmptyElement;
		if (xmlReader.Read() && !skip)
		{
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync" ? xmlReader.LocalName : null)
						{
							case "Id":
								data.Id = xmlReader.ReadElementContentAsUri();
								continue;
							default:
								await xmlReader.SkipAsync();
								continue;
						}
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						continue;
				}
			}
		}
		return data;
	}

	public async Task WriteDictationOrderInfoAsync(DictationOrderInfo data, XmlWriter xmlWriter)
	{
		// With a null Id nothing is written, so the container reads back as an object whose Id is
		// null.
		if (null != data.Id)
			xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", data.Id.ToString().RemoveInvalidXmlCharacters());
		await Task.FromResult(0);
	}

	/// <summary>
	/// Reads a DictationTemplateInfo made of Uri references, free-text Code and MTNotes, a
	/// CanDismiss flag, and four character counts. It follows the same cursor protocol as the other
	/// Read methods.
	/// </summary>
	public async Task<DictationTemplateInfo> ReadDictationTemplateInfoAsync(XmlReader xmlReader)
	{
		var data = new DictationTemplateInfo();
		if (!xmlReader.IsStartElement())
			throw new InvalidOperationException();
		var skip = xmlReader.IsEmptyElement;
		if (xmlReader.Read() && !skip)
		{
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync" ? xmlReader.LocalName : null)
						{
							case "CanDismiss":
								data.CanDismiss = xmlReader.ReadElementContentAsNullableBoolean();
								continue;
							case "Client":
								data.Client = xmlReader.ReadElementContentAsUri();
								continue;
							case "Code":
								data.Code = xmlReader.ReadElementContentAsString();
								continue;
							case "ContentType":
								data.ContentType = xmlReader.ReadElementContentAsUri();
								continue;
							case "DocumentType":
								data.DocumentType = xmlReader.ReadElementContentAsUri();
								continue;
							case "Location":
								data.Location = xmlReader.ReadElementContentAsUri();
								continue;
							case "MTNotes":
								data.MTNotes = xmlReader.ReadElementContentAsString();
								continue;
							case "NonVisibleCharacters":
								// The four character counts are read independently, and nothing
								// here checks any relation between them.
								data.NonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							case "TemplateNonVisibleCharacters":
								data.TemplateNonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							case "TemplateVisibleCharacters":
								data.TemplateVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							case "User":
								data.User = xmlReader.ReadElementContentAsUri();
								continue;
							case "VisibleCharacters":
								data.VisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							default:
								await xmlReader.SkipAsync();
								continue;
						}
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						continue;
				}
			}
		}
		return data;
	}
}
