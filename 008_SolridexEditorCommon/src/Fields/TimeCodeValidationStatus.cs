namespace Solridex.Editor.Common.Fields;

/// <summary>
/// Problem kinds reported to ITimecodeValidationConsumer. None marks a time code that is correct
/// (the producer still highlights inner time codes with it); the rest name one problem each.
/// </summary>
public enum TimeCodeValidationStatus
{
    /// <summary>The time code is correct.</summary>
    None,
    /// <summary>The section has no time code.</summary>
    Missing,
    /// <summary>The section's time codes overlap with another section's.</summary>
    SectionOverlap,
    /// <summary>The section does not start where the previous one ended.</summary>
    SectionGap,
    /// <summary>A time code tag is malformed.</summary>
    InvalidSectionFormat,
    /// <summary>The section doesn't start with a time code.</summary>
    MissingSectionStartTimecode,
    /// <summary>The section doesn't end with a time code.</summary>
    MissingSectionEndTimecode,
    /// <summary>A time code lies past the end of the audio.</summary>
    ValueOutOfBounds,
    MaxTimeStampPerSection,
    SectionWithoutTimeStamp,
    TimeStampOverlap,
    MalformedTimeStamp,
    StartTimeStampMissing,
    EndTimeStampMissing,
    FileLengthError,
}
