/*
 * Round-trips model objects through the XML serializer: each test writes an object, reads the text
 * back and writes the copy again, then requires both texts to be identical and spot-checks nested
 * values on the copy. One shared XmlModelObjectSerializer serves every model type through its
 * IXmlSerializer<T> for that type, picked by a type argument or a cast. Other tests feed
 * hand-written XML to check that an empty element reads as null and that unreadable values throw.
 * A second class runs the same round trip and refusal checks for WorkstationParameters with its
 * own serializer.
 */
using System.Xml;
using Solridex.Core;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using Xunit;

namespace Solridex.Tests.ShadowSyncModel;

public class XmlModelObjectSerializerTests
{
    /// <summary>
    /// One instance serves WorkItem, Transcription, WorkflowRequest, WorkflowResponse, Device and
    /// DocumentType, so it converts to IXmlSerializer&lt;T&gt; for each of them. It is static and
    /// shared by every test in the class.
    /// </summary>
    private static readonly XmlModelObjectSerializer Serializer = new();

    /// <summary>Writes the value as a document, reads it back and returns both texts and the copy.</summary>
    private static async Task<(string Xml, T Copy, string CopyXml)> RoundTripAsync<T>(IXmlSerializer<T> serializer, T value, string root)
    {
        // The same false argument is passed to both writes so that the two texts can be compared
        // character for character.
        var xml = await serializer.SerializeDocumentAsync(value, root, false);
        var copy = await serializer.DeserializeDocumentAsync(xml);
        // The copy is written again instead of comparing objects, so a value the reader drops or
        // changes makes the second text differ from the first.
        return (xml, copy, await serializer.SerializeDocumentAsync(copy, root, false));
    }

    [Fact]
    public async Task WorkItemWithDictationAndAssociatesComesBackEqual()
    {
        // Mixes Uri, DateTimeOffset, TimeSpan, lists of Uri, nested constructs and lists of nested
        // objects, so one round trip covers a spread of element kinds.
        var workItem = new WorkItem
        {
            IsCompleted = false,
            Client = new Uri("https://127.0.0.1/clients/7"),
            TranscriptionID = 42,
            DateDictated = new DateTimeOffset(2021, 3, 4, 5, 6, 7, TimeSpan.Zero),
            DictationLength = TimeSpan.FromSeconds(95),
            Data = new UserFieldsConstruct { UserField1 = "u1", OrderNumber = "A-1" },
            Tags = new List<Uri> { new("https://127.0.0.1/tags/1"), new("https://127.0.0.1/tags/2") },
            Associates = new List<Associate>
            {
                new()
                {
                    Code = "DR1", IsPrimary = true,
                    Name = new NameConstruct { First = "Ann", Last = "Lee", UseCommaBeforeSuffix = true },
                    Address = new AddressConstruct { Address1 = "1 Main St", City = "Springfield", ZipCode = "12345" },
                    AssociateTypes = new List<Uri> { new("https://127.0.0.1/associatetypes/3") },
                },
            },
            Patient = new Patient { Name = new NameConstruct { FullName = "Doe, John" } },
            Dictation = new DictationInfo
            {
                Id = 9, IsStat = true,
                Associates = new List<DictationAssociateInfo> { new() { AssociateId = 5, NameLast = "Lee", IsPrimary = false } },
                Signers = new List<DictationSignatureInfo> { new() { SignedByUserId = 3, SignOrder = 1 } },
            },
        };

        // The explicit type argument picks the WorkItem serializer of the shared instance.
        var (xml, copy, copyXml) = await RoundTripAsync<WorkItem>(Serializer, workItem, "WorkItem");

        // Equal texts alone would also pass if a value were lost in both writes, so the asserts
        // below check that values actually come back on the copy.
        Assert.Equal(xml, copyXml);
        Assert.Equal(42, copy.TranscriptionID);
        // DateTimeOffset equality compares the instant, not the offset; the text comparison above
        // is what catches a change in the written form.
        Assert.Equal(workItem.DateDictated, copy.DateDictated);
        Assert.Equal(TimeSpan.FromSeconds(95), copy.DictationLength);
        Assert.Equal("A-1", copy.Data.OrderNumber);
        // xUnit compares the two Uri lists item by item and in order.
        Assert.Equal(workItem.Tags, copy.Tags);
        var associate = Assert.Single(copy.Associates);
        Assert.Equal(("Ann", "Lee", true), (associate.Name.First, associate.Name.Last, associate.Name.UseCommaBeforeSuffix));
        Assert.Equal("Springfield", associate.Address.City);
        Assert.Equal(workItem.Associates[0].AssociateTypes, associate.AssociateTypes);
        Assert.Equal("Doe, John", copy.Patient.Name.FullName);
        Assert.Equal("Lee", Assert.Single(copy.Dictation.Associates).NameLast);
        Assert.Equal(3, Assert.Single(copy.Dictation.Signers).SignedByUserId);
    }

    [Fact]
    public async Task TranscriptionComesBackEqual()
    {
        // The +2 hour offset puts a non-UTC DateTimeOffset through the round trip. Here Tags is a
        // list of strings, unlike the Uri list on WorkItem.
        var transcription = new Transcription
        {
            DateDictated = new DateTimeOffset(2021, 3, 4, 5, 6, 7, TimeSpan.FromHours(2)),
            Data = new UserFieldsConstruct { UserField2 = "u2" },
            Tags = new List<string> { "stat", "cc" },
            Authorizers = new List<Uri> { new("https://127.0.0.1/users/4") },
        };

        var (xml, copy, copyXml) = await RoundTripAsync<Transcription>(Serializer, transcription, "Transcription");

        Assert.Equal(xml, copyXml);
        Assert.Equal(transcription.DateDictated, copy.DateDictated);
        Assert.Equal(transcription.Tags, copy.Tags);
        Assert.Equal(transcription.Authorizers, copy.Authorizers);
    }

    [Fact]
    public async Task WorkflowRequestAndResponseComeBackEqual()
    {
        // The request carries a Complete action and the response a Complete result with validation
        // messages, so both directions of a workflow call are checked.
        var request = new WorkflowRequest
        {
            Jobs = new List<WorkflowRequestJob>
            {
                new() { TranscriptionId = 11, Complete = new WorkflowCompleteAction { Folder = new Uri("https://127.0.0.1/folders/2"), OverrideWarnings = true } },
            },
        };
        var response = new WorkflowResponse
        {
            Jobs = new List<WorkflowResponseJob>
            {
                new() { TranscriptionId = 11, Result = "Warning", Complete = new WorkflowCompleteResult { ValidationMessages = new List<string> { "Field [X] is empty" }, CanOverrideWarnings = true } },
            },
        };

        var (requestXml, requestCopy, requestCopyXml) = await RoundTripAsync<WorkflowRequest>(Serializer, request, "WorkflowRequest");
        var (responseXml, responseCopy, responseCopyXml) = await RoundTripAsync<WorkflowResponse>(Serializer, response, "WorkflowResponse");

        Assert.Equal(requestXml, requestCopyXml);
        Assert.Equal(new Uri("https://127.0.0.1/folders/2"), Assert.Single(requestCopy.Jobs).Complete.Folder);
        Assert.Equal(responseXml, responseCopyXml);
        var job = Assert.Single(responseCopy.Jobs);
        Assert.Equal("Warning", job.Result);
        Assert.Equal("Field [X] is empty", Assert.Single(job.Complete.ValidationMessages));
    }

    [Fact]
    public async Task DeviceFolderTreeComesBackEqual()
    {
        // Folders holds DeviceFolder inside DeviceFolder, so this checks that a recursive tree two
        // levels deep is written and read back.
        var device = new Device
        {
            Identifier = "DS-9500",
            RootFolder = new DeviceFolder
            {
                Name = "Root",
                Folders = new List<DeviceFolder> { new() { Id = 2, Name = "A", Configurations = new List<DeviceFolderConfigurationOption> { new() { IsStat = true } } } },
            },
        };

        var (xml, copy, copyXml) = await RoundTripAsync<Device>(Serializer, device, "Device");

        Assert.Equal(xml, copyXml);
        var folder = Assert.Single(copy.RootFolder.Folders);
        Assert.Equal("A", folder.Name);
        Assert.True(Assert.Single(folder.Configurations).IsStat);
    }

    [Fact]
    public async Task EmptyDictationLengthReadsAsNull()
    {
        // The cast picks the WorkItem reader. Model elements sit in the namespace bound to prefix
        // s, while the root has no namespace.
        var copy = await ((IXmlSerializer<WorkItem>)Serializer).DeserializeDocumentAsync(
            "<WorkItem xmlns:s='http://solridex.com/ShadowSync'><s:DictationLength/><s:TranscriptionID>42</s:TranscriptionID></WorkItem>");

        // An empty element must give null, with no exception, and reading must go on to the
        // element after it, as the TranscriptionID check shows.
        Assert.Null(copy.DictationLength);
        Assert.Equal(42, copy.TranscriptionID);
    }

    [Theory]
    [InlineData("<WorkItem xmlns:s='http://solridex.com/ShadowSync'><s:DictationLength>soon</s:DictationLength></WorkItem>", typeof(InvalidOperationException))]
    [InlineData("<WorkItem xmlns:s='http://solridex.com/ShadowSync'><s:DueDate>tomorrow</s:DueDate></WorkItem>", typeof(FormatException))]
    [InlineData("<DocumentType xmlns:s='http://solridex.com/ShadowSync'><s:EmulationPromptType>Morse</s:EmulationPromptType></DocumentType>", typeof(InvalidOperationException))]
    public async Task MalformedValuesAreRefused(string xml, Type exceptionType)
    {
        // The root name decides which reader runs: WorkItem text goes to the WorkItem reader and
        // any other text to the DocumentType reader. The rows expect InvalidOperationException for
        // the unreadable duration and the unknown enum name, and FormatException for the
        // unreadable date.
        await Assert.ThrowsAsync(exceptionType, () => xml.StartsWith("<WorkItem")
            ? ((IXmlSerializer<WorkItem>)Serializer).DeserializeDocumentAsync(xml)
            : ((IXmlSerializer<DocumentType>)Serializer).DeserializeDocumentAsync(xml));
    }
}

public class WorkstationParametersXmlSerializerTests
{
    [Fact]
    public async Task ParametersWithSecurityDataComeBackEqual()
    {
        IXmlSerializer<WorkstationParameters> serializer = new WorkstationParametersXmlSerializer();
        // The second entry leaves UpToDate and Enabled unset, so the round trip also checks that a
        // missing nullable flag stays null and does not turn into false.
        var parameters = new WorkstationParameters
        {
            InstallationTrackingIdentifier = "2f1c6e9e-7a55-4c55-9d1a-2d7c2f3b1a10",
            MacAddress = "00-11-22-33-44-55",
            SecurityData = new List<SecurityData>
            {
                new() { Name = "Shield", Type = SecurityDataType.Firewall, UpToDate = true, Enabled = false },
                new() { Name = "Scan", Type = SecurityDataType.AntiVirus },
            },
        };

        var xml = await serializer.SerializeDocumentAsync(parameters, "WorkstationParameters", false);
        var copy = await serializer.DeserializeDocumentAsync(xml);

        Assert.Equal(xml, await serializer.SerializeDocumentAsync(copy, "WorkstationParameters", false));
        Assert.Equal("00-11-22-33-44-55", copy.MacAddress);
        // Compares the (Type, UpToDate) pairs in order: true must survive on the first entry, and
        // the unset flag on the second must come back as null. The (bool?) cast gives both array
        // elements the same tuple type.
        Assert.Equal(new[] { (SecurityDataType.Firewall, (bool?)true), (SecurityDataType.AntiVirus, null) },
            copy.SecurityData.Select(s => (s.Type, s.UpToDate)));
    }

    [Theory]
    [InlineData("Toaster")]
    [InlineData("")]
    public async Task SecurityDataOfUnknownTypeIsRefused(string type)
    {
        IXmlSerializer<WorkstationParameters> serializer = new WorkstationParametersXmlSerializer();
        // Only the Type text varies. Both an unknown name and an empty string must make the reader
        // throw, not fall back to a default type.
        var xml = $"<WorkstationParameters><SecurityData><SecurityData><Name>x</Name><Type>{type}</Type></SecurityData></SecurityData></WorkstationParameters>";

        await Assert.ThrowsAsync<InvalidOperationException>(() => serializer.DeserializeDocumentAsync(xml));
    }
}
