/*
 * Represents a company user: Id, user name, numeric user id and contact details, plus fifteen link
 * properties to that user's resources, such as pool, work items, packages, transcription searches,
 * tickets, settings and password. Every link getter follows one pattern. If its backing field is
 * null, it gets an id from TrainingModelUriFactory (or uses Id itself for the user's own link),
 * converts it with ToLocationUri and stores the result. Each link is therefore computed at most
 * once until it is reset. Setting a link stores the value directly and overrides the derived one.
 */
using Solridex.InScribe.TrainingProxy.Extensions;

namespace Solridex.InScribe.TrainingProxy.Entities;

public class CompanyUser
{
    private Uri? _CompanyUserURL;
    private Uri? _CompanyURL;
    private Uri? _ClientsURL;
    private Uri? _TranscriptionPoolURL;
    private Uri? _TranscriptionPoolCountsURL;
    private Uri? _WorkItemsURL;
    private Uri? _IncomingPackagesURL;
    private Uri? _CheckoutWorkItemsURL;
    private Uri? _TranscriptionsSearchURL;
    private Uri? _TranscriptionLogSearchURL;
    private Uri? _TranscriptionPreviewsURL;
    private Uri? _QAFeedbackCountsURL;
    private Uri? _TicketsURL;
    private Uri? _SettingsURL;
    private Uri? _PasswordURL;

    /// <summary>
    /// Id is the input for fourteen of the fifteen derived links, so set it before reading any of
    /// them. The null-forgiving operator performs no run-time check, and a link cached from an
    /// earlier Id is kept.
    /// </summary>
    public Uri? Id { get; set; }
    public string? UserName { get; set; }
    /// <summary>
    /// Unlike Id, UserId is a non-nullable int, so an unset value reads as 0 rather than null.
    /// </summary>
    public int UserId { get; set; }
    public string? Email { get; set; }
    public string? Phone1 { get; set; }
    public string? Phone2 { get; set; }

    public Uri? CompanyUserURL
    {
        get
        {
            if (_CompanyUserURL == null)
            {
                // The user's own link is Id converted directly, with no factory call in between.
                _CompanyUserURL = Id!.ToLocationUri();
            }
            return _CompanyUserURL;
        }
        set
        {
            // Assigning null clears the cache, and the next read rebuilds the link from the
            // current Id. The same holds for every link setter below.
            _CompanyUserURL = value!;
        }
    }

    public Uri? CompanyURL
    {
        get
        {
            if (_CompanyURL == null)
            {
                // This is the only link not derived from Id. GetCompanyId takes no argument, so
                // this user's Id has no bearing on it.
                _CompanyURL = TrainingModelUriFactory.GetCompanyId().ToLocationUri();
            }
            return _CompanyURL;
        }
        set
        {
            _CompanyURL = value!;
        }
    }

    public Uri? ClientsURL
    {
        get
        {
            if (_ClientsURL == null)
            {
                _ClientsURL = TrainingModelUriFactory.GetCompanyUserClientsId(Id!).ToLocationUri();
            }
            return _ClientsURL;
        }
        set
        {
            _ClientsURL = value!;
        }
    }

    public Uri? TranscriptionPoolURL
    {
        get
        {
            if (_TranscriptionPoolURL == null)
            {
                _TranscriptionPoolURL = TrainingModelUriFactory.GetCompanyUserPoolId(Id!).ToLocationUri();
            }
            return _TranscriptionPoolURL;
        }
        set
        {
            _TranscriptionPoolURL = value!;
        }
    }

    public Uri? TranscriptionPoolCountsURL
    {
        get
        {
            if (_TranscriptionPoolCountsURL == null)
            {
                _TranscriptionPoolCountsURL = TrainingModelUriFactory.GetCompanyUserPoolCountsId(Id!).ToLocationUri();
            }
            return _TranscriptionPoolCountsURL;
        }
        set
        {
            _TranscriptionPoolCountsURL = value!;
        }
    }

    public Uri? WorkItemsURL
    {
        get
        {
            if (_WorkItemsURL == null)
            {
                _WorkItemsURL = TrainingModelUriFactory.GetCompanyUserWorkItemsId(Id!).ToLocationUri();
            }
            return _WorkItemsURL;
        }
        set
        {
            _WorkItemsURL = value!;
        }
    }

    public Uri? IncomingPackagesURL
    {
        get
        {
            if (_IncomingPackagesURL == null)
            {
                _IncomingPackagesURL = TrainingModelUriFactory.GetCompanyUserIncomingPackagesId(Id!).ToLocationUri();
            }
            return _IncomingPackagesURL;
        }
        set
        {
            _IncomingPackagesURL = value!;
        }
    }

    public Uri? CheckoutWorkItemsURL
    {
        get
        {
            if (_CheckoutWorkItemsURL == null)
            {
                _CheckoutWorkItemsURL = TrainingModelUriFactory.GetCompanyUserCheckoutWorkItemsId(Id!).ToLocationUri();
            }
            return _CheckoutWorkItemsURL;
        }
        set
        {
            _CheckoutWorkItemsURL = value!;
        }
    }

    public Uri? TranscriptionsSearchURL
    {
        get
        {
            if (_TranscriptionsSearchURL == null)
            {
                // The transcriptions search and the transcription log search come from two
                // different factory methods, so the two addresses stay separate even though both
                // take the same Id.
                _TranscriptionsSearchURL = TrainingModelUriFactory.GetCompanyUserTranscriptionsSearchId(Id!).ToLocationUri();
            }
            return _TranscriptionsSearchURL;
        }
        set
        {
            _TranscriptionsSearchURL = value!;
        }
    }

    public Uri? TranscriptionLogSearchURL
    {
        get
        {
            if (_TranscriptionLogSearchURL == null)
            {
                _TranscriptionLogSearchURL = TrainingModelUriFactory.GetCompanyUserTranscriptionLogSearchId(Id!).ToLocationUri();
            }
            return _TranscriptionLogSearchURL;
        }
        set
        {
            _TranscriptionLogSearchURL = value!;
        }
    }

    public Uri? TranscriptionPreviewsURL
    {
        get
        {
            if (_TranscriptionPreviewsURL == null)
            {
                _TranscriptionPreviewsURL = TrainingModelUriFactory.GetCompanyUserTranscriptionPreviewsId(Id!).ToLocationUri();
            }
            return _TranscriptionPreviewsURL;
        }
        set
        {
            _TranscriptionPreviewsURL = value!;
        }
    }

    public Uri? QAFeedbackCountsURL
    {
        get
        {
            if (_QAFeedbackCountsURL == null)
            {
                _QAFeedbackCountsURL = TrainingModelUriFactory.GetCompanyUserQAFeedbackCountsId(Id!).ToLocationUri();
            }
            return _QAFeedbackCountsURL;
        }
        set
        {
            _QAFeedbackCountsURL = value!;
        }
    }

    public Uri? TicketsURL
    {
        get
        {
            if (_TicketsURL == null)
            {
                _TicketsURL = TrainingModelUriFactory.GetCompanyUserTicketsId(Id!).ToLocationUri();
            }
            return _TicketsURL;
        }
        set
        {
            _TicketsURL = value!;
        }
    }

    public Uri? SettingsURL
    {
        get
        {
            if (_SettingsURL == null)
            {
                _SettingsURL = TrainingModelUriFactory.GetCompanyUserSettingsId(Id!).ToLocationUri();
            }
            return _SettingsURL;
        }
        set
        {
            _SettingsURL = value!;
        }
    }

    public Uri? PasswordURL
    {
        get
        {
            if (_PasswordURL == null)
            {
                // As with the other links, the factory is called again only while the backing
                // field is null, so repeated reads reuse the stored value.
                _PasswordURL = TrainingModelUriFactory.GetCompanyUserPasswordId(Id!).ToLocationUri();
            }
            return _PasswordURL;
        }
        set
        {
            _PasswordURL = value!;
        }
    }
}
