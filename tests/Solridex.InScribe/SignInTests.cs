using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Training;
using Solridex.ShadowSync.Model;
using Solridex.Tests.ServiceProxy;
using Xunit;

namespace Solridex.Tests.InScribe
{
    /// <summary>
    /// The sign-in sequence of MainWindow (MainWindow.SignIn.cs), step by step through the
    /// subsystems as App joins them: the proxy is set, the user signs in, then the session is locked,
    /// its database loaded and the session started, which the training and caching subsystems hear.
    /// </summary>
    public sealed class SignInTests : StandInTests
    {
        private readonly string folder = Directory.CreateTempSubdirectory("inscribe-signin-").FullName;
        private readonly ConnectionSettingsSubsystem connectionSettings = new();
        private readonly SessionSubsystem sessions = new();
        private readonly DatabaseSubsystem database = new();
        private readonly TrainingSubsystem training = new();
        private readonly CachingSubsystem caching = new();
        private readonly CancellationToken none = CancellationToken.None;

        public SignInTests()
        {
            training.Initialize(Path.Combine(folder, "Training"), sessions, connectionSettings);
            var analytics = new AnalyticsSubsystem();
            analytics.InitializeAsync("test").GetAwaiter().GetResult();
            caching.Initialize(connectionSettings, sessions, database, analytics);
        }

        public override void Dispose()
        {
            sessions.GetCurrentSession()?.Dispose();
            base.Dispose();
            Directory.Delete(folder, true);
        }

        private static string Version => typeof(ModelFactory).Assembly.GetName().Version.ToString();

        /// <summary>SignInAsync's steps once the user is known.</summary>
        private async Task StartSessionAsync(Session session, CompanyUserContainer companyUser = null)
        {
            Assert.True(sessions.TryExclusiveLock(session));
            await database.InitializeAsync(Path.Combine(folder, "Database"), "Database.enc", session);
            if (companyUser != null)
                database.Update(companyUser);
            Assert.True(await sessions.SetSessionAsync(session));
        }

        private async Task<InScribeServiceProxy> ServiceProxyAsync()
        {
            connectionSettings.SetProxy(proxy);
            // The version check before sign-in: the program's own version may sign in.
            var version = await proxy.GetProgramVersionAsync(Programs.InScribe, Version, none);
            Assert.Equal((false, false), (version.Content.IsUpgradeRequired, version.Content.IsUpgradeAvailable));
            return proxy;
        }

        private async Task<Session> StartLiveSessionAsync(IProxy proxy, ISessionToken token)
        {
            var companyUser = await proxy.GetCompanyUserAsync(token.UserURL, token, none);
            var session = new Session(token, companyUser.Id, "SOLRIDEX", companyUser.Content.UserName, companyUser.Content.UserId.GetValueOrDefault(), false, "InScribe");
            await StartSessionAsync(session, companyUser);
            return session;
        }

        [Fact]
        public async Task LiveSignIn_StartsTheSessionOfTheCompanyUser_WhosePoolCountsAreRead()
        {
            var proxy = await ServiceProxyAsync();
            var token = await proxy.LoginAsync("SOLRIDEX", "mt1", Secure("Passw0rd!"), "WS1", Version, "127.0.0.1", new WorkstationParameters(), none);

            var session = await StartLiveSessionAsync(proxy, token);

            Assert.True(sessions.IsSessionActive);
            Assert.True(database.TryGetCompanyUser(session.Identity, out var companyUser));
            Assert.Equal("mt1", companyUser.UserName);
            // ActivateSessionTimersAsync reads the pool counts of a user whose settings allow the pool.
            Assert.True((await caching.GetCompanyUserSettingsAsync(companyUser, none)).CanViewPool);
            // Edit Patient needs the upload permission the session's user settings hold.
            Assert.True(session.UserSettings.CanUploadContent);
            Assert.Equal(2, (await proxy.GetCompanyUserPoolCountsAsync(companyUser.TranscriptionPoolCountsURL, session.Token, none)).Content.PoolCount);
            // ...and at once the QA feedback given since the user last looked (a failure there ends the sign-in sequence).
            var feedback = await proxy.PostCompanyUserQAFeedbackCountsAsync(new FeedbackCounts { LastChecked = DateTimeOffset.Now }, companyUser.QAFeedbackCountsURL, session.Token, none);
            Assert.Equal(0, feedback.Content.FeedbackCount);
        }

        [Fact]
        public async Task SubmitDiagnostics_ReadsTheCompanysSupportInformation()
        {
            var proxy = await ServiceProxyAsync();
            var session = await StartLiveSessionAsync(proxy, await proxy.LoginAsync("SOLRIDEX", "mt1", Secure("Passw0rd!"), "WS1", Version, "127.0.0.1", null, none));

            // GetSupportPhoneNumber finds the signed-in user's company in the database and reads its support information through the caching subsystem.
            Assert.True(database.TryGetCompanyForCompanyUser(session.Identity, out var company));
            Assert.Equal("Solridex Transcription Services", (await caching.GetCompanySupportInformationAsync(company, none)).SystemName);
        }
    }
}
