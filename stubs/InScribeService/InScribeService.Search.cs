// Part of the InScribe service stand-in (see InScribeService.cs): the client's header configuration search (the
// configurations that fit a client, document type, author and location) and its artifact search, which finds the
// client's patients by the query's patient parameters and gives each as a row of the asked patient columns, linked
// to the patient. It holds no visits or orders, so a search of those sources finds none. Header configurations and
// artifact rows are in the header configuration model's XML, read and written here as they stand.
using System.Globalization;
using System.Xml.Linq;
using Solridex.Atom;
using Solridex.ShadowSync.Model;

namespace Solridex.Stubs.InScribeService;

public sealed partial class InScribeService
{
    private static readonly XNamespace HeaderConfigurationNamespace = "http://solridex.example/Model/HeaderConfiguration";

    /// <summary>
    /// A header configuration entry: its file as the content, its own URL as the alternate link.
    /// </summary>
    private static Entry HeaderConfigurationEntry(HeaderConfigurationRecord header) =>
        new() { Id = header.Url, Title = "Header Configuration", Content = new XmlStringContent(System.IO.File.ReadAllText(header.File)), Links = { new Link(header.Url, "alternate") } };

    /// <summary>
    /// The client's header configurations that fit the selection criteria's document type, user
    /// and location (one naming none fits any), in the order they are held.
    /// </summary>
    private static IEnumerable<HeaderConfigurationRecord> SearchHeaderConfigurations(ClientRecord client, XElement criteria)
    {
        Uri Criterion(string name) => Child(criteria, name) is { Value: { Length: > 0 } value } ? new Uri(value) : null;
        return client.HeaderConfigurations.Where(h => h.Fits(Criterion("DocumentType"), Criterion("User"), Criterion("Location")));
    }

    /// <summary>
    /// The rows of an artifact search: with the patients among its sources (or no sources named),
    /// each of the client's patients that meets every patient parameter, holding the asked columns.
    /// </summary>
    private static IEnumerable<Entry> SearchArtifacts(ClientRecord client, XElement query)
    {
        var sources = Children(Child(query, "Sources"), "Source").Select(s => s.Value).ToList();
        if (sources.Count > 0 && !sources.Contains("Patient"))
            return Enumerable.Empty<Entry>();
        var parameters = Children(Child(query, "Parameters"), "Parameter").Where(p => IsPatientField(Child(p, "Field")))
            .Select(p => (Attribute: Child(Child(p, "Field"), "Attribute").Value, Value: Child(p, "Data")?.Elements().FirstOrDefault()?.Value))
            .ToList();
        var columns = Children(Child(query, "Columns"), "Field").Where(IsPatientField).Select(f => Child(f, "Attribute").Value).ToList();
        return client.Patients.Where(p => parameters.All(i => Matches(i.Attribute, PatientValue(p, i.Attribute), i.Value)))
            .Select(p => new Entry
            {
                Id = p.Id,
                Title = p.Name.FullName,
                Content = new XmlStringContent(ArtifactRow(p, columns).ToString()),
                Links = { new Link(p.Id, "alternate"), Related(p.Id, "Patient") },
            });
    }

    /// <summary>
    /// A patient as a search row: its id, its source and a field for each asked column it has.
    /// </summary>
    private static XElement ArtifactRow(Patient patient, IEnumerable<string> columns)
    {
        var ns = HeaderConfigurationNamespace;
        return new XElement(ns + "Row",
            new XElement(ns + "Id", patient.Id),
            new XElement(ns + "Source", "Patient"),
            new XElement(ns + "Fields", columns.Where(c => PatientValue(patient, c) != null).Select(c => new XElement(ns + "Item",
                new XElement(ns + "Field", new XElement(ns + "Source", "Patient"), new XElement(ns + "Attribute", c)),
                new XElement(ns + "Data", new XElement(ns + (c switch { "Birthdate" => "Date", "URI" => "Uri", _ => "Text" }), PatientValue(patient, c)))))));
    }

    /// <summary>
    /// The patient's value of a patient field, as its data's text (a date as yyyy-MM-dd).
    /// </summary>
    private static string PatientValue(Patient patient, string attribute) => attribute switch
    {
        "Id" => patient.Code,
        "FirstName" => patient.Name?.First,
        "MiddleName" => patient.Name?.Middle,
        "LastName" => patient.Name?.Last,
        "FullName" => patient.Name?.FullName,
        "Gender" => patient.Gender,
        "Birthdate" => patient.Birthdate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
        "URI" => patient.Id?.ToString(),
        _ => null,
    };

    /// <summary>
    /// A patient's id and birthdate meet a parameter when they are the same; its other values when
    /// they start with it (ignoring case). An empty parameter asks nothing.
    /// </summary>
    private static bool Matches(string attribute, string held, string asked) =>
        string.IsNullOrEmpty(asked) || (attribute is "Id" or "Birthdate" ? string.Equals(held, asked, StringComparison.OrdinalIgnoreCase) : Starts(held, asked));

    /// <summary>
    /// The XML of a posted entry's content, its elements read by their local names.
    /// </summary>
    private static async Task<XElement> ReadXmlContentAsync(HttpRequestMessage request) => XElement.Parse(await ReadContentXmlAsync(request));

    private static bool IsPatientField(XElement field) => Child(field, "Source")?.Value == "Patient" && Child(field, "Attribute") != null;

    private static XElement Child(XElement element, string name) => Children(element, name).FirstOrDefault();

    private static IEnumerable<XElement> Children(XElement element, string name) =>
        element?.Elements().Where(e => e.Name.LocalName == name) ?? Enumerable.Empty<XElement>();
}
