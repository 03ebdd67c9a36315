/*
 * Holds one document type's settings: a preferred transcription format link, signature and
 * apply-to-all-fields flags, and a link to the owning document type. Its own URL is converted from
 * Id on first read and cached until set to null.
 */
using Solridex.InScribe.TrainingProxy.Extensions;

namespace Solridex.InScribe.TrainingProxy.Entities;

public class DocumentTypeSettings
{
    private Uri? _DocumentTypeSettingsURL;

    public Uri? Id { get; set; }
    public Uri? PreferredTranscriptionFormat { get; set; }
    public bool? RequiresAdditionalSignature { get; set; }
    public bool? UpdateAllArtifactFieldsOnApply { get; set; }
    public Uri? DocumentType { get; set; }

    public Uri? DocumentTypeSettingsURL
    {
        get
        {
            if (_DocumentTypeSettingsURL == null)
            {
                _DocumentTypeSettingsURL = Id!.ToLocationUri();
            }
            return _DocumentTypeSettingsURL;
        }
        set
        {
            _DocumentTypeSettingsURL = value!;
        }
    }
}
