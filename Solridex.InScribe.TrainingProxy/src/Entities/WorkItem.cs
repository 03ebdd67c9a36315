/*
 * Plain record of one work item: transcription id, client, author, location and document type
 * links, priority, received and due timestamps, dictation length and receipt code.
 */
namespace Solridex.InScribe.TrainingProxy.Entities;

public class WorkItem
{
    public Uri? Id { get; set; }
    public int? TranscriptionID { get; set; }
    public Uri? Client { get; set; }
    public Uri? Author { get; set; }
    public Uri? Location { get; set; }
    public Uri? DocumentType { get; set; }
    public int? Priority { get; set; }
    public DateTimeOffset? DateDictationReceived { get; set; }
    public DateTimeOffset? DueDate { get; set; }
    public TimeSpan? DictationLength { get; set; }
    public string? ReceiptCode { get; set; }
}
