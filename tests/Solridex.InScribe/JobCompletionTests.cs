using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.Tests.ServiceProxy;
using Xunit;
using Job = Solridex.InScribe.Subsystems.Job.Job;

namespace Solridex.Tests.InScribe
{
    /// <summary>
    /// A downloaded job completed and uploaded through the subsystems as MainWindow joins them,
    /// against the service stand-in (started on a free 127.0.0.1 port).
    /// </summary>
    public sealed class JobCompletionTests : StandInTests
    {
        private readonly string folder = Directory.CreateTempSubdirectory("inscribe-completion-").FullName;
        private readonly SessionSubsystem sessions = new();
        private readonly DatabaseSubsystem database = new();
        private readonly StorageSubsystem storage = new();
        private readonly CachingSubsystem caching = new();
        private readonly TransferSubsystem transfer = new();
        private readonly JobSubsystem jobs = new();
        private readonly MainWindowSinks sinks;
        private Session session;

        /// <summary>The subsystems joined as App and MainWindow join them, on the live proxy.</summary>
        public JobCompletionTests()
        {
            var connectionSettings = new ConnectionSettingsSubsystem();
            connectionSettings.SetProxy(proxy);
            var analytics = new AnalyticsSubsystem();
            analytics.InitializeAsync("test").GetAwaiter().GetResult();
            caching.Initialize(connectionSettings, sessions, database, analytics);
            storage.Initialize(folder);
            // The program initializes it on the window's thread; a plain context stands in for that one.
            var testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            transfer.Initialize(connectionSettings, sessions, database, storage);
            SynchronizationContext.SetSynchronizationContext(testContext);
            sinks = new MainWindowSinks { Test = this };
            transfer.AddListener(sinks);
            jobs.AddListener(sinks);
        }

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// MainWindow's sinks in the steps a completion needs: one job is downloaded and its client
        /// (with the company's relationship) put in the database.
        /// </summary>
        private sealed class MainWindowSinks : ITransferSubsystemSink, IJobSubsystemSink
        {
            public JobCompletionTests Test;

            public IEnumerable<Uri> GetLocalWorkItems() => Test.jobs.GetLoadedJobs().Select(i => i.RemoteId).ToList();
            public bool ShouldFetchMoreJobs(int countDownloadedJobs) => Test.jobs.GetLoadedJobs().Length + countDownloadedJobs < 1;
            public Task StartingDownloadsAsync() => Task.CompletedTask;
            public async Task FinishedDownloadsAsync(List<Job> downloadedJobs)
            {
                foreach (var job in downloadedJobs)
                    await Test.jobs.AddJobAsync(job, CancellationToken.None);
            }
            public Task DownloadingJobAsync(Job job) => Task.CompletedTask;
            public Task DownloadedJobAsync(Job job) => Test.caching.GetClientAsync(job.Client, job.ClientURL, default);
            public void DownloadProgressUpdate(Job job, int transferredBytes, int totalBytes) { }

            public Task<bool> CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => Task.FromResult(true);
            public Task AddingJobAsync(JobSubsystem subsystem, Job job) => Task.CompletedTask;
            public Task RemovingJobAsync(JobSubsystem subsystem, Job job) => Task.CompletedTask;
            public Task ActivatingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => Task.CompletedTask;
            public Task ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => Task.CompletedTask;
            public Task ActivatedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => Task.CompletedTask;
            public Task DeactivatingJobAsync(JobSubsystem subsystem, Job job) => Task.CompletedTask;
            public Task CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => Task.CompletedTask;
            public Task UncompletedJobAsync(JobSubsystem jobSubsystem, Job job) => Task.CompletedTask;
            public Task<bool> QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken) => Task.FromResult(uploadJob.IsDone);
        }

        [Fact]
        public async Task ADownloadedJobWithADraftCompletes_WithTheUsersSettingsAndItsClientsRelationshipInTheDatabase_AndItsUploadEndsTheWorkItem()
        {
            // mt1 signs in; the session's start loads the company user and its settings.
            var token = await LoginAsync();
            session = new Session(token, token.UserURL, "SOLRIDEX", "mt1", 1, false, "WS1");
            await database.InitializeAsync(folder, "Database.enc", session);
            Assert.True(await sessions.SetSessionAsync(session));
            await transfer.DownloadMoreJobsAsync(false, default);
            var job = jobs.GetLoadedJobs().Single();

            // Its draft gives it a content type, so opening it fetches no client: CompletingJobAsync
            // finds the user's settings and the relationship the download put in the database.
            Assert.True(database.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out _));
            Assert.True(database.TryGetCompanyClientRelationshipForClient(job.Client, out _));

            await jobs.ActivateJobAsync(job, default);
            Assert.True(await jobs.CompleteJobAsync(default));

            Assert.True(job.IsDone);

            // DoUploadsAsync uploads it; the user's work items, read as the program reads them, no longer hold it.
            Assert.True(await transfer.UploadJobAsync(job, default));
            Assert.True(database.TryGetCompanyUser(session.Identity, out var user));
            Assert.DoesNotContain(await proxy.GetCompanyUserWorkItems(user.WorkItemsURL, session.Token, default), i => i.Id == job.RemoteId);
        }
    }
}
