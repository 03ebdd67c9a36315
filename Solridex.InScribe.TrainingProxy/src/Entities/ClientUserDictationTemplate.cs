/*
 * Describes a user's dictation template by Id, code, notes and character counts, with links to
 * client, user, document type, location and content type. Its two URL properties are computed from
 * Id on first read and then cached. They therefore do not follow later changes to Id unless they
 * are reset to null through the setter.
 */
using Solridex.InScribe.TrainingProxy.Extensions;

namespace Solridex.InScribe.TrainingProxy.Entities;

public class ClientUserDictationTemplate
{
    private Uri? _DictationTemplateURL;
    private Uri? _EditMediaURL;

    public Uri? Id { get; set; }
    public string? Code { get; set; }
    public bool? CanDismiss { get; set; }
    public string? MTNotes { get; set; }
    public DateTimeOffset? LastMTNotesUpdate { get; set; }
    public int? VisibleCharacters { get; set; }
    public int? NonVisibleCharacters { get; set; }
    public int? TemplateVisibleCharacters { get; set; }
    public int? TemplateNonVisibleCharacters { get; set; }

    public Uri? Client { get; set; }
    public Uri? User { get; set; }
    public Uri? DocumentType { get; set; }
    public Uri? Location { get; set; }
    public Uri? ContentType { get; set; }

    public Uri? DictationTemplateURL
    {
        get
        {
            if (_DictationTemplateURL == null)
            {
                _DictationTemplateURL = Id!.ToLocationUri();
            }
            return _DictationTemplateURL;
        }
        set
        {
            _DictationTemplateURL = value!;
        }
    }

    public Uri? EditMediaURL
    {
        get
        {
            if (_EditMediaURL == null)
            {
                // The edit-media address comes from TrainingModelUriFactory.GetTemplateEditMediaId
                // applied to the template Id before conversion, the same factory call
                // ClientUserDocumentTemplate uses.
                _EditMediaURL = TrainingModelUriFactory.GetTemplateEditMediaId(Id!).ToLocationUri();
            }
            return _EditMediaURL;
        }
        set
        {
            _EditMediaURL = value!;
        }
    }

    public Uri? UserURL { get; set; }
    public Uri? DocumentTypeURL { get; set; }
    public Uri? LocationURL { get; set; }

}
