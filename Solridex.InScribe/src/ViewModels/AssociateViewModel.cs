/*
 * Holds the fields of one associate, each stored through the base class's Set, while the formats
 * part of this partial class builds texts from them. Update assigns every property one by one, so
 * a property added here must also be added there or Clone and Update leave it at its default or
 * old value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// An associate (copy recipient) of a transcription: name, address, delivery and its associate types.
/// </summary>
public partial class AssociateViewModel : ObservableViewModel
{
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  private string _Code;
  public string Code { get => _Code; set => Set(ref _Code, value); }
  /// <summary>
  /// Stands in for the name when FirstName and LastName are both blank, in the letter block, the
  /// prefix format and the greeting, where it is trimmed.
  /// </summary>
  private string _BusinessName;
  public string BusinessName { get => _BusinessName; set => Set(ref _BusinessName, value); }
  private Uri _DeliveryType;
  public Uri DeliveryType { get => _DeliveryType; set => Set(ref _DeliveryType, value); }
  private bool _AutoFax;
  public bool AutoFax { get => _AutoFax; set => Set(ref _AutoFax, value); }
  private string _Email;
  public string Email { get => _Email; set => Set(ref _Email, value); }
  private string _Fax;
  public string Fax { get => _Fax; set => Set(ref _Fax, value); }
  /// <summary>
  /// Written by UpdateGreeting; with Prefix "Dr.", LastName "Gray" and punctuation on it becomes
  /// "Dr. Gray:", and with no name or business name it keeps its old value.
  /// </summary>
  private string _Greeting;
  public string Greeting { get => _Greeting; set => Set(ref _Greeting, value); }
  private string _Phone;
  public string Phone { get => _Phone; set => Set(ref _Phone, value); }
  private string _Specialty;
  public string Specialty { get => _Specialty; set => Set(ref _Specialty, value); }
  private bool _AddAssociate;
  public bool AddAssociate { get => _AddAssociate; set => Set(ref _AddAssociate, value); }
  /// <summary>
  /// This flag and IsPrimary are the ones UpdateAssociateFlags carries over from the associate
  /// being replaced.
  /// </summary>
  private bool _IsPCPForPatient;
  public bool IsPCPForPatient { get => _IsPCPForPatient; set => Set(ref _IsPCPForPatient, value); }
  private bool _IsInformal;
  public bool IsInformal { get => _IsInformal; set => Set(ref _IsInformal, value); }
  private AssociateCreationType? _AssociateCreationType;
  public AssociateCreationType? AssociateCreationType { get => _AssociateCreationType; set => Set(ref _AssociateCreationType, value); }
  private bool _IsPrimary;
  public bool IsPrimary { get => _IsPrimary; set => Set(ref _IsPrimary, value); }
  /// <summary>
  /// Stored apart from the name parts: the insert formats and greeting are built from Prefix
  /// through Suffix, not from FullName, and nothing here keeps the two in step.
  /// </summary>
  private string _FullName;
  public string FullName { get => _FullName; set => Set(ref _FullName, value); }
  private string _FirstName;
  public string FirstName { get => _FirstName; set => Set(ref _FirstName, value); }
  private string _LastName;
  public string LastName { get => _LastName; set => Set(ref _LastName, value); }
  private string _MiddleName;
  public string MiddleName { get => _MiddleName; set => Set(ref _MiddleName, value); }
  private string _Prefix;
  public string Prefix { get => _Prefix; set => Set(ref _Prefix, value); }
  private string _Suffix;
  public string Suffix { get => _Suffix; set => Set(ref _Suffix, value); }
  private string _Company;
  public string Company { get => _Company; set => Set(ref _Company, value); }
  private string _Address1;
  public string Address1 { get => _Address1; set => Set(ref _Address1, value); }
  private string _Address2;
  public string Address2 { get => _Address2; set => Set(ref _Address2, value); }
  private string _Address3;
  public string Address3 { get => _Address3; set => Set(ref _Address3, value); }
  /// <summary>
  /// City, State and ZipCode become FullAddress's last line; with City blank, State "IL" and
  /// ZipCode "62701" it is "IL 62701", as the empty city drops out with its comma.
  /// </summary>
  private string _City;
  public string City { get => _City; set => Set(ref _City, value); }
  private string _State;
  public string State { get => _State; set => Set(ref _State, value); }
  private string _ZipCode;
  public string ZipCode { get => _ZipCode; set => Set(ref _ZipCode, value); }
  private Uri _ReferralLocation;
  public Uri ReferralLocation { get => _ReferralLocation; set => Set(ref _ReferralLocation, value); }
  private Uri _ReferralUser;
  public Uri ReferralUser { get => _ReferralUser; set => Set(ref _ReferralUser, value); }
  /// <summary>
  /// May be null; Update then keeps null, and otherwise gives the copy its own collection of the
  /// same type objects.
  /// </summary>
  private ObservableCollection<AssociateTypeViewModel> _AssociateTypes;
  public ObservableCollection<AssociateTypeViewModel> AssociateTypes { get => _AssociateTypes; set => Set(ref _AssociateTypes, value); }
}
