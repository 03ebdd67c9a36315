/*
 * One search result row: a patient with its visit and order, each of the three nullable on its
 * own.
 */
using Solridex.InScribe.TrainingProxy.Entities;

namespace Solridex.InScribe.TrainingProxy.ArtifactSearch;

public class ArtifactSearchRow
{
    public ClientPatient? Patient { get; set; }
    public ClientPatientVisit? PatientVisit { get; set; }
    public ClientPatientOrder? PatientOrder { get; set; }
}
