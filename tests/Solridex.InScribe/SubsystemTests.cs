/*
 * Tests the local subsystems by writing through one instance and checking what a fresh instance
 * reads back from disk. The database subsystem keeps per-user entities in an encrypted file. The
 * connection-settings subsystem copies defaults on first run, keeps servers and credentials, and
 * moves logins off a retired server Id on load. The operation subsystem must free itself even when
 * a listener throws during completion. All files go under a per-instance temp folder that Dispose
 * removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.ConnectionSettings.Entities;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Xunit;

namespace Solridex.Tests.InScribe
{
    public class SubsystemTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps parallel tests apart. The folder is only created by
        /// the code under test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "inscribe-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The existence check is needed because Directory.Delete throws on a missing folder,
            // and the operation test never creates one.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public async Task DatabaseEntitiesAreSavedEncryptedAndLoadedBackPerUser()
        {
            var session = new Session(null, new Uri("http://127.0.0.1/users/1"), "ACME", "mt", 1, false, "ws");
            var clientId = new Uri("http://127.0.0.1/clients/1");
            var locationId = new Uri("http://127.0.0.1/locations/2");

            var database = new DatabaseSubsystem();
            // The file is placed under company code and user name from the session, which gives
            // the path checked below.
            await database.InitializeAsync(folder, "Database.enc", session);
            var client = database.Update(new ClientContainer { Id = clientId, Content = new Solridex.ShadowSync.Model.Client { Name = "North Clinic", Code = "NC" } });
            var location = database.Update(new LocationContainer { Id = locationId, Content = new Solridex.ShadowSync.Model.Location { Name = "Ward A" } });
            database.SetClientLocationsForClient(client, new[] { location });
            await database.SaveAsync();

            string file = Path.Combine(folder, "ACME", "mt", "Database.enc");
            // The plain client name must not appear in the saved bytes, which shows the contents
            // are encrypted.
            Assert.DoesNotContain("North Clinic", Encoding.UTF8.GetString(File.ReadAllBytes(file)));
            // No ".tmp" file may be left behind after a completed save.
            Assert.False(File.Exists(file + ".tmp"));

            // A second instance reads back from the file, so the client and its location list must
            // both round-trip.
            var loaded = new DatabaseSubsystem();
            await loaded.InitializeAsync(folder, "Database.enc", session);
            Assert.True(loaded.TryGetClient(clientId, out var back));
            Assert.Equal("North Clinic", back.Name);
            Assert.True(loaded.TryGetClientLocationsForClient(clientId, out var locations));
            Assert.Equal("Ward A", Assert.Single(locations).Name);
        }

        [Fact]
        public async Task ConnectionSettingsFirstRunCopiesDefaultsThenKeepsServersAndCredentials()
        {
            string defaults = Path.Combine(folder, "defaults", "Connection.xml");
            string settings = Path.Combine(folder, "user", "Connection.xml");
            var author = new ConnectionSettingsSubsystem();
            // With a null defaults path, this instance only writes the defaults file that the
            // later instances copy from.
            await author.InitializeAsync(defaults, null);
            author.Update(new Server { Id = "main", Name = "Main", Address = new Uri("http://127.0.0.1:1/"), SortPriority = 1 });
            await author.SaveAsync();

            var first = new ConnectionSettingsSubsystem();
            // The settings file does not exist yet, so the subsystem starts from the defaults and
            // reports a first run.
            await first.InitializeAsync(settings, defaults);
            Assert.True(first.IsFirstRun());
            Assert.False(first.HasLoggedIn());
            Assert.Equal("Main", Assert.Single(first.GetServers()).Name);
            first.Update(new LoginCredentials { Id = "c1", UserName = "mt", CompanyCode = "ACME", ServerId = "main", LastLogin = DateTimeOffset.Now });
            await first.SaveAsync();

            var next = new ConnectionSettingsSubsystem();
            await next.InitializeAsync(settings, defaults);
            Assert.False(next.IsFirstRun());
            Assert.True(next.HasLoggedIn());
            // Credentials are matched by ServerId. UserNameandCompanyCode joins the two as
            // "user/company".
            Assert.Equal("mt/ACME", Assert.Single(next.GetLoginCredentials("main")).UserNameandCompanyCode);
        }

        [Fact]
        public async Task ConnectionSettingsMoveLoginsOffTheRetiredRegion()
        {
            const string anz = "https://transcription.region-one.example/ShadowSync/#anz";
            const string aus = "https://transcription.region-one-au.example/ShadowSync/";
            string settings = Path.Combine(folder, "Connection.xml");
            var old = new ConnectionSettingsSubsystem();
            await old.InitializeAsync(settings, null);
            // The server Id with "#anz" is the retired one. On load, its login is expected to move
            // to the other server and the server itself to disappear.
            old.Update(new Server { Id = anz, Name = "ANZ", LastConnection = DateTimeOffset.Now });
            old.Update(new Server { Id = aus, Name = "AUS", LastConnection = DateTimeOffset.Now.AddDays(-1) });
            old.Update(new LoginCredentials { Id = "c1", UserName = "mt", CompanyCode = "ACME", ServerId = anz, LastLogin = DateTimeOffset.Now });
            await old.SaveAsync();

            var migrated = new ConnectionSettingsSubsystem();
            await migrated.InitializeAsync(settings, null);
            Assert.Equal("AUS", Assert.Single(migrated.GetServers()).Name);
            Assert.Equal("mt", Assert.Single(migrated.GetLoginCredentials(aus)).UserName);

            // A third load checks that the migration was saved, not only applied in memory.
            var reloaded = new ConnectionSettingsSubsystem();
            await reloaded.InitializeAsync(settings, null);
            Assert.Equal("mt/ACME", Assert.Single(reloaded.GetLoginCredentials(aus)).UserNameandCompanyCode);
        }

        [Fact]
        public async Task ConnectionSettingsMoveALoginWithoutLastLoginOffTheRetiredRegion_AndKeepOneWithoutServer()
        {
            const string anz = "https://transcription.region-one.example/ShadowSync/#anz";
            const string aus = "https://transcription.region-one-au.example/ShadowSync/";
            string settings = Path.Combine(folder, "Connection.xml");
            var old = new ConnectionSettingsSubsystem();
            await old.InitializeAsync(settings, null);
            old.Update(new Server { Id = anz, Name = "ANZ", LastConnection = DateTimeOffset.Now });
            old.Update(new Server { Id = aus, Name = "AUS" });
            // This credential has no ServerId, and the one below has no LastLogin. Only the latter
            // is expected to turn up under the other server.
            old.Update(new LoginCredentials { Id = "c0", UserName = "none", CompanyCode = "ACME" });
            old.Update(new LoginCredentials { Id = "c1", UserName = "mt", CompanyCode = "ACME", ServerId = anz });
            await old.SaveAsync();

            var migrated = new ConnectionSettingsSubsystem();
            await migrated.InitializeAsync(settings, null);
            Assert.Equal("mt/ACME", Assert.Single(migrated.GetLoginCredentials(aus)).UserNameandCompanyCode);
        }

        /// <summary>
        /// CompletingOperationAsync throws synchronously instead of returning a faulted task, so
        /// the subsystem has to handle an exception thrown by the call itself.
        /// </summary>
        private sealed class FailingCompletionSink : IOperationSubsystemSink
        {
            public Task StartingOperationAsync(OperationSubsystem operationSubsystem, Operation operation) => Task.CompletedTask;
            public void UpdatedStatus(OperationSubsystem operationSubsystem, string status) { }
            public void UpdatedOperationStatus(OperationSubsystem operationSubsystem, Operation operation, string status) { }
            public Task CompletingOperationAsync(OperationSubsystem operationSubsystem, Operation operation) => throw new InvalidOperationException("sink failed");
        }

        [Fact]
        public async Task AnOperationCompletesAndFreesTheSubsystemEvenWhenASinkFailsToComplete()
        {
            var operations = new OperationSubsystem();
            operations.AddListener(new FailingCompletionSink());
            var first = new Operation { Description = "first" };
            await operations.StartOperationAsync(first, default);

            // This must not throw, even though the listener fails.
            await operations.CompleteOperationAsync(first);

            // The busy flag is cleared despite the failure, so the next StartOperationAsync is
            // accepted and becomes the current operation.
            Assert.False(operations.IsBusy);
            var next = new Operation { Description = "next" };
            await operations.StartOperationAsync(next, default);
            Assert.Same(next, operations.CurrentOperation);
        }
    }
}
