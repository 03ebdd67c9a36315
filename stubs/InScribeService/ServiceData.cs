// Part of the InScribe service stand-in (see InScribeService.cs): what the service holds, read from its data
// folder (InScribeService.xml and the files it names). Every local id becomes a URL on the service's address,
// which is the id of its Atom entry and the value the models refer to it by.
using System.Globalization;
using System.Xml.Linq;
using Solridex.ShadowSync;
using Solridex.ShadowSync.Model;

namespace Solridex.Stubs.InScribeService;

internal sealed class Account
{
    public int Id;
    public Uri Url;
    public string UserName;
    public string Password;
    public NameConstruct Name;
    public DateTimeOffset PasswordExpires;
    public CompanyUserSettings Settings;
    // The contact information and the state of its email's verification (0 unverified, 2 pending, 3 verified).
    public string Email;
    public string Phone1;
    public string Phone2;
    public int EmailVerificationStatus;
}

internal sealed class ClientRecord
{
    public Uri Url;
    public Client Client;
    public List<ClientUser> Authors;
    public List<DocumentType> DocumentTypes;
    public List<Location> Locations;
    public List<TemplateRecord> Templates;
    public List<(Uri Url, DictationTemplateInfo Info, string File)> DictationTemplates;
    public List<TranscriptionTag> Tags;
    public List<Patient> Patients;
    public ClientSettings Settings;
    // The settings of each author and document type, under the settings URL of each (SettingsUrl).
    public Dictionary<Uri, ClientUserSettings> AuthorSettings;
    public Dictionary<Uri, DocumentTypeSettings> DocumentTypeSettings;
    public List<HeaderConfigurationRecord> HeaderConfigurations;
    // The company's relationship with the client, or none.
    public CompanyClientRelationship Relationship;
    public List<Associate> Associates;
    public AddressConfiguration AddressConfiguration;
    public List<ProblemListCategory> ProblemListCategories;
    // The problem list sections saved for its patients.
    public List<ProblemRecord> Problems;
    // The pool settings the client's new transcriptions take, or none.
    public PoolSettings PoolDefaults;
    // The client's QA program, or none.
    public QAProgramRecord QAProgram;
}

/// <summary>
/// A QA program with its rating categories and its ratings, each rating naming its category.
/// </summary>
internal sealed class QAProgramRecord
{
    public Uri Url;
    public QAProgram Program;
    public List<(Uri Url, QACategory Category)> Categories;
    public List<(Uri Url, QARating Rating)> Ratings;
}

/// <summary>
/// A patient's problem list section: the client's category it is kept under, and its text (HTML).
/// </summary>
internal sealed class ProblemRecord
{
    public Uri Url;
    public Uri Patient;
    public Uri Category;
    public string Html;
}

/// <summary>
/// QA feedback a reviewer gave a user on a transcription.
/// </summary>
internal sealed class FeedbackRecord
{
    public Account User;
    public int TranscriptionId;
    public DateTimeOffset Date;
    public string Reviewer;
    public string Category;
    public string Notes;
}

/// <summary>
/// A header configuration (a file in the header configuration model's XML) for the document type,
/// author and location it names, each one for any when it names none.
/// </summary>
internal sealed class HeaderConfigurationRecord
{
    public Uri Url;
    public Uri DocumentType;
    public Uri Author;
    public Uri Location;
    public string File;

    /// <summary>Whether it is for the document type, author and location asked (naming none, it is for any).</summary>
    public bool Fits(Uri documentType, Uri author, Uri location) => Fits(DocumentType, documentType) && Fits(Author, author) && Fits(Location, location);

    private static bool Fits(Uri held, Uri asked) => held == null || held == asked;
}

internal sealed class TemplateRecord
{
    public Uri Url;
    public DocumentTemplateInfo Info;
    public string File;
}

/// <summary>
/// A work item: in the pool while no one holds it and no package came for it.
/// </summary>
internal sealed class Job
{
    public int Id;
    public Uri Url;
    public ClientRecord Client;
    public WorkItem Item;
    public string DictationFile;
    // None for a new dictation, which has no draft yet.
    public string TranscriptionFile;
    public Account CheckedOutBy;
    public TranscriptionPackage Package;
}

/// <summary>
/// A transcription finished earlier: who transcribed it and when, when it was delivered, its lines,
/// the length of its dictation, and the files of its text and dictation.
/// </summary>
internal sealed class TranscriptionRecord
{
    public Uri Url;
    public ClientRecord Client;
    public Transcription Transcription;
    public Account TranscribedBy;
    public DateTimeOffset DateTranscribed;
    public DateTimeOffset DateDelivered;
    public int Lines;
    public int LengthInSeconds;
    public string File;
    public string DictationFile;
}

internal sealed class ProgramRecord
{
    public int Id;
    public string Name;
    public Version LatestVersion;
    public Version MinimumVersion;
}

internal sealed class ServiceData
{
    public string OAuthClientId;
    public List<Uri> OAuthRedirects;
    public Company Company;
    public PasswordComplexitySettings PasswordRules;
    public int PasswordLifetimeDays;
    public List<Account> Accounts;
    public List<ClientRecord> Clients;
    public List<Job> Jobs;
    public List<TranscriptionRecord> Transcriptions;
    public List<ProgramRecord> Programs;
    public List<FeedbackRecord> Feedback;

    public static Uri SettingsUrl(Uri id) => new($"{id}/settings");

    /// <summary>
    /// A model whose properties take the element's attributes of their names; none without the element.
    /// </summary>
    private static T Model<T>(XElement element) where T : class, new()
    {
        if (element == null)
            return null;
        var model = new T();
        foreach (var attribute in element.Attributes())
        {
            var property = typeof(T).GetProperty(attribute.Name.LocalName)!;
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            property.SetValue(model, type == typeof(Uri) ? new Uri(attribute.Value) : Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture));
        }
        return model;
    }

    public static ServiceData Load(string folder, Uri endpoint)
    {
        var root = XDocument.Load(Path.Combine(folder, "InScribeService.xml")).Root!;
        var company = root.Element("Company")!;
        Uri Url(string path) => new(endpoint, path);
        Uri Format(XElement e) => (string)e.Attribute("PreferredTranscriptionFormat") is { } format ? new Uri(format) : null;
        NameConstruct Name(XElement e) => new() { First = (string)e.Attribute("First"), Last = (string)e.Attribute("Last"), FullName = $"{(string)e.Attribute("First")} {(string)e.Attribute("Last")}" };

        var clients = company.Elements("Client").Select(c =>
        {
            var code = (string)c.Attribute("Code");
            var url = Url($"clients/{(int)c.Attribute("Id")}");
            Uri Of(string kind, XAttribute id) => id is null ? null : new Uri($"{url}/{kind}/{(int)id}");
            return new ClientRecord
            {
                Url = url,
                PoolDefaults = Model<PoolSettings>(c.Element("PoolDefaults")),
                Client = new Client { Id = url, Code = code, Name = (string)c.Attribute("Name"), ClientId = (int)c.Attribute("Id"), IsActive = true },
                Authors = c.Elements("Author").Select(a => new ClientUser { Id = Of("users", a.Attribute("Id")), Name = Name(a), ClientCode = code, UserName = (string)a.Attribute("UserName"), DictationId = (string)a.Attribute("DictationId") }).ToList(),
                DocumentTypes = c.Elements("DocumentType").Select(d => new DocumentType { Id = Of("documenttypes", d.Attribute("Id")), Code = (string)d.Attribute("Code"), Name = (string)d.Attribute("Name"), ClientCode = code }).ToList(),
                Locations = c.Elements("Location").Select(l => new Location { Id = Of("locations", l.Attribute("Id")), Code = (string)l.Attribute("Code"), Name = (string)l.Attribute("Name"), ClientCode = code }).ToList(),
                Templates = c.Elements("Template").Select(t => new TemplateRecord
                {
                    Url = Of("templates", t.Attribute("Id")),
                    File = Path.Combine(folder, (string)t.Attribute("File")),
                    Info = new DocumentTemplateInfo { Description = (string)t.Attribute("Description"), Client = url, DocumentType = Of("documenttypes", t.Attribute("DocumentType")), User = Of("users", t.Attribute("Author")), Location = Of("locations", t.Attribute("Location")), MTNotes = (string)t.Attribute("MTNotes"), CanDismiss = (bool?)t.Attribute("CanDismiss") },
                }).ToList(),
                DictationTemplates = c.Elements("DictationTemplate").Select(t => (Of("dictationtemplates", t.Attribute("Id")),
                    new DictationTemplateInfo { Code = (string)t.Attribute("Code"), Client = url, DocumentType = Of("documenttypes", t.Attribute("DocumentType")) }, Path.Combine(folder, (string)t.Attribute("File")))).ToList(),
                Tags = c.Elements("TranscriptionTag").Select(t => new TranscriptionTag { Id = Of("tags", t.Attribute("Id")), Name = (string)t.Attribute("Name"), Color = (string)t.Attribute("Color") }).ToList(),
                Patients = c.Elements("Patient").Select(p => new Patient { Id = Of("patients", p.Attribute("Id")), Code = (string)p.Attribute("Code"), Name = Name(p), Birthdate = (DateTimeOffset?)p.Attribute("Birthdate"), Gender = (string)p.Attribute("Gender") }).ToList(),
                Settings = new ClientSettings { PreferredTranscriptionFormat = Format(c), IsBenchmarkKBEnabled = (bool?)c.Attribute("IsBenchmarkKBEnabled") },
                AuthorSettings = c.Elements("Author").ToDictionary(a => SettingsUrl(Of("users", a.Attribute("Id"))), a => new ClientUserSettings { PreferredTranscriptionFormat = Format(a) }),
                DocumentTypeSettings = c.Elements("DocumentType").ToDictionary(d => SettingsUrl(Of("documenttypes", d.Attribute("Id"))), d => new DocumentTypeSettings { PreferredTranscriptionFormat = Format(d) }),
                HeaderConfigurations = c.Elements("HeaderConfiguration").Select(h => new HeaderConfigurationRecord
                {
                    Url = Of("headerconfigurations", h.Attribute("Id")),
                    File = Path.Combine(folder, (string)h.Attribute("File")),
                    DocumentType = Of("documenttypes", h.Attribute("DocumentType")), Author = Of("users", h.Attribute("Author")), Location = Of("locations", h.Attribute("Location")),
                }).ToList(),
                Relationship = Model<CompanyClientRelationship>(c.Element("CompanyClientRelationship")),
                Associates = c.Elements("Associate").Select(a => new Associate
                {
                    Id = Of("associates", a.Attribute("Id")), Code = (string)a.Attribute("Code"), Name = Name(a), Specialty = (string)a.Attribute("Specialty"),
                    Address = new AddressConstruct { City = (string)a.Attribute("City"), State = (string)a.Attribute("State"), ZipCode = (string)a.Attribute("ZipCode") },
                    Phone = (string)a.Attribute("Phone"), Fax = (string)a.Attribute("Fax"),
                }).ToList(),
                AddressConfiguration = Model<AddressConfiguration>(c.Element("AddressConfiguration")),
                ProblemListCategories = c.Elements("ProblemListCategory").Select(p => new ProblemListCategory { Id = Of("problemlistcategories", p.Attribute("Id")), Name = (string)p.Attribute("Name"), Order = (int?)p.Attribute("Order") }).ToList(),
                Problems = c.Elements("Problem").Select(p => new ProblemRecord
                {
                    Url = new Uri($"{Of("patients", p.Attribute("Patient"))}/problemlist/{(int)p.Attribute("Id")}"), Patient = Of("patients", p.Attribute("Patient")),
                    Category = Of("problemlistcategories", p.Attribute("Category")), Html = p.Value,
                }).ToList(),
                QAProgram = c.Element("QAProgram") is { } q ? new QAProgramRecord
                {
                    Url = Of("qaprograms", q.Attribute("Id")), Program = new QAProgram { Name = (string)q.Attribute("Name"), Description = (string)q.Attribute("Description") },
                    Categories = q.Elements("QACategory").Select(x => (Of("qacategories", x.Attribute("Id")), new QACategory
                        { Name = (string)x.Attribute("Name"), MaxErrorCount = (int?)x.Attribute("MaxErrorCount"), MaxErrorDeduction = (decimal?)x.Attribute("MaxErrorDeduction"), SortOrder = (int?)x.Attribute("SortOrder") })).ToList(),
                    Ratings = q.Elements("QARating").Select(x => (Of("qaratings", x.Attribute("Id")), new QARating
                        { Category = Of("qacategories", x.Attribute("Category")), Description = (string)x.Attribute("Description"), Points = (decimal?)x.Attribute("Points"), SortOrder = (int?)x.Attribute("SortOrder") })).ToList(),
                } : null,
            };
        }).ToList();

        var accounts = company.Elements("User").Select(u => new Account
        {
            Id = (int)u.Attribute("Id"),
            Url = Url($"users/{(int)u.Attribute("Id")}"),
            UserName = (string)u.Attribute("UserName"),
            Password = (string)u.Attribute("Password"),
            Name = Name(u),
            PasswordExpires = DateTimeOffset.Parse((string)u.Attribute("PasswordExpires"), CultureInfo.InvariantCulture),
            Settings = Model<CompanyUserSettings>(u.Element("Settings")) ?? new CompanyUserSettings(),
            Email = (string)u.Attribute("Email"),
            Phone1 = (string)u.Attribute("Phone1"),
            Phone2 = (string)u.Attribute("Phone2"),
            EmailVerificationStatus = (int?)u.Attribute("EmailVerificationStatus") ?? 0,
        }).ToList();

        return new ServiceData
        {
            OAuthClientId = (string)root.Element("OAuthClient")?.Attribute("Id"),
            OAuthRedirects = root.Elements("OAuthClient").Select(o => new Uri((string)o.Attribute("Redirect"))).ToList(),
            Company = new Company { Code = (string)company.Attribute("Code"), Name = (string)company.Attribute("Name"), IsActive = true },
            PasswordRules = new PasswordComplexitySettings { MinimumLength = (int)company.Attribute("MinimumPasswordLength") },
            PasswordLifetimeDays = (int)company.Attribute("PasswordLifetimeDays"),
            Accounts = accounts,
            Clients = clients,
            Jobs = root.Elements("WorkItem").Select(w =>
            {
                var client = clients.Single(c => c.Client.ClientId == (int)w.Attribute("Client"));
                Uri Of(string kind, string attribute) => new($"{client.Url}/{kind}/{(int)w.Attribute(attribute)}");
                var job = new Job
                {
                    Id = (int)w.Attribute("Id"),
                    Url = Url($"workitems/{(int)w.Attribute("Id")}"),
                    Client = client,
                    DictationFile = Path.Combine(folder, (string)w.Attribute("Dictation")),
                    TranscriptionFile = (string)w.Attribute("Transcription") is { } transcription ? Path.Combine(folder, transcription) : null,
                    Item = new WorkItem
                    {
                        TranscriptionID = (int)w.Attribute("Id"),
                        Client = client.Url,
                        Author = Of("users", "Author"),
                        DocumentType = Of("documenttypes", "DocumentType"),
                        Location = Of("locations", "Location"),
                        Patient = client.Patients.Single(p => p.Id == Of("patients", "Patient")),
                        Priority = (int)w.Attribute("Priority"),
                        DateDictated = DateTimeOffset.Parse((string)w.Attribute("DateDictated"), CultureInfo.InvariantCulture),
                        PoolSettings = Model<PoolSettings>(w.Element("PoolSettings")),
                        // The QA program its ratings come from, one of its client's.
                        QARatingSettings = w.Element("QARatingSettings") is { } qa ? new QARatingSettings { Program = new($"{client.Url}/qaprograms/{(int)qa.Attribute("Program")}"), RatingsEnabled = (bool?)qa.Attribute("RatingsEnabled") } : null,
                        OptionalVariables = w.Elements("OptionalVariable").Select(Model<OptionalVariable>).ToList(),
                    },
                };
                // The work item names the first of its client's header configurations that fits it.
                job.Item.HeaderConfiguration = client.HeaderConfigurations.FirstOrDefault(h => h.Fits(job.Item.DocumentType, job.Item.Author, job.Item.Location))?.Url;
                return job;
            }).ToList(),
            Transcriptions = root.Elements("Transcription").Select(t =>
            {
                var client = clients.Single(c => c.Client.ClientId == (int)t.Attribute("Client"));
                Uri Of(string kind, string attribute) => new($"{client.Url}/{kind}/{(int)t.Attribute(attribute)}");
                return new TranscriptionRecord
                {
                    Url = Url($"transcriptions/{(int)t.Attribute("Id")}"),
                    Client = client,
                    Transcription = new Transcription
                    {
                        Id = (int)t.Attribute("Id"),
                        DateDictated = DateTimeOffset.Parse((string)t.Attribute("DateDictated"), CultureInfo.InvariantCulture),
                        User = client.Authors.Single(a => a.Id == Of("users", "Author")),
                        WorkType = client.DocumentTypes.Single(d => d.Id == Of("documenttypes", "DocumentType")),
                        Location = client.Locations.Single(l => l.Id == Of("locations", "Location")),
                        Patient = client.Patients.Single(p => p.Id == Of("patients", "Patient")),
                        IsStat = (bool)t.Attribute("IsStat"),
                    },
                    TranscribedBy = accounts.Single(a => a.Id == (int)t.Attribute("TranscribedBy")),
                    DateTranscribed = DateTimeOffset.Parse((string)t.Attribute("DateTranscribed"), CultureInfo.InvariantCulture),
                    DateDelivered = DateTimeOffset.Parse((string)t.Attribute("DateDelivered"), CultureInfo.InvariantCulture),
                    Lines = (int)t.Attribute("Lines"),
                    LengthInSeconds = (int)t.Attribute("LengthInSeconds"),
                    File = Path.Combine(folder, (string)t.Attribute("File")),
                    DictationFile = Path.Combine(folder, (string)t.Attribute("Dictation")),
                };
            }).ToList(),
            Programs = root.Elements("Program").Select(p => new ProgramRecord
            {
                Id = (int)p.Attribute("Id"),
                Name = (string)p.Attribute("Name"),
                LatestVersion = Version.Parse((string)p.Attribute("LatestVersion")),
                MinimumVersion = Version.Parse((string)p.Attribute("MinimumVersion")),
            }).ToList(),
            Feedback = root.Elements("QAFeedback").Select(f => new FeedbackRecord
            {
                User = accounts.Single(a => a.Id == (int)f.Attribute("User")),
                TranscriptionId = (int)f.Attribute("Transcription"),
                Date = DateTimeOffset.Parse((string)f.Attribute("Date"), CultureInfo.InvariantCulture),
                Reviewer = (string)f.Attribute("Reviewer"),
                Category = (string)f.Attribute("Category"),
                Notes = (string)f.Attribute("Notes"),
            }).ToList(),
        };
    }
}
