namespace Solridex.Editor.Common.Fields;

/// <summary>
/// Problem kinds reported to ITimecodeValidationConsumer.
/// </summary>
public enum TimeCodeValidationStatus
{
    MaxTimeStampPerSection,
    SectionWithoutTimeStamp,
    TimeStampOverlap,
    SectionGap,
    MalformedTimeStamp,
    StartTimeStampMissing,
    EndTimeStampMissing,
    FileLengthError,
}
