/*
 * Tests the training proxy against a small training program. The program has two clients, one
 * document type, an author with a dictation template, a patient with one visit and two pool items.
 * The constructor writes it as Program.xml into a fresh temp folder, and Dispose deletes that
 * folder. Each test first calls SignInAsync, which sets the session and then loads the folder.
 * After that the test only goes through IProxy, following the URLs that earlier answers hand back:
 * company user, then clients, then each client's search and settings links. The same object is
 * kept twice, as the concrete class for setup calls and as IProxy for the calls under test.
 */
using System.IO.Compression;
using System.Net.Http.Headers;
using System.Security;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Searching;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using Xunit;
using TrainingProxyClass = Solridex.InScribe.TrainingProxy.TrainingProxy;

namespace Solridex.Tests.Training;

/// <summary>
/// A small training program (two clients, a document type, a patient with a visit, two pool
/// items) written as Program.xml into a temp folder and loaded the way TrainingSubsystem does.
/// </summary>
public sealed class TrainingProxyTests : IDisposable
{
    /// <summary>
    /// Every Id in the program is built from these constants, so the assertions can rebuild the
    /// same URIs with new Uri(...).
    /// </summary>
    const string R = "http://atom.vendor.example/Training/";
    const string C1 = R + "Client/1";
    const string Author = C1 + "/Author/5";
    const string Template = C1 + "/ClientUserDictationTemplate/3";
    const string Html = "http://atom.vendor.example/ContentTypes/HTML";
    const string Patient = C1 + "/ClientPatient/6f1c0b1e-0000-0000-0000-000000000001";
    const string Visit = C1 + "/ClientPatientVisit/6f1c0b1e-0000-0000-0000-000000000002";

    /// <summary>
    /// The raw interpolated string fills in the constants above. Pool item 101 has a document type
    /// and a DictationLength of 95, and item 102 has neither. The template's content item points
    /// back to it through TemplateContentURL = Template + "/EditMedia". The patient's Birthdate and
    /// the visit's AppointmentDate are one day short of 40 years apart, which the artifact search
    /// test depends on.
    /// </summary>
    const string ProgramXml = $"""
        <?xml version="1.0" encoding="utf-8"?>
        <TrainingProgram Id="{R}Program/1" xmlns="http://solridex.com/InScribe/6/Training">
          <Name>Test Program</Name>
          <Lessons><Lesson><Id>{R}Lesson/1</Id><Name>First</Name><Number>1</Number><FileName>lesson1.wav</FileName></Lesson></Lessons>
          <Clients>
            <Client><Id>{C1}</Id><Code>C1</Code><Name>Clinic One</Name></Client>
            <Client><Id>{R}Client/2</Id><Code>C2</Code><Name>Clinic Two</Name></Client>
          </Clients>
          <DocumentTypes><DocumentType><Id>{C1}/DocumentType/10</Id><Code>CONS</Code><Name>Consult</Name><Client>{C1}</Client></DocumentType></DocumentTypes>
          <Authors><Author><Id>{Author}</Id><Name>Dr. Ann Smith</Name><FirstName>Ann</FirstName><LastName>Smith</LastName><Client>{C1}</Client></Author></Authors>
          <ClientUserDictationTemplates><ClientUserDictationTemplate><Id>{Template}</Id><Code>T3</Code><Client>{C1}</Client><User>{Author}</User><ContentType>{Html}</ContentType></ClientUserDictationTemplate></ClientUserDictationTemplates>
          <TemplateContentItems><TemplateContentItem><Id>{R}TemplateContent/3</Id><Content>CHIEF COMPLAINT:</Content><MediaType>text/html</MediaType><TemplateContentURL>{Template}/EditMedia</TemplateContentURL></TemplateContentItem></TemplateContentItems>
          <Patients><Patient><Id>{Patient}</Id><Code>MRN001</Code><FirstName>Jane</FirstName><LastName>Doe</LastName><FullName>Jane Doe</FullName><Birthdate>1980-06-15T00:00:00Z</Birthdate><Client>{C1}</Client></Patient></Patients>
          <PatientVisits><PatientVisit><Id>{Visit}</Id><AppointmentDate>2020-06-14T09:30:00Z</AppointmentDate><Description>Follow-up</Description><Client>{C1}</Client><Patient>{Patient}</Patient></PatientVisit></PatientVisits>
          <PoolItems>
            <PoolItem><Id>{R}Job/101</Id><TranscriptionID>101</TranscriptionID><Client>{C1}</Client><Author>{Author}</Author><DocumentType>{C1}/DocumentType/10</DocumentType><Priority>1</Priority><DictationLength>95</DictationLength></PoolItem>
            <PoolItem><Id>{R}Job/102</Id><TranscriptionID>102</TranscriptionID><Client>{C1}</Client><Author>{Author}</Author><Priority>2</Priority></PoolItem>
          </PoolItems>
        </TrainingProgram>
        """;

    /// <summary>
    /// CreateTempSubdirectory makes a new, uniquely named folder each time, and xUnit builds a new
    /// instance for every test, so tests never share program files.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("training-").FullName;
    readonly TrainingProxyClass training = new();
    /// <summary>
    /// Holds the same object as training, seen through the interface that the tests exercise.
    /// </summary>
    readonly IProxy proxy;
    readonly Uri userURL = new(R + "CompanyUser/7");
    readonly ISessionToken token;
    readonly CancellationToken none = CancellationToken.None;

    public TrainingProxyTests()
    {
        File.WriteAllText(Path.Combine(folder, "Program.xml"), ProgramXml);
        proxy = training;
        // The token is only handed through to each proxy call, and every test uses this same
        // token.
        token = new SolridexSessionToken(userURL, "training");
    }

    /// <summary>
    /// Recursive delete, because the folder holds Program.xml.
    /// </summary>
    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>
    /// Sets the session (user URL, user name, numeric id, company URL and code "TRAIN") before
    /// loading the programs from the folder. The tests always call these two in this order.
    /// </summary>
    async Task SignInAsync()
    {
        training.SetSessionSettings(userURL, "trainee", 7, userURL, "TRAIN");
        await training.LoadProgramsAsync(new[] { folder });
    }

    /// <summary>
    /// Follows the link chain company user, then ClientsURL, and picks the client coded "C1".
    /// Single throws unless exactly one client has that code.
    /// </summary>
    async Task<ClientContainer> ClientOneAsync()
    {
        var user = await proxy.GetCompanyUserAsync(userURL, token, none);
        var clients = await proxy.GetClientsAsync(user.ClientsURL, token, none);
        return clients.Single(c => c.Content.Code == "C1");
    }

    [Fact]
    public async Task TraineeWorksThroughThePoolOfTheLoadedProgram()
    {
        await SignInAsync();

        var user = await proxy.GetCompanyUserAsync(userURL, token, none);
        Assert.Equal("trainee", user.Content.UserName);
        Assert.Equal("TRAIN", (await proxy.GetCompanyAsync(user.CompanyURL, token, none)).Content.Code);
        var clients = (await proxy.GetClientsAsync(user.ClientsURL, token, none)).ToList();
        Assert.Equal(new[] { "C1", "C2" }, clients.Select(c => c.Content.Code).OrderBy(c => c));
        var client = clients.Single(c => c.Content.Code == "C1");
        Assert.Equal("Consult", Assert.Single(await proxy.GetDocumentTypesAsync(client.DocumentTypesURL, token, none)).Content.Name);
        Assert.NotNull(await proxy.GetClientSettingsAsync(client.ClientSettingsURL, token, none));

        // The pool and its count come from the program's two pool items.
        var pool = (await proxy.GetCompanyUserTranscriptionPoolAsync(user.TranscriptionPoolURL, token, none)).ToList();
        // TranscriptionID is int?, so the expected array is int?[] to keep the element types
        // equal. The pool order is not relied on, so both sides are sorted.
        Assert.Equal(new int?[] { 101, 102 }, pool.Select(w => w.Content.TranscriptionID).OrderBy(i => i));
        // The program's DictationLength of 95 is expected back as a TimeSpan of 95 seconds.
        Assert.Equal(TimeSpan.FromSeconds(95), pool.Single(w => w.Content.TranscriptionID == 101).Content.DictationLength);
        Assert.Equal(2, (await proxy.GetCompanyUserPoolCountsAsync(user.TranscriptionPoolCountsURL, token, none)).Content.PoolCount);

        // Checkout and the dictation audio are not modelled in training: both complete empty.
        var job = pool.Single(w => w.Content.TranscriptionID == 101);
        // Null here is the empty result the comment above describes, not an error.
        Assert.Null(await proxy.CheckoutWorkItemAsync(new Checkout { LocalWorkItems = new List<Uri> { job.Id } }, user.CheckoutWorkItemURL, token, none));
        Assert.Null(await proxy.GetDictationFileAsync(job.Id, null, token, none));

        // The author's dictation template and its content, reached through the template's edit link.
        var template = Assert.Single(await proxy.PostClientDictationTemplateSearchAsync(
            new DictationTemplateInfo { Client = client.Id, User = job.Content.Author, ContentType = new Uri(Html) },
            client.DictationTemplateInfoSearchURL, token, none));
        // The template's EditMediaURL leads to the TemplateContentItem whose TemplateContentURL
        // matches it.
        var content = await proxy.GetDictationTemplateContentAsync(template.EditMediaURL, token, none);
        Assert.Equal("CHIEF COMPLAINT:", content.ContentString);
    }

    [Fact]
    public async Task PatientsAndArtifactsAreFoundInTheClientsData()
    {
        await SignInAsync();
        var client = await ClientOneAsync();

        // The stored code is "MRN001". The surrounding spaces and lower case here show the search
        // trims and ignores case before matching.
        var patient = Assert.Single(await proxy.PostClientPatientsSearchAsync(new Patient { Code = " mrn001 " }, client.PatientsSearchURL, token, none));
        Assert.Equal("Jane Doe", patient.Content.Name.FullName);

        // Searches visits through a condition on the patient. The LastName value "Do" is only a
        // prefix of "Doe", yet a single row is expected. The three columns come back in the order
        // listed here.
        var query = new Query
        {
            Sources = new List<string> { "PatientVisit" },
            Parameters = new List<QueryParameterFieldData> { new() { Field = new Field { Source = "Patient", Attribute = "LastName" }, Data = new TextData { Data = "Do" } } },
            Columns = new List<Field> { new() { Source = "Patient", Attribute = "FullName" }, new() { Source = "PatientVisit", Attribute = "Description" }, new() { Source = "PatientVisit", Attribute = "PatientAge" } },
        };
        var row = Assert.Single(await proxy.PostArtifactSearchAsync(query, client.ArtifactSearchURL, token, none));
        // The row's Id is the visit, because the source is PatientVisit, and PatientLink points at
        // its patient.
        Assert.Equal(new Uri(Visit), row.Id);
        Assert.Equal(new Uri(Patient), row.PatientLink);
        Assert.Equal("Jane Doe", ((TextData)row.Content.Fields[0].Data).Data);
        Assert.Equal("Follow-up", ((TextData)row.Content.Fields[1].Data).Data);
        // PatientAge is worked out at the visit date: from 1980-06-15 to 2020-06-14 is one day
        // short of 40 years, so 39.
        Assert.Equal(39, ((IntegerData)row.Content.Fields[2].Data).Data);
    }

    [Fact]
    public async Task PatientSearchesWithAnUnknownCodeOrAWildcardBeforeASpaceDoNotFail()
    {
        await SignInAsync();
        var client = await ClientOneAsync();

        Assert.Empty(await proxy.PostClientPatientsSearchAsync(new Patient { Code = "MRN999" }, client.PatientsSearchURL, token, none));

        // "D%e " has a wildcard and a trailing space, and it must still match "Doe" rather than
        // throw or return nothing.
        var query = new Query
        {
            Sources = new List<string> { "Patient" },
            Parameters = new List<QueryParameterFieldData> { new() { Field = new Field { Source = "Patient", Attribute = "LastName" }, Data = new TextData { Data = "D%e " } } },
            Columns = new List<Field> { new() { Source = "Patient", Attribute = "FullName" } },
        };
        var row = Assert.Single(await proxy.PostArtifactSearchAsync(query, client.ArtifactSearchURL, token, none));
        Assert.Equal("Jane Doe", ((TextData)row.Content.Fields[0].Data).Data);
    }

    /// <summary>
    /// The first two cases go to ArtifactSearchURL, with a field source the query does not name and
    /// with an unknown source. The third is a valid query sent to PatientsSearchURL instead. The
    /// expected messages are the exact strings the proxy throws.
    /// </summary>
    [Theory]
    [InlineData("Patient", "Header", "Author", "No Criteria Specified")]
    [InlineData("Order2", "Patient", "LastName", "No Source Specified")]
    [InlineData("Patient", "Patient", "LastName", "Invalid Search Criteria")]
    public async Task ArtifactSearchRefusesWhatItCannotRun(string source, string fieldSource, string attribute, string message)
    {
        await SignInAsync();
        var client = await ClientOneAsync();
        var query = new Query
        {
            Sources = new List<string> { source },
            Parameters = new List<QueryParameterFieldData> { new() { Field = new Field { Source = fieldSource, Attribute = attribute }, Data = new TextData { Data = "Doe" } } },
            Columns = new List<Field>(),
        };
        // Only the case expecting "Invalid Search Criteria" is sent to the patient search URL.
        var url = message == "Invalid Search Criteria" ? client.PatientsSearchURL : client.ArtifactSearchURL;
        var error = await Assert.ThrowsAsync<InvalidOperationException>(() => proxy.PostArtifactSearchAsync(query, url, token, none));
        Assert.Equal(message, error.Message);
    }

    /// <summary>
    /// A CDA document with one section, used to check that a section title and its paragraph become
    /// HTML.
    /// </summary>
    const string Cda = """<ClinicalDocument xmlns="urn:hl7-org:v3"><component><structuredBody><component><section><title>ASSESSMENT</title><text><paragraph>Stable.</paragraph></text></section></component></structuredBody></component></ClinicalDocument>""";

    [Theory]
    [InlineData(ContentTypes.HTMLUriString, "<p>Seen today.</p>", "<p>Seen today.</p>")]
    [InlineData(ContentTypes.CDAUriString, Cda, "<p><b>ASSESSMENT</b></p><p>Stable.</p>")]
    public async Task PreviewOfANotePackageIsRenderedAndCounted(string contentType, string content, string expectedBody)
    {
        await SignInAsync();
        // Builds the note package in memory as a zip with a "Data" entry, the serialized WorkItem,
        // and a "Content" entry, the note body. The leaveOpen argument true keeps the stream
        // usable after the archive is disposed.
        var package = new MemoryStream();
        using (var zip = new ZipArchive(package, ZipArchiveMode.Create, true))
        {
            // CloseOutput = true lets disposing the writer close the entry stream. The entry has
            // to be closed before the next entry is created.
            using (var data = XmlWriter.Create(zip.CreateEntry("Data").Open(), new XmlWriterSettings { Async = true, CloseOutput = true }))
            {
                var workItem = new WorkItem
                {
                    Author = new Uri(Author),
                    ContentType = new Uri(contentType),
                    Patient = new Patient { Code = "MRN001", Name = new NameConstruct { FullName = "Jane Doe" } },
                };
                // The WorkItem root element is written here, in the ShadowSync namespace, before
                // the serializer writes its content.
                data.WriteStartElement("WorkItem", XmlModelObjectSerializer.NAMESPACE_ShadowSync);
                await ((IXmlSerializer<WorkItem>)new XmlModelObjectSerializer()).SerializeAsync(workItem, data);
            }
            using (var writer = new StreamWriter(zip.CreateEntry("Content").Open()))
                writer.Write(content);
        }
        package.Position = 0;

        var preview = await proxy.PostTranscriptionPreviewAsync(package, new MediaTypeHeaderValue("application/zip"), userURL, token, none);
        Assert.Contains("<td>Jane Doe</td>", preview.TranscriptionPreviewContentString);
        // The author's display name comes from the program's Author entry, looked up by the
        // WorkItem's Author URI.
        Assert.Contains("<div>Dr. Ann Smith</div>", preview.TranscriptionPreviewContentString);
        Assert.Contains(expectedBody, preview.TranscriptionPreviewContentString);

        // Counts go by the text without markup.
        var counts = (await proxy.GetTranscriptionPreviewCountsAsync(preview.TranscriptionPreviewCountsURL, token, none)).Content;
        // If markup were counted, the count could not fit under half the rendered length, so the
        // upper bound checks that tags are left out.
        Assert.InRange(counts.StandardCharacterCount.Value, 1, preview.TranscriptionPreviewContentString.Length / 2);
        // This is integer division on int?: a count of 130 characters gives 2 lines, and anything
        // under 65 gives 0.
        Assert.Equal(counts.StandardCharacterCount / 65, counts.StandardLineCount);
    }

    [Fact]
    public async Task ReloadingReplacesTheEarlierData()
    {
        await SignInAsync();
        // Loading the same folder a second time must replace the data, not add to it. That leaves
        // two pool items and one program rather than four and two.
        await training.LoadProgramsAsync(new[] { folder });
        Assert.Equal(2, training.GetPoolItems().Count);
        Assert.Single(training.GetPrograms());
    }

    [Fact]
    public async Task ADocumentTypeRepeatedWithoutAHeaderConfigurationKeepsTheOneLoadedBefore()
    {
        var earlier = Directory.CreateTempSubdirectory("training-").FullName;
        try
        {
            // This second program defines DocumentType/10 with HeaderConfiguration/9. The shared
            // folder repeats DocumentType/10 without a header configuration.
            File.WriteAllText(Path.Combine(earlier, "Program.xml"), $"""
                <TrainingProgram Id="{R}Program/2" xmlns="http://solridex.com/InScribe/6/Training">
                  <Name>Earlier</Name>
                  <Lessons><Lesson><Id>{R}Lesson/2</Id><Name>Second</Name><Number>2</Number><FileName>lesson2.wav</FileName></Lesson></Lessons>
                  <DocumentTypes><DocumentType><Id>{C1}/DocumentType/10</Id><HeaderConfiguration>{C1}/HeaderConfiguration/9</HeaderConfiguration></DocumentType></DocumentTypes>
                  <HeaderConfigurations><HeaderConfiguration><Id>{C1}/HeaderConfiguration/9</Id><Client>{C1}</Client></HeaderConfiguration></HeaderConfigurations>
                </TrainingProgram>
                """);
            training.SetSessionSettings(userURL, "trainee", 7, userURL, "TRAIN");
            // The earlier folder is loaded first, so the later entry without a header
            // configuration must not wipe out the link.
            await training.LoadProgramsAsync(new[] { earlier, folder });
            var client = await ClientOneAsync();

            var found = await proxy.PostClientHeaderConfigurationSearchAsync(
                new SelectionCriteria { Client = client.Id, DocumentType = new Uri(C1 + "/DocumentType/10") }, null, token, none);
            Assert.Equal(new Uri(C1 + "/HeaderConfiguration/9"), Assert.Single(found).Id);
        }
        finally
        {
            Directory.Delete(earlier, true);
        }
    }

    [Theory]
    [InlineData("TRAIN", "trainee")]
    public async Task SignInThroughTheServiceLoginIsRefused(string companyCode, string userCode)
    {
        await SignInAsync();
        // The refusal is thrown by the call itself, before any task exists.
        var error = Assert.Throws<InvalidOperationException>(() => { _ = proxy.LoginAsync(companyCode, userCode, new SecureString(), "ws", "6", "127.0.0.1", null, none); });
        Assert.Equal("Login not supported.", error.Message);
    }
}
