/*
 * Carries a company user's Id with an email address and two phone numbers.
 */
namespace Solridex.InScribe.TrainingProxy.Entities;

public class CompanyUserContactInfo
{
    public Uri? Id { get; set; }
    public string? Email { get; set; }
    public string? Phone1 { get; set; }
    public string? Phone2 { get; set; }
}
