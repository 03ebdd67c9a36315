/*
 * Holds one named header configuration: its description, demographic settings, separate searching
 * settings for patients and for artifacts, and two URI tags for removed patient and artifact
 * transcriptions, alongside a shared namespace URI.
 */
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Searching;
using System;

namespace Solridex.Model.HeaderConfiguration;

public class Configuration
{
    public static readonly Uri XmlNamespace = new Uri("http://solridex.example/Model/HeaderConfiguration");

    public string Name { get; set; }
    public string Description { get; set; }

    public DemographicConfiguration Demographics { get; set; }

    public SearchingConfiguration PatientSearching { get; set; }
    public SearchingConfiguration ArtifactSearching { get; set; }

    public Uri RemovedPatientTranscriptionTag { get; set; }
    public Uri RemovedArtifactsTranscriptionTag { get; set; }
}
