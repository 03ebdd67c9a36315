/*
 * Plain data carriers for a work item and a work item log entry, with no logic. Every property is
 * nullable and starts as null, so a new instance holds no values. Readers must check each property
 * for null before use.
 */
using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model;

/// <summary>
/// The explicit "= null" initializers match the default for nullable types. An object initializer
/// therefore leaves every property it does not name as null.
/// </summary>
public class WorkItem
{
    /// <summary>
    /// Flags are three-state, so an unset flag (null) is not the same as false.
    /// </summary>
    public bool? IsCompleted { get; set; } = null;
    public bool? IsInvalidated { get; set; } = null;
    public bool? IsRepooled { get; set; } = null;
    public bool? IsModified { get; set; } = null;
    public Uri? Client { get; set; } = null;
    public Uri? Author { get; set; } = null;
    public Uri? Location { get; set; } = null;
    public System.Uri? DocumentType { get; set; } = null;
    public System.Uri? PatientLetter { get; set; } = null;
    public Uri? HeaderConfiguration { get; set; } = null;
    /// <summary>
    /// DateTimeOffset keeps its offset. Two values at the same instant can still carry different
    /// offsets and format differently.
    /// </summary>
    public DateTimeOffset? DateDictated { get; set; } = null;
    public DateTimeOffset? AppointmentDate { get; set; } = null;
    public UserFieldsConstruct? Data { get; set; } = null;
    public string? Comments { get; set; } = null;
    /// <summary>
    /// These identifiers are nullable ints, so null stays distinct from a stored value of zero.
    /// </summary>
    public int? TranscriptionID { get; set; } = null;
    public int? OriginalTranscriptionID { get; set; } = null;
    public int? AppendTranscriptionID { get; set; } = null;
    public int? CorrectionTranscriptionID { get; set; } = null;
    public int? Priority { get; set; } = null;
    public DateTimeOffset? DateDictationReceived { get; set; } = null;
    public DateTimeOffset? DueDate { get; set; } = null;
    /// <summary>
    /// Null means no duration was set, while TimeSpan.Zero is a real zero-length value.
    /// </summary>
    public TimeSpan? DictationLength { get; set; } = null;
    public string? ReceiptCode { get; set; } = null;
    public Uri? WorkflowOverride { get; set; } = null;
    public bool? IsMarkedForClientReview { get; set; } = null;
    public bool? IsMarkedForQA { get; set; } = null;
    public bool? QARatingsAreFeedbackOnly { get; set; } = null;
    public bool? WasSplit { get; set; } = null;
    public Uri? ContentType { get; set; } = null;
    public TimeSpan? TotalIdleTime { get; set; } = null;
    public TimeSpan? InitialIdleTime { get; set; } = null;
    public TimeSpan? TotalActiveTime { get; set; } = null;
    public int? AutoTextCharacters { get; set; } = null;
    public int? TemplateQTVisibleCharacters { get; set; } = null;
    public int? TemplateQTNonVisibleCharacters { get; set; } = null;
    public TimeSpan? DictationIndex { get; set; } = null;
    public string? Description { get; set; } = null;
    public DateTimeOffset? AdmitDate { get; set; } = null;
    public DateTimeOffset? DischargeDate { get; set; } = null;
    public string? AccountNumber { get; set; } = null;
    public string? Bed { get; set; } = null;
    public string? Floor { get; set; } = null;
    public string? PatientLocation { get; set; } = null;
    /// <summary>
    /// Lists start as null rather than empty, so code adding items must create the list first. Null
    /// and an empty list stay distinguishable.
    /// </summary>
    public List<Uri>? Tags { get; set; } = null;
    public List<Authentication>? AdditionalAuthenticators { get; set; } = null;
    public List<Associate>? Associates { get; set; } = null;
    public List<OptionalVariable>? OptionalVariables { get; set; } = null;
    public List<QAFeedbackRating>? QAFeedbackRatings { get; set; } = null;
    /// <summary>
    /// Nested objects also start as null and are never created automatically.
    /// </summary>
    public PoolSettings? PoolSettings { get; set; } = null;
    public QARatingSettings? QARatingSettings { get; set; } = null;
    public Patient? Patient { get; set; } = null;
    public PatientVisit? PatientVisit { get; set; } = null;
    public List<PatientOrder>? PatientOrders { get; set; } = null;
    public string? Initials { get; set; } = null;
    public DictationInfo? Dictation { get; set; } = null;
    public bool? AudioPlayed { get; set; } = null;
    public bool? AudioPlayedFully { get; set; } = null;
}

/// <summary>
/// These properties have no initializers but are still null by default because they are nullable
/// reference and value types.
/// </summary>
public class WorkItemLogEntry
{
    public int? UserId { get; set; }
    public string? UserName { get; set; }
    public string? Initials { get; set; }
    public NameConstruct? Name { get; set; }
}
