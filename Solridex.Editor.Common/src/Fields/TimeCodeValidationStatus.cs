/*
 * Enumerates the outcomes of time code validation: None for a correct code and one member for each
 * kind of section or time stamp problem. These values are passed to the validation consumer's
 * error callbacks.
 */
namespace Solridex.Editor.Common.Fields;

public enum TimeCodeValidationStatus
{
    /// <summary>The time code is correct.</summary>
    None,
    Missing,
    SectionOverlap,
    InvalidSectionFormat,
    MissingSectionStartTimecode,
    MissingSectionEndTimecode,
    ValueOutOfBounds,
    MaxTimeStampPerSection,
    SectionWithoutTimeStamp,
    TimeStampOverlap,
    SectionGap,
    MalformedTimeStamp,
    StartTimeStampMissing,
    EndTimeStampMissing,
    FileLengthError,
}
