using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.TrainingProxy;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.Model.HeaderConfiguration;
using Xunit;

namespace Solridex.Tests.InScribe
{
    /// <summary>
    /// What follows a training sign-in: the sample training program (stubs/TrainingProgram) becoming
    /// jobs. (The user's settings defaults are not tested here: User holds WPF colours, so nothing
    /// that loads it runs without WPF.)
    /// </summary>
    public sealed class AfterSignInTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("inscribe-aftersignin-").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public async Task SampleTrainingProgram_CopiedAfterSignIn_IsListedOnRefresh_AndItsLessonsBecomeJobs()
        {
            var trainingFolder = Directory.CreateDirectory(Path.Combine(folder, "Training")).FullName;
            var connectionSettings = new ConnectionSettingsSubsystem();
            var sessions = new SessionSubsystem();
            var training = new TrainingSubsystem();
            training.Initialize(trainingFolder, sessions, connectionSettings);
            var database = new DatabaseSubsystem();
            var caching = new CachingSubsystem();
            var analytics = new AnalyticsSubsystem();
            await analytics.InitializeAsync("test");
            caching.Initialize(connectionSettings, sessions, database, analytics);
            connectionSettings.SetProxy(new TrainingProxy());
            var identity = TrainingModelUriFactory.GetCompanyUserId();
            using var session = new Session(new SolridexSessionToken(identity, "t"), identity, "TRAIN", "trainee", 0, true, "InScribe");
            await database.InitializeAsync(Path.Combine(folder, "Database"), "Database.enc", session);
            Assert.True(await sessions.SetSessionAsync(session));
            Assert.Empty(training.GetProxy().GetPrograms());

            // The user copies the sample into the Training folder; the wizard's Refresh lists it.
            var sample = Directory.CreateDirectory(Path.Combine(trainingFolder, "Sample")).FullName;
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "TrainingProgram")))
                File.Copy(file, Path.Combine(sample, Path.GetFileName(file)));
            await training.RefreshProgramsAsync();
            var programViewModel = ViewModelFactory.CreateTrainingProgramViewModel(Assert.Single(training.GetProxy().GetPrograms()));

            // Select All ticks every lesson; Start makes each ticked lesson a job, its client put in
            // the database first (SelectTrainingLessonsAsync).
            foreach (var lesson in programViewModel.TrainingLessons)
                lesson.IsSelected = true;
            var picked = programViewModel.TrainingLessons.Where(i => i.IsSelected).Select(i => i.FilePath).ToList();
            var program = Assert.Single(training.GetProxy().GetPrograms());
            var storage = new StorageSubsystem();
            var jobs = new JobSubsystem();
            foreach (var lesson in program.Lessons.Where(i => picked.Contains(i.FilePath)))
            {
                var job = await storage.GetTrainingJobForUserAsync(lesson);
                await caching.GetClientAsync(job.Client, job.ClientURL, default);
                await jobs.AddJobAsync(job, CancellationToken.None);
                // Opening it finds the client in the database and through it the lesson's header
                // configuration (FindHeaderConfigurationAsync), so it does not stop at "Header Configuration not found.".
                Assert.True(database.TryGetClient(job.Client, out var client));
                Assert.NotEmpty(await connectionSettings.GetProxy().PostClientHeaderConfigurationSearchAsync(new SelectionCriteria { Client = job.Client, User = job.Author, DocumentType = job.DocumentType, Location = job.Location }, client.HeaderConfigurationSearchURL, session.Token, default));
            }

            var loaded = jobs.GetLoadedJobs().ToList();
            Assert.Equal(program.Lessons.Select(i => i.Id), loaded.Select(i => i.TrainingLesson));
            Assert.Equal(2, loaded.Count);
            Assert.All(loaded, job =>
            {
                // The job list finds the lesson through the job's program.
                Assert.True(training.GetProxy().TryGetProgram(job.TrainingProgram, out _));
                Assert.True(job.HasDictation);
                Assert.Equal("audio/x-wav", job.DictationMediaType);
                Assert.StartsWith("<p><b>", job.Transcription);
            });
        }
    }
}
