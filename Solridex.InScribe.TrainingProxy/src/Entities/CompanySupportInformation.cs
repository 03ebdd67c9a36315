/*
 * Carries the license description and system name, plus two addresses derived lazily from Id. The
 * first is its own address, converted from Id directly. The second is a support-notes address
 * built by TrainingModelUriFactory.GetInScribeNotesId from the same Id. Both are cached after the
 * first read, and assigning null forces them to be recomputed.
 */
using Solridex.InScribe.TrainingProxy.Extensions;

namespace Solridex.InScribe.TrainingProxy.Entities;

public class CompanySupportInformation
{
    private Uri? _CompanySupportInformationURL;
    private Uri? _InScribeSupportNotesURL;

    public Uri? Id { get; set; }
    public string? LicenseDescription { get; set; }
    public string? SystemName { get; set; }

    public Uri? CompanySupportInformationURL
    {
        get
        {
            if (_CompanySupportInformationURL == null)
            {
                _CompanySupportInformationURL = Id!.ToLocationUri();
            }
            return _CompanySupportInformationURL;
        }
        set
        {
            _CompanySupportInformationURL = value!;
        }
    }

    public Uri? InScribeSupportNotesURL
    {
        get
        {
            if (_InScribeSupportNotesURL == null)
            {
                _InScribeSupportNotesURL = TrainingModelUriFactory.GetInScribeNotesId(Id!).ToLocationUri();
            }
            return _InScribeSupportNotesURL;
        }
        set
        {
            _InScribeSupportNotesURL = value!;
        }
    }
}
