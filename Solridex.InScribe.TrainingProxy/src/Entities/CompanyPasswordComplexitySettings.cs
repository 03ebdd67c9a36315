/*
 * Holds the company's password rules as nullable values: minimum length, history count, pattern
 * lengths, case sensitivity and required character classes. The class only stores these rules and
 * checks no password against them. Its URL is converted from Id on first read and cached until set
 * to null.
 */
using Solridex.InScribe.TrainingProxy.Extensions;

namespace Solridex.InScribe.TrainingProxy.Entities;

public class CompanyPasswordComplexitySettings
{
    private Uri? _CompanyPasswordComplexitySettingsURL;

    public Uri? Id { get; set; }
    public int? MinimumLength { get; set; }
    public int? HistoryCount { get; set; }
    public int? PatternLength { get; set; }
    public bool? IsCaseSensitive { get; set; }
    public bool? RequireUpperCase { get; set; }
    public bool? RequireLowerCase { get; set; }
    public bool? RequireNumerical { get; set; }
    public bool? RequireSpecial { get; set; }
    public int? UsernamePatternLength { get; set; }

    public Uri? CompanyPasswordComplexitySettingsURL
    {
        get
        {
            if (_CompanyPasswordComplexitySettingsURL == null)
            {
                _CompanyPasswordComplexitySettingsURL = Id!.ToLocationUri();
            }

            return _CompanyPasswordComplexitySettingsURL;
        }
        set
        {
            _CompanyPasswordComplexitySettingsURL = value!;
        }
    }
}
