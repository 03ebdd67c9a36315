using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// Copying an associate and the texts built from its name and address (greeting and the insert
/// formats offered when an associate is put into the transcription).
/// </summary>
public partial class AssociateViewModel
{
  /// <summary>
  /// The address lines, then "City, State ZipCode"; blank parts are left out, so an associate
  /// with no address gives an empty string.
  /// </summary>
  public string FullAddress
  {
    get
    {
      string cityLine = JoinAssociateIdentityInfo(" ", JoinAssociateIdentityInfo(", ", City, State), ZipCode);
      return JoinAssociateIdentityInfo(Environment.NewLine, Address1, Address2, Address3, cityLine);
    }
  }

  /// <summary>The non-blank parts, trimmed, joined with the separator.</summary>
  public string JoinAssociateIdentityInfo(string separator, params string[] parts) =>
    string.Join(separator, parts.Where(i => !string.IsNullOrWhiteSpace(i)).Select(i => i.Trim()));

  /// <summary>
  /// The letter block: the full name (or the business name when there is no name), the company,
  /// then the address, one per line.
  /// </summary>
  public string GetAssociateFullAddressFormatText() =>
    JoinAssociateIdentityInfo(Environment.NewLine, NameOrBusiness(JoinAssociateIdentityInfo(" ", Prefix, FirstName, MiddleName, LastName, Suffix)), Company, FullAddress);

  /// <summary>The prefix and last name (or the business name), then the address, one per line.</summary>
  public string GetAssociatePrefixAddressFormatText() =>
    JoinAssociateIdentityInfo(Environment.NewLine, NameOrBusiness(JoinAssociateIdentityInfo(" ", Prefix, LastName)), FullAddress);

  private string NameOrBusiness(string name) =>
    string.IsNullOrWhiteSpace(JoinAssociateIdentityInfo(" ", FirstName, LastName)) ? BusinessName : name;

  /// <summary>
  /// The greeting becomes the prefix and last name (first and last name without a prefix, the
  /// business name without a name); when punctuated it ends with a colon. Nothing to build from
  /// keeps the current greeting.
  /// </summary>
  public void UpdateGreeting(bool punctuateGreeting)
  {
    string greeting = string.IsNullOrWhiteSpace(Prefix)
      ? JoinAssociateIdentityInfo(" ", FirstName, LastName)
      : JoinAssociateIdentityInfo(" ", Prefix, LastName);
    if (string.IsNullOrWhiteSpace(greeting))
    {
      greeting = BusinessName?.Trim();
    }
    if (!string.IsNullOrWhiteSpace(greeting))
    {
      Greeting = punctuateGreeting ? greeting + ":" : greeting;
    }
  }

  /// <summary>
  /// Takes the job-side flags of the associate this one replaces (primary recipient, the
  /// patient's PCP), so swapping the record keeps its role on the job.
  /// </summary>
  public void UpdateAssociateFlags(AssociateViewModel replaced)
  {
    IsPrimary = replaced.IsPrimary;
    IsPCPForPatient = replaced.IsPCPForPatient;
  }

  /// <summary>A separate copy; the type list is a new collection of the same types.</summary>
  public AssociateViewModel Clone()
  {
    var clone = new AssociateViewModel();
    clone.Update(this);
    return clone;
  }

  /// <summary>Every property is set from <paramref name="source"/>; the type list is copied.</summary>
  public void Update(AssociateViewModel source)
  {
    Id = source.Id;
    Code = source.Code;
    BusinessName = source.BusinessName;
    DeliveryType = source.DeliveryType;
    AutoFax = source.AutoFax;
    Email = source.Email;
    Fax = source.Fax;
    Greeting = source.Greeting;
    Phone = source.Phone;
    Specialty = source.Specialty;
    AddAssociate = source.AddAssociate;
    IsPCPForPatient = source.IsPCPForPatient;
    IsInformal = source.IsInformal;
    AssociateCreationType = source.AssociateCreationType;
    IsPrimary = source.IsPrimary;
    FullName = source.FullName;
    FirstName = source.FirstName;
    LastName = source.LastName;
    MiddleName = source.MiddleName;
    Prefix = source.Prefix;
    Suffix = source.Suffix;
    Company = source.Company;
    Address1 = source.Address1;
    Address2 = source.Address2;
    Address3 = source.Address3;
    City = source.City;
    State = source.State;
    ZipCode = source.ZipCode;
    ReferralLocation = source.ReferralLocation;
    ReferralUser = source.ReferralUser;
    AssociateTypes = source.AssociateTypes == null ? null : new ObservableCollection<AssociateTypeViewModel>(source.AssociateTypes);
  }
}
