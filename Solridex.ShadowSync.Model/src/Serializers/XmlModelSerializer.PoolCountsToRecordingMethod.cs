/*
 * Maps ten model types to and from XML child elements in one fixed namespace, as one part of the
 * partial XmlModelSerializer. Each ReadXAsync expects the reader on a wrapper start element. It
 * builds a fresh object, fills it by matching child elements by local name in any order, skips
 * anything it does not know, and stops after the wrapper's end tag. Each WriteXAsync writes only
 * the child elements, in its own fixed order, leaving out null or valueless fields, so the caller
 * must open and close the wrapper around it. Reading back what a write produced gives the same
 * set/unset pattern. RecordingMethod is the exception: its reader returns Append and its writer
 * emits nothing.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers
{
	public partial class XmlModelSerializer
	{
		/// <summary>
		/// Reads the children of the current wrapper element into a new PoolCounts and leaves the
		/// reader just past the wrapper's end tag. The caller can then keep reading siblings
		/// without repositioning.
		/// </summary>
		public async Task<PoolCounts> ReadPoolCountsAsync(XmlReader xmlReader)
		{
			// Fields stay null unless a matching child appears, so a missing child and an empty
			// wrapper both give unset values rather than defaults such as zero.
			PoolCounts data = new PoolCounts();
            // IsStartElement first moves past whitespace, comments and processing instructions, so
            // leading trivia is accepted; any other node, such as text or an end tag, throws
            // before anything is consumed.
            if (!(xmlReader.IsStartElement())) throw new InvalidOperationException();
            // Captured before Read because IsEmptyElement describes the current node, and after
            // Read the reader has already moved off the wrapper.
            bool originalEmptyFlag = xmlReader.IsEmptyElement;
            // A self-closing wrapper such as <PoolCounts/> has no children and no separate end
            // tag; Read has already stepped past it, so the empty object is the full result. A
            // false Read means the input ended.
            if (!(xmlReader.Read()) || originalEmptyFlag) return data; // must pass reader to first child element

            // The loop ends only through a return at the wrapper's end tag or an exception from
            // the reader; a document cut off inside the wrapper ends in an exception, not a
            // partial result.
            do 
            {
                // Each branch leaves the reader on the next unprocessed sibling, so the next pass
                // always sees a fresh node at the same depth.
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            // Matching is by namespace URI, not prefix, so any prefix bound to
                            // this URI matches; a child with the right local name in another
                            // namespace is skipped at the SkipAsync below.
                            if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                            {
                                switch (xmlReader.LocalName)
                                {
                                    // If LastChecked appears more than once, each read overwrites
                                    // the previous one and the last occurrence wins.
                                    case "LastChecked":
                                        // ReadElementContentAs... methods consume the whole child
                                        // element, end tag included, so the reader is already on
                                        // the following sibling afterward.
                                        data.LastChecked = xmlReader.ReadElementContentAsAtomDateTimeOffset();
                                        break;

                                    case "PoolCount":
                                        data.PoolCount = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    // Unknown children in this namespace are skipped with their
                                    // whole subtree, so newer documents with extra fields still
                                    // read.
                                    default:
                                        // SkipAsync needs a reader created with
                                        // XmlReaderSettings.Async set to true; with a plain
                                        // XmlReader.Create reader this call throws
                                        // InvalidOperationException.
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                // Restarts the loop without reaching the SkipAsync at the bottom;
                                // the child is already consumed, and skipping again would lose the
                                // next sibling.
                                continue;
                            }
                            await xmlReader.SkipAsync();
                        }
                        continue; // otherwise falls out of switch
                    // Because each child subtree is consumed whole, the first end tag met at this
                    // depth is the wrapper's own closing tag.
                    case XmlNodeType.EndElement:
                        {
                            // Moves past the wrapper's end tag; without it, a caller's next read
                            // would see this end tag and could end its own parent loop early.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                }
               // Reached for text, CDATA, whitespace, comments and processing instructions between
               // children; Skip moves past one such node, so stray text inside the wrapper is
               // ignored.
               await xmlReader.SkipAsync();
            } while (true);
		}

		/// <summary>
		/// Writes LastChecked then PoolCount as children of an element the caller has already
		/// opened; the caller closes it afterward.
		/// </summary>
		public async Task WritePoolCountsAsync(PoolCounts data, XmlWriter xmlWriter)
		{
			// An unset field is left out entirely, so ReadPoolCountsAsync later leaves that field
			// null too.
			if (data.LastChecked.HasValue) xmlWriter.WriteElementString("LastChecked", "http://solridex.com/ShadowSync", data.LastChecked.Value.ToAtomDateString());
			// int.ToString uses the current culture; for example, 42 gives "42".
			if (data.PoolCount.HasValue) xmlWriter.WriteElementString("PoolCount", "http://solridex.com/ShadowSync", data.PoolCount.Value.ToString());
			// Awaits an already finished task, so the method completes synchronously; all writer
			// calls above are synchronous.
			await Task.FromResult(0);
		}

		/// <summary>
		/// Same reading pattern as ReadPoolCountsAsync, filling fifteen PoolSettings fields:
		/// thirteen nullable booleans, one Uri and one nullable int.
		/// </summary>
		public async Task<PoolSettings> ReadPoolSettingsAsync(XmlReader xmlReader)
		{
			PoolSettings data = new PoolSettings();
            if (!(xmlReader.IsStartElement())) throw new InvalidOperationException();
            bool originalEmptyFlag = xmlReader.IsEmptyElement;
            // Fields a document leaves out stay null, so callers can tell "not sent" from false.
            if (!(xmlReader.Read()) || originalEmptyFlag) return data; // must pass reader to first child element

            do 
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                            {
                                switch (xmlReader.LocalName)
                                {
                                    // Cases are matched by name only, so the order of children in
                                    // the document does not matter.
                                    case "AlwaysLoadFirstPatientVisitArtifact":
                                        data.AlwaysLoadFirstPatientVisitArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "AlwaysSearchForPatientRelatedArtifactsOnLoad":
                                        data.AlwaysSearchForPatientRelatedArtifactsOnLoad = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "AlwaysShowSinglePatientArtifact":
                                        data.AlwaysShowSinglePatientArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "AlwaysShowSinglePatientArtifactFromAuthorListing":
                                        data.AlwaysShowSinglePatientArtifactFromAuthorListing = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "AlwaysShowSinglePatientRelatedArtifact":
                                        data.AlwaysShowSinglePatientRelatedArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    // Each boolean case uses ReadElementContentAsNullableBoolean,
                                    // which sets the field from the element's text and moves the
                                    // reader past the element.
                                    case "CanChooseQALevel":
                                        data.CanChooseQALevel = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "CanCorrect":
                                        data.CanCorrect = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "CanDeliverToClient":
                                        data.CanDeliverToClient = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "CanInvalidate":
                                        data.CanInvalidate = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "CanPrint":
                                        data.CanPrint = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "CanViewPrior":
                                        data.CanViewPrior = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    // The only Uri field here; it stays null when the element is
                                    // absent.
                                    case "DefaultWorkflowOverride":
                                        data.DefaultWorkflowOverride = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "MarkPriorAsQT":
                                        data.MarkPriorAsQT = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "QAIsOptional":
                                        data.QAIsOptional = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    // QAPercent is read as a nullable int; this method applies no
                                    // range check, so whatever integer the document holds is
                                    // stored.
                                    case "QAPercent":
                                        data.QAPercent = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    default:
                                        // Elements with a misspelled or changed name land here and
                                        // are dropped silently rather than reported.
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                continue;
                            }
                            await xmlReader.SkipAsync();
                        }
                        continue; // otherwise falls out of switch
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                }
               await xmlReader.SkipAsync();
            } while (true);
		}

		/// <summary>
		/// The write order is fixed and differs from the reader's alphabetical cases; QAIsOptional
		/// goes first and CanPrint last. Round trips still work because the reader matches children
		/// by name.
		/// </summary>
		public async Task WritePoolSettingsAsync(PoolSettings data, XmlWriter xmlWriter)
		{
			// bool.ToString gives "True" or "False"; QAPercent below uses int.ToString with the
			// current culture.
			if (data.QAIsOptional.HasValue) xmlWriter.WriteElementString("QAIsOptional", "http://solridex.com/ShadowSync", data.QAIsOptional.Value.ToString());
			if (data.QAPercent.HasValue) xmlWriter.WriteElementString("QAPercent", "http://solridex.com/ShadowSync", data.QAPercent.Value.ToString());
			if (data.CanCorrect.HasValue) xmlWriter.WriteElementString("CanCorrect", "http://solridex.com/ShadowSync", data.CanCorrect.Value.ToString());
			if (data.CanChooseQALevel.HasValue) xmlWriter.WriteElementString("CanChooseQALevel", "http://solridex.com/ShadowSync", data.CanChooseQALevel.Value.ToString());
			if (data.CanDeliverToClient.HasValue) xmlWriter.WriteElementString("CanDeliverToClient", "http://solridex.com/ShadowSync", data.CanDeliverToClient.Value.ToString());
			if (data.CanViewPrior.HasValue) xmlWriter.WriteElementString("CanViewPrior", "http://solridex.com/ShadowSync", data.CanViewPrior.Value.ToString());
			if (data.MarkPriorAsQT.HasValue) xmlWriter.WriteElementString("MarkPriorAsQT", "http://solridex.com/ShadowSync", data.MarkPriorAsQT.Value.ToString());
			if (data.CanInvalidate.HasValue) xmlWriter.WriteElementString("CanInvalidate", "http://solridex.com/ShadowSync", data.CanInvalidate.Value.ToString());
			// The cast selects Uri's inequality operator for the null test; a set Uri is written
			// as its ToString text after RemoveInvalidXmlCharacters.
			if ((Uri)null != data.DefaultWorkflowOverride) xmlWriter.WriteElementString("DefaultWorkflowOverride", "http://solridex.com/ShadowSync", data.DefaultWorkflowOverride.ToString().RemoveInvalidXmlCharacters());
			if (data.AlwaysSearchForPatientRelatedArtifactsOnLoad.HasValue) xmlWriter.WriteElementString("AlwaysSearchForPatientRelatedArtifactsOnLoad", "http://solridex.com/ShadowSync", data.AlwaysSearchForPatientRelatedArtifactsOnLoad.Value.ToString());
			if (data.AlwaysShowSinglePatientArtifact.HasValue) xmlWriter.WriteElementString("AlwaysShowSinglePatientArtifact", "http://solridex.com/ShadowSync", data.AlwaysShowSinglePatientArtifact.Value.ToString());
			if (data.AlwaysShowSinglePatientRelatedArtifact.HasValue) xmlWriter.WriteElementString("AlwaysShowSinglePatientRelatedArtifact", "http://solridex.com/ShadowSync", data.AlwaysShowSinglePatientRelatedArtifact.Value.ToString());
			if (data.AlwaysLoadFirstPatientVisitArtifact.HasValue) xmlWriter.WriteElementString("AlwaysLoadFirstPatientVisitArtifact", "http://solridex.com/ShadowSync", data.AlwaysLoadFirstPatientVisitArtifact.Value.ToString());
			if (data.AlwaysShowSinglePatientArtifactFromAuthorListing.HasValue) xmlWriter.WriteElementString("AlwaysShowSinglePatientArtifactFromAuthorListing", "http://solridex.com/ShadowSync", data.AlwaysShowSinglePatientArtifactFromAuthorListing.Value.ToString());
			// Each of the fifteen fields is written at most once; no loop or repetition exists, so
			// a written document never holds duplicates.
			if (data.CanPrint.HasValue) xmlWriter.WriteElementString("CanPrint", "http://solridex.com/ShadowSync", data.CanPrint.Value.ToString());
			await Task.FromResult(0);
		}

		/// <summary>
		/// Reads a ProblemListCategory with an Id (Uri), a Name (string) and an Order (nullable
		/// int), following the same wrapper and skipping rules as the readers above.
		/// </summary>
		public async Task<ProblemListCategory> ReadProblemListCategoryAsync(XmlReader xmlReader)
		{
			ProblemListCategory data = new ProblemListCategory();
            if (!(xmlReader.IsStartElement())) throw new InvalidOperationException();
            bool originalEmptyFlag = xmlReader.IsEmptyElement;
            if (!(xmlReader.Read()) || originalEmptyFlag) return data; // must pass reader to first child element

            do 
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Id":
                                        // Id is stored as a Uri, not a string; its parsing is left
                                        // to ReadElementContentAsUri.
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "Name":
                                        // ReadElementContentAsString returns an empty string for
                                        // an empty <Name/> element, so an empty name reads back as
                                        // "" rather than null.
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "Order":
                                        // Order is only stored as read; this method does not sort
                                        // or validate it.
                                        data.Order = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                continue;
                            }
                            await xmlReader.SkipAsync();
                        }
                        continue; // otherwise falls out of switch
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                }
               await xmlReader.SkipAsync();
            } while (true);
		}

		/// <summary>
		/// Writes Id, Name and Order as children of the caller's open element, in that order, each
		/// only when set.
		/// </summary>
		public async Task WriteProblemListCategoryAsync(ProblemListCategory data, XmlWriter xmlWriter)
		{
			// The Uri's ToString text passes through RemoveInvalidXmlCharacters before being
			// written, so characters that function removes are missing when the value is read
			// back.
			if ((Uri)null != data.Id) xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", data.Id.ToString().RemoveInvalidXmlCharacters());
			// Only null is left out; an empty Name is still written as an element, so "" and null
			// stay distinct on a round trip.
			if (null != data.Name) xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.Name.RemoveInvalidXmlCharacters());
			if (data.Order.HasValue) xmlWriter.WriteElementString("Order", "http://solridex.com/ShadowSync", data.Order.Value.ToString());
			await Task.FromResult(0);
		}

		/// <summary>
		/// Reads a Program with a single field, Name; every other child in any namespace is
		/// skipped.
		/// </summary>
		public async Task<Program> ReadProgramAsync(XmlReader xmlReader)
		{
			Program data = new Program();
            if (!(xmlReader.IsStartElement())) throw new InvalidOperationException();
            bool originalEmptyFlag = xmlReader.IsEmptyElement;
            // When this early return fires, Name stays null.
            if (!(xmlReader.Read()) || originalEmptyFlag) return data; // must pass reader to first child element

            do 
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
                                        // If Name is repeated, the last occurrence is kept.
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        break;

                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                continue;
                            }
                            await xmlReader.SkipAsync();
                        }
                        continue; // otherwise falls out of switch
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                }
               await xmlReader.SkipAsync();
            } while (true);
		}

		/// <summary>
		/// Writes nothing when Name is null, leaving the caller's wrapper with no children.
		/// </summary>
		public async Task WriteProgramAsync(Program data, XmlWriter xmlWriter)
		{
			if (null != data.Name) xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.Name.RemoveInvalidXmlCharacters());
			await Task.FromResult(0);
		}

		/// <summary>
		/// Reads ProgramVersion's four fields; VersionNumber is kept as text and is not parsed or
		/// compared here.
		/// </summary>
		public async Task<ProgramVersion> ReadProgramVersionAsync(XmlReader xmlReader)
		{
			ProgramVersion data = new ProgramVersion();
            if (!(xmlReader.IsStartElement())) throw new InvalidOperationException();
            bool originalEmptyFlag = xmlReader.IsEmptyElement;
            if (!(xmlReader.Read()) || originalEmptyFlag) return data; // must pass reader to first child element

            do 
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Info":
                                        data.Info = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "IsUpgradeAvailable":
                                        // IsUpgradeAvailable and IsUpgradeRequired are separate
                                        // flags, each null when its element is absent; nothing
                                        // here ties one to the other.
                                        data.IsUpgradeAvailable = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "IsUpgradeRequired":
                                        data.IsUpgradeRequired = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "VersionNumber":
                                        // Read with the standard string reader, so whitespace
                                        // inside the element is kept as written.
                                        data.VersionNumber = xmlReader.ReadElementContentAsString();
                                        break;

                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                continue;
                            }
                            await xmlReader.SkipAsync();
                        }
                        continue; // otherwise falls out of switch
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                }
               await xmlReader.SkipAsync();
            } while (true);
		}

		/// <summary>
		/// Writes the two upgrade flags first, then Info and VersionNumber; strings pass through
		/// RemoveInvalidXmlCharacters, booleans do not need it.
		/// </summary>
		public async Task WriteProgramVersionAsync(ProgramVersion data, XmlWriter xmlWriter)
		{
			if (data.IsUpgradeRequired.HasValue) xmlWriter.WriteElementString("IsUpgradeRequired", "http://solridex.com/ShadowSync", data.IsUpgradeRequired.Value.ToString());
			if (data.IsUpgradeAvailable.HasValue) xmlWriter.WriteElementString("IsUpgradeAvailable", "http://solridex.com/ShadowSync", data.IsUpgradeAvailable.Value.ToString());
			if (null != data.Info) xmlWriter.WriteElementString("Info", "http://solridex.com/ShadowSync", data.Info.RemoveInvalidXmlCharacters());
			if (null != data.VersionNumber) xmlWriter.WriteElementString("VersionNumber", "http://solridex.com/ShadowSync", data.VersionNumber.RemoveInvalidXmlCharacters());
			await Task.FromResult(0);
		}

		/// <summary>
		/// Reads QACategory, whose MaxErrorDeduction is the one decimal field and the only one
		/// whose text format depends on culture handling.
		/// </summary>
		public async Task<QACategory> ReadQACategoryAsync(XmlReader xmlReader)
		{
			QACategory data = new QACategory();
            if (!(xmlReader.IsStartElement())) throw new InvalidOperationException();
            bool originalEmptyFlag = xmlReader.IsEmptyElement;
            if (!(xmlReader.Read()) || originalEmptyFlag) return data; // must pass reader to first child element

            do 
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "IsActive":
                                        data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "MaxErrorCount":
                                        data.MaxErrorCount = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "MaxErrorDeduction":
                                        // Parsed by ReadElementContentAsNullableDecimal; the
                                        // writer below uses the invariant format, such as "2.5",
                                        // so the two must agree on a dot decimal separator.
                                        data.MaxErrorDeduction = xmlReader.ReadElementContentAsNullableDecimal();
                                        break;

                                    case "Name":
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "SortOrder":
                                        // SortOrder is stored as read; any ordering of categories
                                        // by it happens elsewhere.
                                        data.SortOrder = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                continue;
                            }
                            await xmlReader.SkipAsync();
                        }
                        continue; // otherwise falls out of switch
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                }
               await xmlReader.SkipAsync();
            } while (true);
		}

		/// <summary>
		/// Writes Name, MaxErrorCount, MaxErrorDeduction, SortOrder and IsActive in that order,
		/// each only when set.
		/// </summary>
		public async Task WriteQACategoryAsync(QACategory data, XmlWriter xmlWriter)
		{
			if (null != data.Name) xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.Name.RemoveInvalidXmlCharacters());
			if (data.MaxErrorCount.HasValue) xmlWriter.WriteElementString("MaxErrorCount", "http://solridex.com/ShadowSync", data.MaxErrorCount.Value.ToString());
			// InvariantCulture keeps the format fixed: 2.5m is written as "2.5" even when the
			// current culture uses a comma, such as "2,5".
			if (data.MaxErrorDeduction.HasValue) xmlWriter.WriteElementString("MaxErrorDeduction", "http://solridex.com/ShadowSync", data.MaxErrorDeduction.Value.ToString(CultureInfo.InvariantCulture));
			// The int fields here use the current culture, unlike the decimal above; for plain
			// non-negative integers the digits come out the same.
			if (data.SortOrder.HasValue) xmlWriter.WriteElementString("SortOrder", "http://solridex.com/ShadowSync", data.SortOrder.Value.ToString());
			if (data.IsActive.HasValue) xmlWriter.WriteElementString("IsActive", "http://solridex.com/ShadowSync", data.IsActive.Value.ToString());
			await Task.FromResult(0);
		}

		/// <summary>
		/// Reads QAFeedbackRating: two strings, a TimeSpan and a Uri that refers to a rating.
		/// </summary>
		public async Task<QAFeedbackRating> ReadQAFeedbackRatingAsync(XmlReader xmlReader)
		{
			QAFeedbackRating data = new QAFeedbackRating();
            if (!(xmlReader.IsStartElement())) throw new InvalidOperationException();
            bool originalEmptyFlag = xmlReader.IsEmptyElement;
            if (!(xmlReader.Read()) || originalEmptyFlag) return data; // must pass reader to first child element

            do 
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Comment":
                                        data.Comment = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "DictationTime":
                                        // DictationTime goes through
                                        // ReadElementContentAsAtomTimeSpan, the counterpart of the
                                        // ToAtomString call in the writer.
                                        data.DictationTime = xmlReader.ReadElementContentAsAtomTimeSpan();
                                        break;

                                    case "ErrorMarker":
                                        data.ErrorMarker = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "QARating":
                                        // QARating here is the Uri field of this class, not an
                                        // embedded QARating element; only the reference text is
                                        // read.
                                        data.QARating = xmlReader.ReadElementContentAsUri();
                                        break;

                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                continue;
                            }
                            // Children outside this namespace are skipped even when their local
                            // name matches a case above.
                            await xmlReader.SkipAsync();
                        }
                        continue; // otherwise falls out of switch
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                }
               await xmlReader.SkipAsync();
            } while (true);
		}

		/// <summary>
		/// Writes QARating, Comment, ErrorMarker and DictationTime in that order, each only when
		/// set.
		/// </summary>
		public async Task WriteQAFeedbackRatingAsync(QAFeedbackRating data, XmlWriter xmlWriter)
		{
			if ((Uri)null != data.QARating) xmlWriter.WriteElementString("QARating", "http://solridex.com/ShadowSync", data.QARating.ToString().RemoveInvalidXmlCharacters());
			// Comment and ErrorMarker are free text, so both pass through
			// RemoveInvalidXmlCharacters before writing.
			if (null != data.Comment) xmlWriter.WriteElementString("Comment", "http://solridex.com/ShadowSync", data.Comment.RemoveInvalidXmlCharacters());
			if (null != data.ErrorMarker) xmlWriter.WriteElementString("ErrorMarker", "http://solridex.com/ShadowSync", data.ErrorMarker.RemoveInvalidXmlCharacters());
			// The TimeSpan is formatted with ToAtomString, which ReadElementContentAsAtomTimeSpan
			// in the reader must parse back.
			if (data.DictationTime.HasValue) xmlWriter.WriteElementString("DictationTime", "http://solridex.com/ShadowSync", data.DictationTime.Value.ToAtomString());
			await Task.FromResult(0);
		}

		/// <summary>
		/// Reads QAProgram: Name, Description and IsActive, using the same wrapper and skipping
		/// rules as the readers above.
		/// </summary>
		public async Task<QAProgram> ReadQAProgramAsync(XmlReader xmlReader)
		{
			QAProgram data = new QAProgram();
            if (!(xmlReader.IsStartElement())) throw new InvalidOperationException();
            bool originalEmptyFlag = xmlReader.IsEmptyElement;
            if (!(xmlReader.Read()) || originalEmptyFlag) return data; // must pass reader to first child element

            do 
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Description":
                                        data.Description = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "IsActive":
                                        // A missing IsActive stays null, which is different from
                                        // an explicit false.
                                        data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "Name":
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        break;

                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                continue;
                            }
                            await xmlReader.SkipAsync();
                        }
                        continue; // otherwise falls out of switch
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                }
               await xmlReader.SkipAsync();
            } while (true);
		}

		/// <summary>
		/// Writes Name, Description and IsActive in that order; when all three are unset, nothing
		/// is written.
		/// </summary>
		public async Task WriteQAProgramAsync(QAProgram data, XmlWriter xmlWriter)
		{
			if (null != data.Name) xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.Name.RemoveInvalidXmlCharacters());
			if (null != data.Description) xmlWriter.WriteElementString("Description", "http://solridex.com/ShadowSync", data.Description.RemoveInvalidXmlCharacters());
			if (data.IsActive.HasValue) xmlWriter.WriteElementString("IsActive", "http://solridex.com/ShadowSync", data.IsActive.Value.ToString());
			await Task.FromResult(0);
		}

		/// <summary>
		/// Reads QARating, the largest of the QA types here, with six fields including a Category
		/// Uri and a decimal Points value.
		/// </summary>
		public async Task<QARating> ReadQARatingAsync(XmlReader xmlReader)
		{
			QARating data = new QARating();
            if (!(xmlReader.IsStartElement())) throw new InvalidOperationException();
            bool originalEmptyFlag = xmlReader.IsEmptyElement;
            if (!(xmlReader.Read()) || originalEmptyFlag) return data; // must pass reader to first child element

            do 
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Category":
                                        // Category is kept as a Uri reference and is not resolved
                                        // to a QACategory here.
                                        data.Category = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "Description":
                                        data.Description = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "IsActive":
                                        data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "Points":
                                        // Points is read as a nullable decimal; WriteQARatingAsync
                                        // writes it with the invariant culture, so "0.5"
                                        // round-trips as 0.5.
                                        data.Points = xmlReader.ReadElementContentAsNullableDecimal();
                                        break;

                                    case "Shortcut":
                                        // Shortcut is plain text; an empty <Shortcut/> reads as
                                        // "".
                                        data.Shortcut = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "SortOrder":
                                        data.SortOrder = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                continue;
                            }
                            await xmlReader.SkipAsync();
                        }
                        continue; // otherwise falls out of switch
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                }
               await xmlReader.SkipAsync();
            } while (true);
		}

		/// <summary>
		/// Writes Category, Description, Points, SortOrder, IsActive and Shortcut in that order,
		/// each only when set.
		/// </summary>
		public async Task WriteQARatingAsync(QARating data, XmlWriter xmlWriter)
		{
			if ((Uri)null != data.Category) xmlWriter.WriteElementString("Category", "http://solridex.com/ShadowSync", data.Category.ToString().RemoveInvalidXmlCharacters());
			if (null != data.Description) xmlWriter.WriteElementString("Description", "http://solridex.com/ShadowSync", data.Description.RemoveInvalidXmlCharacters());
			// Same invariant-culture rule as MaxErrorDeduction: 1.25m becomes "1.25" in every
			// culture.
			if (data.Points.HasValue) xmlWriter.WriteElementString("Points", "http://solridex.com/ShadowSync", data.Points.Value.ToString(CultureInfo.InvariantCulture));
			if (data.SortOrder.HasValue) xmlWriter.WriteElementString("SortOrder", "http://solridex.com/ShadowSync", data.SortOrder.Value.ToString());
			if (data.IsActive.HasValue) xmlWriter.WriteElementString("IsActive", "http://solridex.com/ShadowSync", data.IsActive.Value.ToString());
			if (null != data.Shortcut) xmlWriter.WriteElementString("Shortcut", "http://solridex.com/ShadowSync", data.Shortcut.RemoveInvalidXmlCharacters());
			await Task.FromResult(0);
		}

		/// <summary>
		/// Reads QARatingSettings: a Program Uri and three nullable booleans.
		/// </summary>
		public async Task<QARatingSettings> ReadQARatingSettingsAsync(XmlReader xmlReader)
		{
			QARatingSettings data = new QARatingSettings();
            if (!(xmlReader.IsStartElement())) throw new InvalidOperationException();
            bool originalEmptyFlag = xmlReader.IsEmptyElement;
            if (!(xmlReader.Read()) || originalEmptyFlag) return data; // must pass reader to first child element

            do 
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "CanChangeIsFeedbackGraded":
                                        data.CanChangeIsFeedbackGraded = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "IsFeedbackGraded":
                                        data.IsFeedbackGraded = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "Program":
                                        // The element is named Program but holds a Uri; it is not
                                        // read with ReadProgramAsync.
                                        data.Program = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "RatingsEnabled":
                                        // RatingsEnabled stays null when absent; nothing here
                                        // supplies a default.
                                        data.RatingsEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                continue;
                            }
                            await xmlReader.SkipAsync();
                        }
                        continue; // otherwise falls out of switch
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                }
               await xmlReader.SkipAsync();
            } while (true);
		}

		/// <summary>
		/// Writes Program first, then IsFeedbackGraded, CanChangeIsFeedbackGraded and
		/// RatingsEnabled, each only when set.
		/// </summary>
		public async Task WriteQARatingSettingsAsync(QARatingSettings data, XmlWriter xmlWriter)
		{
			// As elsewhere, the Uri's ToString text is passed through RemoveInvalidXmlCharacters
			// before it is written.
			if ((Uri)null != data.Program) xmlWriter.WriteElementString("Program", "http://solridex.com/ShadowSync", data.Program.ToString().RemoveInvalidXmlCharacters());
			if (data.IsFeedbackGraded.HasValue) xmlWriter.WriteElementString("IsFeedbackGraded", "http://solridex.com/ShadowSync", data.IsFeedbackGraded.Value.ToString());
			if (data.CanChangeIsFeedbackGraded.HasValue) xmlWriter.WriteElementString("CanChangeIsFeedbackGraded", "http://solridex.com/ShadowSync", data.CanChangeIsFeedbackGraded.Value.ToString());
			if (data.RatingsEnabled.HasValue) xmlWriter.WriteElementString("RatingsEnabled", "http://solridex.com/ShadowSync", data.RatingsEnabled.Value.ToString());
			await Task.FromResult(0);
		}

		/// <summary>
		/// Consumes a RecordingMethod wrapper element and all its children, but no branch assigns
		/// data, so every call that returns yields Append.
		/// </summary>
		public async Task<RecordingMethod> ReadRecordingMethodAsync(XmlReader xmlReader)
		{
			// The starting value is the result whether the wrapper is empty or not.
			RecordingMethod data = RecordingMethod.Append;
            if (!(xmlReader.IsStartElement())) throw new InvalidOperationException();
            bool originalEmptyFlag = xmlReader.IsEmptyElement;
            // Even for an empty wrapper the reader advances past it, so callers stay positioned
            // correctly.
            if (!(xmlReader.Read()) || originalEmptyFlag) return data; // must pass reader to first child element

            do 
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                            {
                                // With no named cases, every child in this namespace falls to
                                // default and is skipped whole.
                                switch (xmlReader.LocalName)
                                {

                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                continue;
                            }
                            await xmlReader.SkipAsync();
                        }
                        continue; // otherwise falls out of switch
                    case XmlNodeType.EndElement:
                        {
                            // The end tag is still consumed, so a surrounding reader continues at
                            // the next sibling as with the other types.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                }
               await xmlReader.SkipAsync();
            } while (true);
		}

		/// <summary>
		/// Writes no child elements and ignores the data argument, so the caller's wrapper stays
		/// empty whatever value is passed.
		/// </summary>
		public async Task WriteRecordingMethodAsync(RecordingMethod data, XmlWriter xmlWriter)
		{
			// Finishes synchronously, like the other write methods.
			await Task.FromResult(0);
		}
    }
}
