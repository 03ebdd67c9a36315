/*
 * Represents the company with its Id, code and name, and exposes five addresses derived from Id:
 * the company itself, its password complexity settings, its QA programs, its clients and its
 * support information. Each getter builds its value only once. It either converts Id directly or
 * passes Id to a TrainingModelUriFactory method and converts the result with ToLocationUri, then
 * stores it in the matching backing field.
 */
using Solridex.InScribe.TrainingProxy.Extensions;

namespace Solridex.InScribe.TrainingProxy.Entities;

public class Company
{
    private Uri? _CompanyURL;
    private Uri? _PasswordComplexitySettingsURL;
    private Uri? _QAProgramsURL;
    private Uri? _ClientsURL;
    private Uri? _SupportInformationURL;

    public Uri? Id { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }

    public Uri? CompanyURL
    {
        get
        {
            // Because the value is cached, a later change to Id leaves it stale. Setting the
            // property to null clears it, so the next read rebuilds it from the current Id.
            if (_CompanyURL == null)
            {
                _CompanyURL = Id!.ToLocationUri();
            }
            return _CompanyURL;
        }
        // Stores the given value as is, null included. The null-forgiving operator only silences
        // the compiler.
        set
        {
            _CompanyURL = value!;
        }
    }

    public Uri? PasswordComplexitySettingsURL
    {
        get
        {
            if (_PasswordComplexitySettingsURL == null)
            {
                _PasswordComplexitySettingsURL = TrainingModelUriFactory.GetCompanyPasswordComplexitySettingsId(Id!).ToLocationUri();
            }
            return _PasswordComplexitySettingsURL;
        }
        set
        {
            _PasswordComplexitySettingsURL = value!;
        }
    }

    public Uri? QAProgramsURL
    {
        get
        {
            if (_QAProgramsURL == null)
            {
                _QAProgramsURL = TrainingModelUriFactory.GetCompanyQAProgramsId(Id!).ToLocationUri();
            }
            return _QAProgramsURL;
        }
        set
        {
            _QAProgramsURL = value!;
        }
    }

    public Uri? ClientsURL
    {
        get
        {
            if (_ClientsURL == null)
            {
                _ClientsURL = TrainingModelUriFactory.GetCompanyClientsId(Id!).ToLocationUri();
            }
            return _ClientsURL;
        }
        set
        {
            _ClientsURL = value!;
        }
    }

    public Uri? SupportInformationURL
    {
        get
        {
            if (_SupportInformationURL == null)
            {
                _SupportInformationURL = TrainingModelUriFactory.GetCompanySupportInformationId(Id!).ToLocationUri();
            }
            return _SupportInformationURL;
        }
        set
        {
            _SupportInformationURL = value!;
        }
    }

}
