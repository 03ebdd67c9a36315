using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Solridex.GrammarCheck;
using Solridex.InScribe.Logic;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.GrammarError;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.ShadowSync.Model;
using Solridex.Tests.ServiceProxy;
using Xunit;

namespace Solridex.Tests.InScribe
{
    /// <summary>
    /// The job flow through the subsystems as MainWindow calls them: downloads from the service
    /// stand-in (started on a free 127.0.0.1 port) into the job list and storage, the opening of a
    /// downloaded job, and the grammar findings kept for a session.
    /// </summary>
    public sealed class JobFlowTests : StandInTests
    {
        private readonly string folder = Directory.CreateTempSubdirectory("inscribe-jobflow-").FullName;
        private readonly DatabaseSubsystem database = new DatabaseSubsystem();
        private readonly StorageSubsystem storage = new StorageSubsystem();
        private readonly CachingSubsystem caching = new CachingSubsystem();
        private readonly TransferSubsystem transfer = new TransferSubsystem();
        private Session session;

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// MainWindow's transfer sink: downloads stop at the user's limit (the running batch counted),
        /// each downloaded job is saved for the session and the batch joins the job list at its end.
        /// </summary>
        private sealed class JobFlow : ITransferSubsystemSink
        {
            public JobSubsystem Jobs = new JobSubsystem();
            public StorageSubsystem Storage;
            public Session Session;
            public int Limit;

            public IEnumerable<Uri> GetLocalWorkItems() => Jobs.GetLoadedJobs().Select(i => i.RemoteId).ToList();
            public bool ShouldFetchMoreJobs(int countDownloadedJobs) => Jobs.GetLoadedJobs().Length + countDownloadedJobs < Limit;
            public Task StartingDownloadsAsync() => Task.CompletedTask;
            public async Task FinishedDownloadsAsync(List<Job> downloadedJobs)
            {
                foreach (var job in downloadedJobs)
                    await Jobs.AddJobAsync(job, CancellationToken.None);
            }
            public Task DownloadingJobAsync(Job job) => Task.CompletedTask;
            public Task DownloadedJobAsync(Job job) => Storage.SaveJobForSessionAsync(job, Session);
            public void DownloadProgressUpdate(Job job, int transferredBytes, int totalBytes) { }
        }

        /// <summary>
        /// mt1 signs in and its session starts, as App joins the subsystems; the transfer subsystem
        /// downloads into a job flow that stops at the given limit.
        /// </summary>
        private async Task<JobFlow> SignInAsync(int limit)
        {
            var token = await LoginAsync();
            session = new Session(token, token.UserURL, "SOLRIDEX", "mt1", 1, false, "WS1");
            await database.InitializeAsync(folder, "Database.enc", session);
            database.Update(await proxy.GetCompanyUserAsync(token.UserURL, token, default));
            var connectionSettings = new ConnectionSettingsSubsystem();
            connectionSettings.SetProxy(proxy);
            var sessions = new SessionSubsystem();
            var analytics = new AnalyticsSubsystem();
            await analytics.InitializeAsync("test");
            caching.Initialize(connectionSettings, sessions, database, analytics);
            storage.Initialize(folder);
            // The program initializes it on the window's thread; a plain context stands in for that one.
            var testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            transfer.Initialize(connectionSettings, sessions, database, storage);
            SynchronizationContext.SetSynchronizationContext(testContext);
            var flow = new JobFlow { Storage = storage, Session = session, Limit = limit };
            transfer.AddListener(flow);
            Assert.True(await sessions.SetSessionAsync(session));
            return flow;
        }

        [Fact]
        public async Task JobsDownloadedFromTheServiceReachTheJobListAndStorageWithTheirDictation()
        {
            var flow = await SignInAsync(1);

            await transfer.DownloadMoreJobsAsync(false, default);

            var job = Assert.Single(flow.Jobs.GetLoadedJobs());
            Assert.Equal(new Uri(service.Endpoint, "workitems/5001"), job.RemoteId);
            var stored = Assert.Single(await storage.GetActiveJobsForUserAsync(session));
            Assert.Equal(job.LocalId, stored.LocalId);
            var dictation = new MemoryStream();
            await stored.SaveDictationAsync(dictation);
            Assert.Equal(File.ReadAllBytes(Path.Combine(SampleData, "5001.wav")), dictation.ToArray());
            var document = new MemoryStream();
            await stored.SaveDocumentAsync(document);
            Assert.Equal(File.ReadAllText(Path.Combine(SampleData, "5001.html")), Encoding.UTF8.GetString(document.ToArray()));

            flow.Limit = 5;
            await transfer.DownloadMoreJobsAsync(false, default);

            Assert.Equal(2, flow.Jobs.GetLoadedJobs().Length);
            Assert.Equal(2, (await storage.GetActiveJobsForUserAsync(session)).Count());
        }

        [Fact]
        public async Task AJobWhoseCorrectionDictationIsNotFoundIsReportedAsNotDownloaded()
        {
            var flow = await SignInAsync(1);
            await transfer.DownloadMoreJobsAsync(false, default);
            var job = Assert.Single(flow.Jobs.GetLoadedJobs());
            job.CorrectionDictationURL = new Uri(job.DictationURL + "/correction");

            Assert.False(await transfer.DownloadJobAsync(job, false, delegate { }, default));
        }

        /// <summary>
        /// MainWindow's open path (ActivatingJobAsync, then ActivatedJobAsync) for a downloaded new
        /// dictation, which comes without a draft and so without a content type.
        /// </summary>
        [Fact]
        public async Task ADownloadedDictationOpensWithItsClientsSettingsAndHeaderConfiguration_AndItsDictationLoads()
        {
            var flow = await SignInAsync(5);
            await transfer.DownloadMoreJobsAsync(false, default);
            var job = flow.Jobs.GetLoadedJobs().Single(i => i.TranscriptionID == 5002);
            Assert.Null(job.TranscriptionContentType);

            // GetClientUserPreferredContentTypeAsync: the client and its settings, then (once its
            // authors and document types are loaded) the author's and the document type's.
            var client = await caching.GetClientAsync(job.Client, job.ClientURL, default);
            Assert.Equal(ContentTypes.HTMLUri, (await caching.GetClientSettingsAsync(client, default)).PreferredTranscriptionFormat);
            await Task.WhenAll(caching.GetClientUsersAsync(client, default), caching.GetClientDocumentTypesAsync(client, default));
            Assert.True(database.TryGetClientUser(job.Author, out var author));
            Assert.NotNull(await caching.GetClientUserSettingsAsync(author, default));
            Assert.True(database.TryGetClientDocumentType(job.DocumentType, out var documentType));
            Assert.NotNull(await caching.GetClientDocumentTypeSettingsAsync(documentType, default));

            // GetClientUserDocumentTemplateAsync: a dictation without a draft starts from its template.
            var info = new DocumentTemplateInfo { Client = job.Client, User = job.Author, DocumentType = job.DocumentType, Location = job.Location, ContentType = ContentTypes.HTMLUri };
            var template = DocumentTemplateSelector.FindMatch(database.Update(await proxy.PostClientDocumentTemplateSearchAsync(info, client.DocumentTemplateInfoSearchURL, session.Token, default)), job.DocumentType, job.Author, job.Location);
            Assert.Equal(File.ReadAllText(Path.Combine(SampleData, "progress-note-template.html")), (await proxy.GetDocumentTemplateContentAsync(template.EditMediaURL, session.Token, default)).ContentString);

            // The header configuration the work item names is the one taken.
            var header = await caching.GetHeaderConfigurationContainerAsync(job.HeaderConfiguration, job.HeaderConfigurationURL, default);
            Assert.Equal((job.HeaderConfiguration, job.HeaderConfigurationURL), (header.Id, header.ConfigurationURL));
            Assert.Equal(new[] { "Id", "LastName", "FirstName", "Birthdate", "Author", "DocumentType", "Location" }, header.Model.Demographics.Controls.Select(i => i.Field.Attribute));

            // ActivatedJobAsync hands the job's dictation to the player.
            var dictation = new MemoryStream();
            await job.SaveDictationAsync(dictation);
            Assert.Equal(File.ReadAllBytes(Path.Combine(SampleData, "5002.wav")), dictation.ToArray());
            Assert.Equal("audio/x-wav", job.DictationMediaType);
        }

        /// <summary>
        /// MainWindow's open path for a job with QA rating settings: GetDocumentTypeProgramAsync
        /// loads the client's QA program (no document type program is held) with its categories and
        /// ratings, and RefreshRatingsTreeAsync finds in the database the program the job names.
        /// </summary>
        [Fact]
        public async Task ADownloadedJobsQAProgramLoadsWithItsCategoriesAndRatings()
        {
            var flow = await SignInAsync(1);
            await transfer.DownloadMoreJobsAsync(false, default);
            var job = Assert.Single(flow.Jobs.GetLoadedJobs());
            Assert.True(job.QARatingSettings.RatingsEnabled);

            var client = await caching.GetClientAsync(job.Client, job.ClientURL, default);
            var company = await caching.GetCompanyAsync(await caching.GetCompanyUserAsync(default), default);
            var program = await caching.GetQAProgramAsync(company, null, client.QAProgramURL, default);
            await Task.WhenAll(caching.GetQAProgramRatingsAsync(program, default), caching.GetQAProgramCategoriesAsync(program, default));

            Assert.True(database.TryGetCompanyQAProgram(job.QARatingSettings.Program, out var found));
            Assert.True(database.TryGetCompanyQACategorysForCompanyQAProgram(found.Id, out var categories));
            Assert.True(database.TryGetCompanyQARatingsForCompanyQAProgram(found.Id, out var ratings));
            Assert.Equal(new[] { "Accuracy: Medical term misspelled, Dictated word left out", "Formatting: Section heading missing" },
                categories.OrderBy(c => c.SortOrder).Select(c => $"{c.Name}: {string.Join(", ", ratings.Where(r => r.Category == c.Id).OrderBy(r => r.SortOrder).Select(r => r.Description))}"));
        }

        [Fact]
        public async Task TheGrammarFindingsOfAParagraphAreKeptForTheSession()
        {
            var session = new Session(null, new Uri("http://127.0.0.1/users/1"), "ACME", "mt", 1, false, "ws");
            var other = new Session(null, new Uri("http://127.0.0.1/users/2"), "ACME", "mt2", 2, false, "ws");
            var grammarErrors = new GrammarErrorSubsystem();
            const string paragraph = "the patient was was seen today. She is well.";

            grammarErrors.AddGrammarErrors(session, paragraph, await new GrammarChecker().CheckAsync(paragraph, default));

            var found = grammarErrors.GetUnignoredGrammarErrors(session);
            Assert.Equal(new[] { "the", "was was" }, found.Select(i => paragraph.Substring(i.Offset, i.Length)));
            Assert.Empty(grammarErrors.GetUnignoredGrammarErrors(other));
        }
    }
}
