using Solridex.InScribe;
using Solridex.InScribe.Subsystems.Database;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.Model.HeaderConfiguration.Searching;
using Solridex.ShadowSync;
using Solridex.ShadowSync.Model;
using Solridex.Tests.ServiceProxy;
using Xunit;

namespace Solridex.Tests.InScribe;

/// <summary>
/// What the windows of a job ask the InScribe service stand-in (started on a free 127.0.0.1 port with
/// its sample data: client NSC with patients MRN10001 Alice Moore and MRN10002 Robert King, work item
/// 5001 of Alice Moore first in the pool) and what the program keeps of it.
/// </summary>
public sealed class WindowsSearchTests : StandInTests
{
    // The original demographics preview shows what the job came with, whatever is typed later.
    [Fact]
    public async Task AJobMadeFromAWorkItem_KeepsItsDemographicsAsTheOriginalDictation()
    {
        var (token, user) = await SignInUserAsync();
        var job = ModelFactory.CreateJobFromWorkItem(await proxy.CheckoutWorkItemAsync(new Checkout(), user.CheckoutWorkItemURL, token, default));

        job.Patient.FullName = "Alice Moore-Smith";

        var original = job.OriginalDictation;
        Assert.Equal(("MRN10001", "Alice Moore", "F", new DateTime(1975, 3, 14)), (original.Code, original.FullName, original.Gender, original.Birthdate));
        Assert.Equal((job.Author, job.DocumentType, job.Location, job.DateDictated), (original.Author, original.DocumentType, original.Location, original.DateDictated));
    }

    // New Transcription and an append look up the client's header configuration for the chosen
    // author, document type and location, as FindHeaderConfigurationAsync asks it.
    [Fact]
    public async Task TheHeaderConfigurationSearch_FindsTheClientsConfigurationWithItsSearches()
    {
        var (token, user) = await SignInUserAsync();
        var client = Assert.Single(await proxy.GetClientsAsync(user.ClientsURL, token, default));
        var criteria = new SelectionCriteria { Client = client.Id, User = new Uri(client.Id + "/users/2"), DocumentType = new Uri(client.Id + "/documenttypes/2"), Location = new Uri(client.Id + "/locations/1") };

        var found = Assert.Single(await proxy.PostClientHeaderConfigurationSearchAsync(criteria, client.HeaderConfigurationSearchURL, token, default));

        var configuration = new Uri(client.Id + "/headerconfigurations/1");
        Assert.Equal((configuration, configuration), (found.Id, found.ConfigurationURL));
        Assert.Equal(("Northside Clinic", "Patient", "PatientVisit"), (found.Content.Name, found.Content.PatientSearching.Target, found.Content.ArtifactSearching.Target));
    }

    // A patient ID typed in the demographics is searched as OnSearchPatientsByIDAsync asks it: the
    // one row found leads to the patient that ApplyArtifactSearchSelectionsAsync puts in the
    // database and applies.
    [Fact]
    public async Task APatientSearchById_FindsThePatientsRowAndItsLinkLeadsToThePatient()
    {
        var (token, user) = await SignInUserAsync();
        var client = Assert.Single(await proxy.GetClientsAsync(user.ClientsURL, token, default));
        var configuration = Assert.Single(await proxy.PostClientHeaderConfigurationSearchAsync(new SelectionCriteria { Client = client.Id }, client.HeaderConfigurationSearchURL, token, default)).Content.PatientSearching;
        var query = new Query
        {
            Sources = configuration.Sources,
            Columns = configuration.Columns.Select(i => i.Field).ToList(),
            Parameters = new List<QueryParameterFieldData> { new() { Field = new PatientField { Property = PatientFieldProperty.Id }.ToField(), Data = new TextData { Data = "MRN10002" } } },
            Filters = new List<FieldData> { new() { Field = new HeaderField { Property = HeaderFieldProperty.Author }.ToField(), Data = new UriData { Data = new Uri(client.Id + "/users/1") } } },
        };

        var row = Assert.Single(await proxy.PostArtifactSearchAsync(query, client.ArtifactSearchURL, token, default));

        var patient = new DatabaseSubsystem().Update(await proxy.GetPatientAsync(row.PatientLink, token, default));
        Assert.Equal(("MRN10002", "Robert King"), (patient.Code, patient.FullName));
    }
}
