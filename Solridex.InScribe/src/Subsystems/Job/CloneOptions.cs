/*
 * A flag set that chooses which parts of a job a clone copies, with named presets built by OR-ing
 * single bits.
 */
using System;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// Provides various options when cloning a <c>Job</c> or multiple <c>Jobs</c>.
    /// </summary>
    [Flags]
    public enum CloneOptions
    {
        /// <summary>
        /// Bits 0 through 11 each stand alone, one per copyable part.
        /// </summary>
        CopyBasicClassification = 1 << 0,
        CopyDemographics = 1 << 1,
        CopyAssociates = 1 << 2,
        CopySignatures = 1 << 3,
        CopyTags = 1 << 4,
        CopyDiscreteData = 1 << 5,
        CopyPatient = 1 << 6,
        CopyArtifacts = 1 << 7,
        CopyTranscription = 1 << 8,
        CopyDictation = 1 << 9,
        CopyCorrectionDictation = 1 << 10,
        CopyWorkflowOverride = 1 << 11,
        /// <summary>
        /// Groups of related bits; HasFlag on a group is true only when every bit in the group is
        /// set.
        /// </summary>
        CopyAllLists = CopyAssociates | CopySignatures | CopyTags | CopyDiscreteData,
        CopyAllAudio = CopyDictation | CopyCorrectionDictation,
        /// <summary>
        /// Header is every single bit except CopyTranscription: 1+2+4+8+16+32+64+128+512+1024+2048
        /// = 3839.
        /// </summary>
        Header = CopyBasicClassification
                   | CopyDemographics
                   | CopyAssociates
                   | CopySignatures
                   | CopyTags
                   | CopyDiscreteData
                   | CopyPatient
                   | CopyArtifacts
                   | CopyDictation
                   | CopyCorrectionDictation
                   | CopyWorkflowOverride,
        /// <summary>
        /// Split is 1 + 512 + 1024 + 2048 = 3585.
        /// </summary>
        Split = CopyBasicClassification
                  | CopyDictation
                  | CopyCorrectionDictation
                  | CopyWorkflowOverride,
        Dictation = CopyBasicClassification
                      | CopyTags
                      | CopyDictation
                      | CopyCorrectionDictation,
        /// <summary>
        /// Default is Header plus CopyTranscription, which sets all twelve bits and equals 4095.
        /// </summary>
        Default = Header
                    | CopyTranscription
                    | CopyDictation
                    | CopyCorrectionDictation
                    | CopyWorkflowOverride
    }
}
