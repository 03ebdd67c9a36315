/*
 * Holds part of the main window's logic: factories that build commands fed by five to eight value
 * flows, and async lookups that fetch client-specific data through the service proxy. Most lookups
 * begin by resolving the client entity from DatabaseSubsystem or CachingSubsystem. They return
 * null or an empty result when that entity or a required URL is missing, then call the proxy with
 * the session token. Proxy containers are turned into local entities through
 * DatabaseSubsystem.Update. Each traced lookup writes a Start event and writes its Stop event in a
 * finally block, so Stop is logged on early returns and exceptions too. Two static helpers map
 * target names to client-specific labels, falling back to localized and then fixed text.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Solridex.DataFlow;
using Solridex.Editor;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Logic;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.XmlSerializers;
using Solridex.InScribe.ZipArchives;
using Solridex.Model.HeaderConfiguration;
using Solridex.ShadowSync.Model;
using Solridex.WpfPatterns;
using Job = Solridex.InScribe.Subsystems.Job.Job;
using Client = Solridex.InScribe.Subsystems.Database.Entities.Client;
using ClientSettings = Solridex.InScribe.Subsystems.Database.Entities.ClientSettings;
using ClientUser = Solridex.InScribe.Subsystems.Database.Entities.ClientUser;
using ClientUserSettings = Solridex.InScribe.Subsystems.Database.Entities.ClientUserSettings;

namespace Solridex.InScribe.Windows.Main;
/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : IAudioPlayerSubsystemSink,
				  IConnectionSettingsSubsystemSink,
				  IEditorSink,
				  IAutoTextListener,
				  IFootPedalSubsystemSink,
				  IHotKeySubsystemSink,
				  IJobSubsystemSink,
				  IJumpSubsystemSink,
				  IOperationSubsystemSink,
				  ISessionSubsystemSink,
				  ISettingsSubsystemSink,
				  ITransferSubsystemSink
{
	/// <summary>
	/// Builds a command whose five parameters come from the given flows. When it runs,
	/// CommandFactory passes an object and the five current values to a lambda that goes through
	/// __CommandFuncRunnerWithOperation with commandId and operation. The runner supplies the
	/// Operation that func receives, and func gets it just before the object, matching the Func
	/// signature. The new command is then handed to ActionSubsystem under the same commandId before
	/// it is returned.
	/// </summary>
	private ICommand CreateCommandWithParameter<P0, P1, P2, P3, P4>(string commandId, IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2, IFlow<P3> producer3, IFlow<P4> producer4, Func<P0, P1, P2, P3, P4, Operation, object, Task> func, Operation operation)
	{
		// The inner lambda closes over p0..p4 and ob, so func only sees the values captured when
		// this run of the command started.
		var command = CommandFactory.Create<P0, P1, P2, P3, P4>(producer0, producer1, producer2, producer3, producer4, async (ob, p0, p1, p2, p3, p4) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, op, ob), operation));

		ActionSubsystem.TryOverrideCommandForAction(commandId, command);

		return command;
	}

	/// <summary>
	/// Same pattern as the five-flow overload, with a sixth flow and value.
	/// </summary>
	private ICommand CreateCommandWithParameter<P0, P1, P2, P3, P4, P5>(string commandId, IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2, IFlow<P3> producer3, IFlow<P4> producer4, IFlow<P5> producer5, Func<P0, P1, P2, P3, P4, P5, Operation, object, Task> func, Operation operation)
	{
		var command = CommandFactory.Create<P0, P1, P2, P3, P4, P5>(producer0, producer1, producer2, producer3, producer4, producer5, async (ob, p0, p1, p2, p3, p4, p5) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, p5, op, ob), operation));

		ActionSubsystem.TryOverrideCommandForAction(commandId, command);

		return command;
	}

	/// <summary>
	/// Same pattern as the five-flow overload, extended to seven flows.
	/// </summary>
	private ICommand CreateCommandWithParameter<P0, P1, P2, P3, P4, P5, P6>(string commandId, IFlow<P0> producer0, IFlow<P1> producer1, IFlow<P2> producer2, IFlow<P3> producer3, IFlow<P4> producer4, IFlow<P5> producer5, IFlow<P6> producer6, Func<P0, P1, P2, P3, P4, P5, P6, Operation, object, Task> func, Operation operation)
	{
		var command = CommandFactory.Create<P0, P1, P2, P3, P4, P5, P6>(producer0, producer1, producer2, producer3, producer4, producer5, producer6, async (ob, p0, p1, p2, p3, p4, p5, p6) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, p5, p6, op, ob), operation));

		ActionSubsystem.TryOverrideCommandForAction(commandId, command);

		return command;
	}

	/// <summary>
	/// Same pattern as the five-flow overload, extended to eight flows.
	/// </summary>
	private ICommand CreateCommandWithParameter<P0,P1,P2,P3,P4,P5,P6,P7>(string commandId ,IFlow<P0> producer0,IFlow<P1> producer1,IFlow<P2> producer2,IFlow<P3> producer3,IFlow<P4> producer4,IFlow<P5> producer5,IFlow<P6> producer6,IFlow<P7> producer7, Func<P0, P1, P2, P3, P4, P5, P6, P7, Operation, object, Task> func, Operation operation)
	{
		var command = CommandFactory.Create<P0,P1,P2,P3,P4,P5,P6,P7>(producer0,producer1,producer2,producer3,producer4,producer5,producer6,producer7, async (ob ,p0 ,p1 ,p2 ,p3 ,p4 ,p5 ,p6, p7) => await __CommandFuncRunnerWithOperation(commandId, op =>func(p0 ,p1 ,p2 ,p3 ,p4 ,p5 ,p6, p7, op, ob), operation));

		ActionSubsystem.TryOverrideCommandForAction(commandId ,command);

		return command;
	}

	/// <summary>
	/// Clones a job for a new dictation position and returns the clone. It throws
	/// InvalidOperationException when the job's client is not in the local database. The source job
	/// is saved to disk before CloneAsync runs. The clone's DictationIndex is set to the given
	/// index. When the client's ShowCommentOnCopy setting is true, both the source and the clone
	/// get a comment. A null setting counts as false.
	/// </summary>
	private async Task<Job> CopyTranscriptionAsync(Session session, Job job, CloneOptions options, TimeSpan dictationIndex, CancellationToken cancellationToken)
	{
		traceSource.TraceEvent(TraceEventType.Start, 0, nameof(CopyTranscriptionAsync));

		try
		{
			if (!DatabaseSubsystem.TryGetClient(job.Client, out Client? clientEntity))
			{
				throw new InvalidOperationException("Client Entity Not Found");
			}

			// Awaited before cloning, so the clone is made only after the save has finished; a
			// failed save stops the copy.
			await SaveJobToDiskAsync(job);

			Job newJob = await job.CloneAsync(options);
			newJob.DictationIndex = dictationIndex;

			ClientSettings clientSettings = await CachingSubsystem.GetClientSettingsAsync(clientEntity, cancellationToken);

			if (clientSettings.ShowCommentOnCopy ?? false)
			{
				// The source job's comment is built from the localized template with the dictation
				// index as argument 0 and the job's existing comments as argument 1.
				job.Comments = string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.CopySourceComment, dictationIndex, job.Comments);
				// The clone's comment names the source's TranscriptionID, or
				// OriginalTranscriptionID when TranscriptionID is null, followed by the dictation
				// index.
				newJob.Comments = string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyTargetComment, job.TranscriptionID ?? job.OriginalTranscriptionID, dictationIndex);
			}

			return newJob;
		}
		finally
		{
			traceSource.TraceEvent(TraceEventType.Stop, 0);
		}
	}

	/// <summary>
	/// Reloads a client's problem list categories from the server and stores them locally for that
	/// client. A null clientId, or a client missing from the local database, yields an empty
	/// sequence without any server call. Otherwise the returned sequence is the set converted from
	/// the server response.
	/// </summary>
	public async Task<IEnumerable<ClientProblemListCategory>> RefreshClientProblemListCategoryEntitiesAsync(Uri clientId, Uri? clientURL, IProxy proxy, Session session, CancellationToken cancellationToken)
	{
		traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RefreshClientProblemListCategoryEntitiesAsync));

		try
		{
			Uri getClientID = clientId!;
			
			// If clientId is null, return an empty list
			if (getClientID == null)
				return Enumerable.Empty<ClientProblemListCategory>();
			
			// Check if the client exists in the database
			if (!DatabaseSubsystem.TryGetClient(getClientID, out Client? clientEntity))
			{
				// If the client does not exist, return an empty list
				return Enumerable.Empty<ClientProblemListCategory>();
			}

			if (DatabaseSubsystem.TryGetClientProblemListCategorysForClient(clientEntity.Id, out IEnumerable<ClientProblemListCategory>? clientProblemListCategoryEntities) is false)
			{
				clientProblemListCategoryEntities = new List<ClientProblemListCategory>();
			}

			// Fetched from the client's problem-list-categories URL with the session token; the
			// local list read above is replaced by this result.
			IEnumerable<ClientProblemListCategoryContainer> clientProblemListCategoryContainers = await proxy.GetClientProblemListCategoriesAsync(clientEntity.ProblemListCateogiresURL, session.Token, cancellationToken);

			clientProblemListCategoryEntities = DatabaseSubsystem.Update(clientProblemListCategoryContainers);

			// Store the latest copy
			DatabaseSubsystem.SetClientProblemListCategorysForClient(clientEntity, clientProblemListCategoryEntities);

			return clientProblemListCategoryEntities;
		}
		finally
		{
			traceSource.TraceEvent(TraceEventType.Stop, 0);
		}
	}

	/// <summary>
	/// Chooses the transcription content type for a job. A client-level preferred format wins
	/// whenever it is set. Otherwise the author's and the document type's preferred formats are
	/// read when they exist locally. The result is CDA only when both resolve to the CDA id, and
	/// HTML in every other case. A missing or unknown format is replaced by the default content
	/// type id, so the default can decide the outcome. For example, an author preferring CDA with
	/// no document type gives CDA only if that default is CDA.
	/// </summary>
	public async Task<Uri?> GetClientUserPreferredContentTypeAsync(Uri clientId, Uri? authorId, Uri? documentTypeId, Uri? clientURL, IProxy proxy, Session session, CancellationToken cancellationToken)
	{
		traceSource.TraceEvent(TraceEventType.Start, 0, nameof(GetClientUserPreferredContentTypeAsync));

		try
		{
			Client clientEntity = await CachingSubsystem.GetClientAsync(clientId, clientURL, cancellationToken);
			ClientSettings clientSettingsEntity = await CachingSubsystem.GetClientSettingsAsync(clientEntity, cancellationToken);
			// These two calls are awaited so the lookups below, which read the database directly,
			// see the client's users and document types.
			await CachingSubsystem.GetClientUsersAsync(clientEntity, cancellationToken);
			await CachingSubsystem.GetClientDocumentTypesAsync(clientEntity, cancellationToken);

			Uri? authorTranscriptionFormat = null;
			// A null authorId, or an author missing from the database, leaves the author format
			// null and lets the default id stand in for it below.
			if (authorId != null && DatabaseSubsystem.TryGetClientUser(authorId, out ClientUser? clientUser))
			{
				ClientUserSettings cus = await CachingSubsystem.GetClientUserSettingsAsync(clientUser, cancellationToken);
				authorTranscriptionFormat = cus.PreferredTranscriptionFormat;
			}

			Uri? documentTypeTranscriptionFormat = null;
			// Same fallback as for the author: without a known document type its format stays
			// null.
			if (documentTypeId != null && DatabaseSubsystem.TryGetClientDocumentType(documentTypeId, out ClientDocumentType? clientDocumentType))
			{
				ClientDocumentTypeSettings cdt = await CachingSubsystem.GetClientDocumentTypeSettingsAsync(clientDocumentType, cancellationToken);
				documentTypeTranscriptionFormat = cdt.PreferredTranscriptionFormat;
			}

			Uri? clientTranscriptionFormat = clientSettingsEntity.PreferredTranscriptionFormat;

			if (clientTranscriptionFormat == null)
			{
				int authorPreferredTranscriptionFormatTypeId = authorTranscriptionFormat.GetTranscriptionContentTypeId() ?? ServiceProxyContentTypesExtensions.GetDefaultTranscriptionContentTypeId();
				int documentTypePreferredTranscriptionFormatTypeId = documentTypeTranscriptionFormat.GetTranscriptionContentTypeId() ?? ServiceProxyContentTypesExtensions.GetDefaultTranscriptionContentTypeId();

				if (authorPreferredTranscriptionFormatTypeId == ContentTypes.CDA && documentTypePreferredTranscriptionFormatTypeId == ContentTypes.CDA)
				{
					return ContentTypes.GetUri(ContentTypes.CDA);
				}
				else
				{
					return ContentTypes.GetUri(ContentTypes.HTML);
				}
			}

			return clientTranscriptionFormat;
		}
		finally
		{
			traceSource.TraceEvent(TraceEventType.Stop, 0);
		}
	}

	/// <summary>
	/// Asks the server for document templates matching the client, author, document type, location
	/// and content type, then picks one locally. It returns null, with a warning trace, when the
	/// client is unknown or has no template search URL. It also returns null, without a trace, when
	/// documentTypeId is null, because a document type is required for selection.
	/// </summary>
	public async Task<ClientUserDocumentTemplate?> GetClientUserDocumentTemplateAsync(Uri clientId, Uri? authorId, Uri? documentTypeId, Uri? locationId, Uri? contentType, IProxy proxy, Session session, CancellationToken cancellationToken)
	{
		traceSource.TraceEvent(TraceEventType.Start, 0, nameof(GetClientUserDocumentTemplateAsync));

		try
		{
			if (DatabaseSubsystem.TryGetClient(clientId, out Client? clientEntity) is false)
			{
				traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to access client");
				return null;
			}

			if (null == clientEntity.DocumentTemplateInfoSearchURL)
			{
				traceSource.TraceEvent(TraceEventType.Warning, 0, "Client did not have a document template info search URL");
				return null;
			}

			if (null == documentTypeId)
			{
				return null;
			}

			DocumentTemplateInfo documentTemplateInfo = new()
			{
				Client = clientId,
				User = authorId,
				DocumentType = documentTypeId,
				Location = locationId,
				ContentType = contentType,
			};

			// The posted criteria carry the content type, but only document type, author and
			// location are passed to the local selection.
			IEnumerable<DocumentTemplateInfoContainer> documentTemplateInfoContainers = await proxy.PostClientDocumentTemplateSearchAsync(documentTemplateInfo, clientEntity.DocumentTemplateInfoSearchURL, session.Token, cancellationToken);

			// The server results are converted to entities first, and
			// DocumentTemplateSelector.FindMatch then picks the template for this document type,
			// author and location.
			return DocumentTemplateSelector.FindMatch(DatabaseSubsystem.Update(documentTemplateInfoContainers), documentTypeId, authorId, locationId);
		}
		finally
		{
			traceSource.TraceEvent(TraceEventType.Stop, 0);
		}
	}

	/// <summary>
	/// Searches the server for dictation templates and returns every converted result without
	/// choosing among them. It takes an ISessionToken directly rather than a Session. Unlike the
	/// document-template lookup, a null documentTypeId is still sent in the search. Null is
	/// returned, with a warning trace, when the client is unknown or lacks a dictation template
	/// search URL.
	/// </summary>
	public async Task<IEnumerable<ClientUserDictationTemplate>?> SearchClientUserDictationTemplatesAsync(Uri clientId, Uri? authorId, Uri? documentTypeId, Uri? locationId, Uri? contentType, IProxy proxy, ISessionToken sessionToken, CancellationToken cancellationToken)
	{
		traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SearchClientUserDictationTemplatesAsync));

		try
		{
			if (DatabaseSubsystem.TryGetClient(clientId, out Client? clientEntity) is false)
			{
				traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to access client entity");
				return null;
			}

			if (null == clientEntity.DictationTemplateInfoSearchURL)
			{
				traceSource.TraceEvent(TraceEventType.Warning, 0, "Client does not have a dictation template info search URL");
				return null;
			}

			DictationTemplateInfo dictationTemplateInfo = new()
			{
				Client = clientId,
				User = authorId,
				DocumentType = documentTypeId,
				Location = locationId,
				ContentType = contentType,
			};

			IEnumerable<DictationTemplateInfoContainer> dictationTemplateInfoContainers = await proxy.PostClientDictationTemplateSearchAsync(dictationTemplateInfo, clientEntity.DictationTemplateInfoSearchURL, sessionToken, cancellationToken);

			return DatabaseSubsystem.Update(dictationTemplateInfoContainers);
		}
		finally
		{
			traceSource.TraceEvent(TraceEventType.Stop, 0);
		}
	}

	/// <summary>
	/// Maps a search target name to its display label, singular or plural. Each label comes from
	/// the client's labels, then the localized default, then fixed English text. For example,
	/// "Order" with plural true and both Orders and DefaultOrdersLabel null gives "Orders". Names
	/// are matched exactly and case-sensitively. Any other target, including "Patient" spelled
	/// differently, returns null.
	/// </summary>
	public static string? GetSearchTargetLabel(string target, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings, bool plural = false)
	{
		return target switch
		{
			"Patient" => plural switch
			{
				false => clientLabels.Patient ?? localizedStrings.GlobalStrings.DefaultPatientLabel ?? "Patient",
				true => clientLabels.Patients ?? localizedStrings.GlobalStrings.DefaultPatientsLabel ?? "Patients",
			},
			"PatientVisit" => plural switch
			{
				false => clientLabels.Appointment ?? localizedStrings.GlobalStrings.DefaultAppointmentLabel ?? "Appointment",
				true => clientLabels.Appointments ?? localizedStrings.GlobalStrings.DefaultAppointmentsLabel ?? "Appointments",
			},
			"Order" => plural switch
			{
				false => clientLabels.Order ?? localizedStrings.GlobalStrings.DefaultOrderLabel ?? "Order",
				true => clientLabels.Orders ?? localizedStrings.GlobalStrings.DefaultOrdersLabel ?? "Orders",
			},
			_ => null,
		};
	}

	/// <summary>
	/// Plural-only label for attached artifacts, using the same three-level fallback. "Patient" is
	/// not mapped here and, like any unmatched target, yields "Artifacts", so the result is never
	/// null.
	/// </summary>
	public static string? GetAttachedArtifactsTargetLabel(string target, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
		=> target switch
		{
		   "PatientVisit" => clientLabels.Appointments ?? localizedStrings.GlobalStrings.DefaultAppointmentsLabel ?? "Appointments",
		   "Order" => clientLabels.Orders ?? localizedStrings.GlobalStrings.DefaultOrdersLabel ?? "Orders",
		   _ => "Artifacts",
		};

	/// <summary>
	/// Packs the current job into an in-memory preview zip and posts it to the transcription
	/// previews URL. It returns the server's preview container.
	/// </summary>
	private async Task<Solridex.InScribe.ServiceProxy.Containers.TranscriptionPreviewContainer?> RefreshTranscriptionPreviewAsync(System.Uri? transcriptionPreviewsURL, Solridex.InScribe.Subsystems.Job.Job currentJob, Solridex.InScribe.ServiceProxy.IProxy proxy, Solridex.InScribe.Subsystems.Session.Session session, CancellationToken cancellationToken)
	{
		traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RefreshTranscriptionPreviewAsync));

		try
		{
			// Save the transcription to a zip stream
			using MemoryStream previewZipArchiveStream = new();

			// The archive is disposed in its own block before the stream is rewound, so the post
			// reads the stream only after the archive has finished writing to it. The MemoryStream
			// itself stays open until the post completes.
			using (PreviewZipArchive previewZipArchive = new(previewZipArchiveStream))
			{
				await previewZipArchive.SaveJobAsync(currentJob);
			}

			// Writing leaves the position at the end of the stream; without the rewind the upload
			// would read from the end and send no zip data.
			_ = previewZipArchiveStream.Seek(0, SeekOrigin.Begin);

			// The content type sent with the zip is the preview package's declared media type.
			MediaTypeHeaderValue previewZipMediaType = new(ShadowSync.Model.PreviewPackage.MediaType);

			return await proxy.PostTranscriptionPreviewAsync(previewZipArchiveStream, previewZipMediaType, transcriptionPreviewsURL, session.Token, cancellationToken);
		}
		finally
		{
			traceSource.TraceEvent(TraceEventType.Stop, 0);
		}
	}

	/// <summary>
	/// Fetches formatted content in two steps: first the format container, then the file its
	/// TranscriptionContentVersionFormatFileURL points to. A null container, a null file URL, a
	/// null result, or a null media type or content string gives null.
	/// </summary>
	private async Task<string?> RefreshContentVersionFormatContentAsync(System.Uri contentVersionFormatURL, Solridex.InScribe.ServiceProxy.IProxy proxy, Solridex.InScribe.Subsystems.Session.Session session, CancellationToken cancellationToken)
	{
		traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RefreshContentVersionFormatContentAsync));

		try
		{
			TranscriptionContentVersionFormatContainer? contentVersionFormatContainer = await proxy.GetTranscriptionContentVersionFormatAsync(contentVersionFormatURL, session.Token, cancellationToken);

			if (contentVersionFormatContainer is null || contentVersionFormatContainer.TranscriptionContentVersionFormatFileURL is null)
			{
				return null;
			}

			Solridex.InScribe.ServiceProxy.Data.StringMediaContent? formattedContent = await proxy.GetTranscriptionContentVersionFormatFileAsync(contentVersionFormatContainer.TranscriptionContentVersionFormatFileURL, session.Token, cancellationToken);

			if (formattedContent is null || formattedContent.MediaType is null || formattedContent.ContentString is null)
			{
				return null;
			}

			// ToUpper makes the comparison case-insensitive, but it is still an exact match, so a
			// value with parameters such as "text/html; charset=utf-8" goes to the throwing
			// branch.
			if (formattedContent.MediaType.ToUpper() == "TEXT/HTML")
			{
				return formattedContent.ContentString;
			}
			else
			{
				// Any non-HTML media type raises InvalidOperationException instead of returning
				// null, so callers see a wrong type as an error rather than as absent content.
				throw new InvalidOperationException("Invalid Media Type");
			}


		}
		finally
		{
			traceSource.TraceEvent(TraceEventType.Stop, 0);
		}
	}



	/// <summary>
	/// Looks up the header configuration for a client, author, document type and location through
	/// the client's search URL. It stores the first result locally and returns it. Null comes back
	/// when the client is unknown, has no search URL, or the search returns nothing.
	/// </summary>
	public async Task<Solridex.InScribe.Subsystems.Database.Entities.HeaderConfigurationContainer?> FindHeaderConfigurationAsync(Uri clientId, Uri? authorId, Uri? documentTypeId, Uri? locationId, IProxy proxy, Session session, CancellationToken cancellationToken)
	{
		traceSource.TraceEvent(TraceEventType.Start, 0, nameof(FindHeaderConfigurationAsync));

		try
		{
			// Started before the client lookup, so the tracked timing covers the local lookup as
			// well as the server call.
			Solridex.InScribe.Subsystems.Analytics.Timer serviceProxyTimer = new();

			if (DatabaseSubsystem.TryGetClient(clientId, out Client? clientEntity) is false)
			{
				traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to access client");
				return null;
			}

			if (null == clientEntity.HeaderConfigurationSearchURL)
			{
				traceSource.TraceEvent(TraceEventType.Warning, 0, "Client did not have a Header Configuration Search URL");
				return null;
			}

			SelectionCriteria selectionCriteria = new()
			{
				Client = clientId,
				User = authorId,
				DocumentType = documentTypeId,
				Location = locationId,
			};

			IEnumerable<Solridex.InScribe.ServiceProxy.Containers.HeaderConfigurationContainer> headerConfigurationContainers = await proxy.PostClientHeaderConfigurationSearchAsync(selectionCriteria, clientEntity.HeaderConfigurationSearchURL, session.Token, cancellationToken);
			// Reached only after a successful post; the early returns above record no timing.
			AnalyticsSubsystem.TrackAggregateTiming(serviceProxyTimer, "Main window", "Common block", nameof(FindHeaderConfigurationAsync));

			// Only the first returned configuration is used; any further ones are ignored and not
			// stored.
			Solridex.InScribe.ServiceProxy.Containers.HeaderConfigurationContainer? headerConfigurationContainer = headerConfigurationContainers.FirstOrDefault();

			if (headerConfigurationContainer is null)
			{
				return null;
			}

			return DatabaseSubsystem.Update(headerConfigurationContainer);
		}
		finally
		{
			traceSource.TraceEvent(TraceEventType.Stop, 0);
		}
	}

	/// <summary>
	/// Finds the QA program for a job. It first looks for a program tied to this document type
	/// among the programs stored for the session's identity and this client. If none resolves to a
	/// known CompanyQAProgram, it falls back to the client's QAProgramURL. In that case it loads
	/// the company user, then the company, then the program through CachingSubsystem. Null is
	/// returned when neither path gives a program.
	/// </summary>
	private async Task<Solridex.InScribe.Subsystems.Database.Entities.CompanyQAProgram?> GetDocumentTypeProgramAsync(Solridex.InScribe.Subsystems.Session.Session session, Solridex.InScribe.Subsystems.Database.Entities.Client clientEntity, System.Uri? documentTypeId, System.Threading.CancellationToken cancellationToken)
	{
		if (null != documentTypeId)
		{
			// Only programs stored locally for this user and client are searched; nothing is
			// fetched from the server on this path.
			if (DatabaseSubsystem.TryGetClientDocumentTypeProgramsForCompanyUserAndClient(session.Identity, clientEntity.Id, out IEnumerable<ClientDocumentTypeProgram>? clientDocumentTypeProgramEntities))
			{
				// The client has document types programs associated with this job so make sure found
				ClientDocumentTypeProgram? foundProgram = clientDocumentTypeProgramEntities.FirstOrDefault(x => x.DocumentType == documentTypeId);

				if (null != foundProgram)
				{
					// The matched entry's Id is the key for the CompanyQAProgram; a null Id or
					// unknown program falls through to the client-level fallback.
					if (null != foundProgram.Id && DatabaseSubsystem.TryGetCompanyQAProgram(foundProgram.Id, out Solridex.InScribe.Subsystems.Database.Entities.CompanyQAProgram? companyQAProgramEntity))
					{
						return companyQAProgramEntity;
					}
				}
			}
		}

		if (null != clientEntity.QAProgramURL)
		{
			// Each step needs the entity from the step before, so these calls run in sequence.
			Solridex.InScribe.Subsystems.Database.Entities.CompanyUser companyUserEntity = await CachingSubsystem.GetCompanyUserAsync(cancellationToken);
			Solridex.InScribe.Subsystems.Database.Entities.Company companyEntity = await CachingSubsystem.GetCompanyAsync(companyUserEntity, cancellationToken);

			Solridex.InScribe.Subsystems.Database.Entities.CompanyQAProgram qaProgramEntity = await CachingSubsystem.GetQAProgramAsync(companyEntity, null, clientEntity.QAProgramURL, cancellationToken);
			//Keep preloading
			await Task.WhenAll(CachingSubsystem.GetQAProgramRatingsAsync(qaProgramEntity, cancellationToken), CachingSubsystem.GetQAProgramCategoriesAsync(qaProgramEntity, cancellationToken));

			return qaProgramEntity;
		}

		return null;
	}
}
