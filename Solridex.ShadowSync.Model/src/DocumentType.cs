/*
 * A document type with a Uri Id and separate integer DocumentId, string DictationId and InTouchId
 * keys, along with a code, name, client code and emulation prompt type.
 */
namespace Solridex.ShadowSync.Model
{
    public class DocumentType
    {
        public Uri? Id { get; set; }

        public string? Code { get; set; }

        public string? Name { get; set; }

        public string? DictationId { get; set; }

        public string? ClientCode { get; set; }

        public int? DocumentId { get; set; }

        public string? InTouchId { get; set; }

        public EmulationPromptType? EmulationPromptType { get; set; }
    }
}
