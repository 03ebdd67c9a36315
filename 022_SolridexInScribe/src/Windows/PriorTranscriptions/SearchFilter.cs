namespace Solridex.InScribe.Windows.PriorTranscriptions
{
    /// <summary>
    /// What a prior transcription search looks for, and whether the results are wanted for
    /// correction or printing and may include the same job's tapes.
    /// </summary>
    public abstract class SearchFilter
    {
        protected SearchFilter(bool forCorrection, bool forPrint, bool includeSameJobTape)
        {
            ForCorrection = forCorrection;
            ForPrint = forPrint;
            IncludeSameJobTape = includeSameJobTape;
        }

        public bool ForCorrection { get; }

        public bool ForPrint { get; }

        public bool IncludeSameJobTape { get; }
    }

    /// <summary>The transcription with the given payload transcription ID.</summary>
    public class SearchFilterByPayloadTranscriptionId : SearchFilter
    {
        public SearchFilterByPayloadTranscriptionId(int payloadTranscriptionId, bool forCorrection, bool forPrint, bool includeSameJobTape)
            : base(forCorrection, forPrint, includeSameJobTape) => PayloadTranscriptionId = payloadTranscriptionId;

        public int PayloadTranscriptionId { get; }
    }

    /// <summary>Transcriptions of the named patient.</summary>
    public class SearchFilterByPatient : SearchFilter
    {
        public SearchFilterByPatient(string patientFirstName, string patientLastName, bool forCorrection, bool forPrint, bool includeSameJobTape)
            : base(forCorrection, forPrint, includeSameJobTape)
        {
            PatientFirstName = patientFirstName;
            PatientLastName = patientLastName;
        }

        public string PatientFirstName { get; }

        public string PatientLastName { get; }
    }

    /// <summary>Transcriptions dictated by the named dictator.</summary>
    public class SearchFilterByDictator : SearchFilter
    {
        public SearchFilterByDictator(string dictatorFirstName, string dictatorMiddleName, string dictatorLastName, bool forCorrection, bool forPrint, bool includeSameJobTape)
            : base(forCorrection, forPrint, includeSameJobTape)
        {
            DictatorFirstName = dictatorFirstName;
            DictatorMiddleName = dictatorMiddleName;
            DictatorLastName = dictatorLastName;
        }

        public string DictatorFirstName { get; }

        public string DictatorMiddleName { get; }

        public string DictatorLastName { get; }
    }

    /// <summary>Transcriptions of the document type with the given description.</summary>
    public class SearchFilterByDocumentType : SearchFilter
    {
        public SearchFilterByDocumentType(string documentDescription, bool forCorrection, bool forPrint, bool includeSameJobTape)
            : base(forCorrection, forPrint, includeSameJobTape) => DocumentDescription = documentDescription;

        public string DocumentDescription { get; }
    }

    /// <summary>
    /// No criterion on the transcription itself: says which parts of each payload come back and
    /// whether archived items are included.
    /// </summary>
    public class SearchFilterByPayloadFilter : SearchFilter
    {
        public SearchFilterByPayloadFilter(bool includeDictation, bool includeHeaderData, bool includeRawHeaderData, bool includePayloadElements, bool includeArchived)
            : base(false, false, false)
        {
            IncludeDictation = includeDictation;
            IncludeHeaderData = includeHeaderData;
            IncludeRawHeaderData = includeRawHeaderData;
            IncludePayloadElements = includePayloadElements;
            IncludeArchived = includeArchived;
        }

        public bool IncludeDictation { get; }

        public bool IncludeHeaderData { get; }

        public bool IncludeRawHeaderData { get; }

        public bool IncludePayloadElements { get; }

        public bool IncludeArchived { get; }
    }
}
