/*
 * Describes a user's document template: Id, description, notes, visible and non-visible character
 * counts, and links to client, user, document type, location and content type. Three URL
 * properties are derived from Id on first read and then cached in backing fields: the template's
 * own address, its edit-media address and its CDAOptions address. Assigning a value overrides the
 * cache. Assigning null makes the next read derive the address again from the current Id.
 */
using Solridex.InScribe.TrainingProxy.Extensions;

namespace Solridex.InScribe.TrainingProxy.Entities;

public class ClientUserDocumentTemplate
{
    private Uri? _DocumentTemplateURL;
    private Uri? _EditMediaURL;
    private Uri? _CDAOptionsURL;

    public Uri? Id { get; set; }
    public string? Description { get; set; }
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

    public Uri? DocumentTemplateURL
    {
        get
        {
            if (_DocumentTemplateURL == null)
            {
                _DocumentTemplateURL = Id!.ToLocationUri();
            }
            return _DocumentTemplateURL;
        }
        set
        {
            _DocumentTemplateURL = value!;
        }
    }

    public Uri? EditMediaURL
    {
        get
        {
            if (_EditMediaURL == null)
            {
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

    public Uri? CDAOptionsURL
    {
        get
        {
            if (_CDAOptionsURL == null)
            {
                // Uses the same Id as the other derived URLs, so Id must hold the template's
                // identity before any of these getters runs. The null-forgiving operator adds no
                // run-time check.
                _CDAOptionsURL = TrainingModelUriFactory.GetTemplateCDAOptionsId(Id!).ToLocationUri();
            }
            return _CDAOptionsURL;
        }
        set
        {
            _CDAOptionsURL = value!;
        }
    }
}
