using System.Linq;

namespace Solridex.Editor.Common.Fields
{
    /// <summary>
    /// Each member is a distinct single bit, so flags combine with bitwise OR and are tested with
    /// AND; None (0) means no bit is set.
    /// </summary>
    public enum FieldInfoFlags : uint
    {
        None = 0u,
        /// <summary>
        /// Bit positions run 0x00 through 0x07, so the values span 1 to 128 and fit in the low byte
        /// of the uint.
        /// </summary>
        SingleCharacter = 1u << 0x00,
        AllowEmptyContent = 1u << 0x01,
        AllowPropertyEmbedding = 1u << 0x02,
        AllowSwitchOnlyReference = 1u << 0x03,
        SkipSynchronization = 1u << 0x04,
        DoNotDeleteProgrammatically = 1u << 0x05,
        AllowOnlySingleInstance = 1u << 0x06,
        UseBindingMarkers = 1u << 0x07,
    }

#if SOLRIDEX_010_TIMECODE_STATUS
    // Left out of the build: the same enum, with all these members, is
    // Solridex.Editor.Common.Fields.TimeCodeValidationStatus in Solridex.Editor.Common (Fields/TimeCodeValidationStatus.cs),
    // which ITimecodeValidationConsumer takes.
    /// <summary>
    /// Determines the status of time code validation for a particular time code.
    /// </summary>
    public enum TimeCodeValidationStatus
    {
        /// <summary>
        /// Indicates that the time code is correct.
        /// </summary>
        None,

        /// <summary>
        /// Indicates that the time code is missing.
        /// </summary>
        Missing,

        /// <summary>
        /// Indicates that the time code overlaps with previous time code.
        /// </summary>
        SectionOverlap,

        /// <summary>
        /// Indicates that the time code gaps from previous section.
        /// </summary>
        SectionGap,

        /// <summary>
        /// Indicates that the time code has invalid section format.
        /// </summary>
        InvalidSectionFormat,

        /// <summary>
        /// Indicates that the section doesn't start with a time code.
        /// </summary>
        MissingSectionStartTimecode,

        /// <summary>
        /// Indicates that the section doesn't end with a time code.
        /// </summary>
        MissingSectionEndTimecode,

        /// <summary>
        /// Indicates that the time code value is out of bounds of the audio length.
        /// </summary>
        ValueOutOfBounds,
    }
#endif
}
