using System;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.ViewModels;
using Solridex.ShadowSync.Model;
using Solridex.Tests.ServiceProxy;
using Xunit;

namespace Solridex.Tests.InScribe
{
    /// <summary>
    /// The account, associate and problem list windows' service steps, in MainWindow's order, through
    /// the subsystems and the live proxy against the service stand-in (on a free 127.0.0.1 port).
    /// </summary>
    public sealed class AccountAndAssociatesTests : StandInTests
    {
        private readonly string folder = Directory.CreateTempSubdirectory("inscribe-account-").FullName;
        private readonly SessionSubsystem sessions = new();
        private readonly DatabaseSubsystem database = new();
        private readonly CachingSubsystem caching = new();
        private readonly CancellationToken none = CancellationToken.None;

        public AccountAndAssociatesTests()
        {
            var connectionSettings = new ConnectionSettingsSubsystem();
            connectionSettings.SetProxy(proxy);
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

        /// <summary>The sign-in's steps: the user is put in the database and its session started, which the caching subsystem hears.</summary>
        private async Task<(Session Session, Solridex.InScribe.Subsystems.Database.Entities.CompanyUser User)> SignInAsync()
        {
            var (token, companyUser) = await SignInUserAsync();
            var session = new Session(token, companyUser.Id, "SOLRIDEX", companyUser.Content.UserName, companyUser.Content.UserId.GetValueOrDefault(), false, "InScribe");
            Assert.True(sessions.TryExclusiveLock(session));
            await database.InitializeAsync(Path.Combine(folder, "Database"), "Database.enc", session);
            database.Update(companyUser);
            Assert.True(await sessions.SetSessionAsync(session));
            Assert.True(database.TryGetCompanyUser(session.Identity, out var user));
            return (session, user);
        }

        [Fact]
        public async Task ModifyAccount_SendsTheEditedNamesAndContactInfo_AndResendsTheVerification()
        {
            var (session, user) = await SignInAsync();
            // The session's start reads the contact information the dialog opens with, and the link its verification state is read from.
            Assert.Equal(("maria.turner@example.com", "555-0142"), (user.Email, user.Phone1));
            Assert.True(database.TryGetCompanyUserSettingsForCompanyUser(user.Id, out var settings));
            Assert.NotNull(settings.EmailVerificationStatusURL);

            // ModifyAccountAsync: the typed names as the user's name, the typed email and phones as its contact information.
            var name = new NameConstruct { First = "Maria", Middle = "J", Last = "Turner-Ross", FullName = "Maria J Turner-Ross" };
            await proxy.PutCompanyUserAsync(new CompanyUser { UserName = user.UserName, UserId = user.UserId, Name = name }, user.Id, session.Token, none);
            await proxy.PutCompanyUserContactInfoAsync(new CompanyUserContactInfo { Email = "maria.ross@example.com", Phone1 = "555-0199", Phone2 = "555-0100" }, user.ContactInfoURL, session.Token, none);
            // ResendVerificationAsync: the verification is sent again.
            await proxy.SendEmailVerificationAsync(settings.EmailVerificationStatusURL, session.Token, none);

            // The service holds the edited names and contact information, read back as the session's start reads them.
            var stored = (await proxy.GetCompanyUserAsync(user.Id, session.Token, none)).Content.Name;
            var contactInfo = (await proxy.GetCompanyUserContactInfoAsync(user.ContactInfoURL, session.Token, none)).Content;
            Assert.Equal(("Maria", "J", "Turner-Ross", "maria.ross@example.com", "555-0199", "555-0100"), (stored.First, stored.Middle, stored.Last, contactInfo.Email, contactInfo.Phone1, contactInfo.Phone2));
        }

        [Fact]
        public async Task SearchAssociateByFullName_FindsTheClientsAssociatesOfThatName()
        {
            var (session, _) = await SignInAsync();
            // The job's client, as a downloaded job puts it in the database, comes with the labels the associate details window needs.
            var client = await caching.GetClientAsync(new Uri(service.Endpoint, "clients/1"), null, none);
            Assert.True(database.TryGetClientAddressConfigurationForClient(client.Id, out var labels));
            Assert.Equal("ZIP code", labels.ZipLabel);

            // SearchAssociatesAsync with the criteria OnSearchAssociateByFullNameAsync makes of the typed name: its full name only.
            var search = new Associate { Name = new NameConstruct { FullName = "Carol Baker" }, Address = new AddressConstruct() };
            var containers = await proxy.PostClientAssociatesSearchAsync(search, client.AssociatesSearchURL, session.Token, none);
            var found = ViewModelFactory.CreateAssociateViewModels(database.Update(containers), AssociateCreationType.Normal, database).ToList();

            // One match is taken as is.
            var associate = Assert.Single(found);
            Assert.Equal(("DR100", "Carol", "Baker"), (associate.Code, associate.FirstName, associate.LastName));
        }

        [Fact]
        public async Task ProblemList_SaveMakesTheSectionThePatientHasNotGot_ThenUploadsItsText()
        {
            var (session, _) = await SignInAsync();
            var client = await caching.GetClientAsync(new Uri(service.Endpoint, "clients/1"), null, none);
            var patient = (await proxy.PostClientPatientsSearchAsync(ModelFactory.CreatePatientSearch("MRN10001"), client.PatientsSearchURL, session.Token, none)).Single();

            // RefreshPatientProblemListCategoriesAsync: one section per client category.
            var categories = (await proxy.GetClientProblemListCategoriesAsync(client.ProblemListCateogiresURL, session.Token, none)).Select(database.Update).ToList();
            var medications = ViewModelFactory.CreatePatientProblemViewModel(categories.Single(i => i.Name == "Medications"));

            // The text typed in the window, then Save: a section the patient has not got is made, then its text uploaded.
            medications.Document = "<p>Lisinopril 10 mg daily.</p>";
            var created = await proxy.CreateClientPatientProblemListCategoryAsync(new ProblemListCategory { Id = medications.CategoryId }, patient.ProblemListURL, session.Token, none);
            using (var stream = new MemoryStream())
            {
                await medications.SaveDocumentAsync(stream);
                stream.Seek(0, SeekOrigin.Begin);
                await proxy.UploadPatientProblemListCategoryContentAsync(stream, new MediaTypeHeaderValue("text/html") { CharSet = Encoding.UTF8.WebName }, created.EditMediaURL, session.Token, none);
            }

            // The section's text, read back as the problem list window reads it when it opens.
            Assert.Equal("<p>Lisinopril 10 mg daily.</p>", (await proxy.GetPatientProblemListCategoryContentAsync(created.EditMediaURL, session.Token, none)).ContentString);
        }
    }
}
