/*
 * Holds one patient's identity, contact, address, order and user-field values. Every setter goes
 * through ObservableViewModel.Set, which compares with EqualityComparer<T>.Default and raises
 * PropertyChanged only on a real change, so setting the same text twice raises one notification.
 * FullName is stored beside FirstName, MiddleName and LastName and is not built from them here.
 * The NameExtensions.GetNameParts split works on Subsystems.Job.Patient, not on this view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A patient of a transcription: name, company, address, phones and user fields.
/// </summary>
public class PatientViewModel : ObservableViewModel
{
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  private string _Code;
  public string Code { get => _Code; set => Set(ref _Code, value); }
  /// <summary>
  /// DateTime equality compares ticks and ignores Kind, so replacing a value with the same moment
  /// of a different Kind raises no change; null and a date always differ.
  /// </summary>
  private DateTime? _Birthdate;
  public DateTime? Birthdate { get => _Birthdate; set => Set(ref _Birthdate, value); }
  private string _Gender;
  public string Gender { get => _Gender; set => Set(ref _Gender, value); }
  private DateTime? _AppointmentDate;
  public DateTime? AppointmentDate { get => _AppointmentDate; set => Set(ref _AppointmentDate, value); }
  private string _HomePhone;
  public string HomePhone { get => _HomePhone; set => Set(ref _HomePhone, value); }
  private string _WorkPhone;
  public string WorkPhone { get => _WorkPhone; set => Set(ref _WorkPhone, value); }
  private bool _AddToDB;
  public bool AddToDB { get => _AddToDB; set => Set(ref _AddToDB, value); }
  private string _FirstName;
  public string FirstName { get => _FirstName; set => Set(ref _FirstName, value); }
  private string _LastName;
  public string LastName { get => _LastName; set => Set(ref _LastName, value); }
  private string _MiddleName;
  public string MiddleName { get => _MiddleName; set => Set(ref _MiddleName, value); }
  private string _FullName;
  public string FullName { get => _FullName; set => Set(ref _FullName, value); }
  private string _Company;
  public string Company { get => _Company; set => Set(ref _Company, value); }
  private string _Address1;
  public string Address1 { get => _Address1; set => Set(ref _Address1, value); }
  private string _Address2;
  public string Address2 { get => _Address2; set => Set(ref _Address2, value); }
  private string _Address3;
  public string Address3 { get => _Address3; set => Set(ref _Address3, value); }
  private string _City;
  public string City { get => _City; set => Set(ref _City, value); }
  private string _State;
  public string State { get => _State; set => Set(ref _State, value); }
  private string _ZipCode;
  public string ZipCode { get => _ZipCode; set => Set(ref _ZipCode, value); }
  private string _OrderNumber;
  public string OrderNumber { get => _OrderNumber; set => Set(ref _OrderNumber, value); }
  private string _UserField1;
  public string UserField1 { get => _UserField1; set => Set(ref _UserField1, value); }
  private string _UserField2;
  public string UserField2 { get => _UserField2; set => Set(ref _UserField2, value); }
  private string _UserField3;
  public string UserField3 { get => _UserField3; set => Set(ref _UserField3, value); }
  private string _UserField4;
  public string UserField4 { get => _UserField4; set => Set(ref _UserField4, value); }
  private string _UserField5;
  public string UserField5 { get => _UserField5; set => Set(ref _UserField5, value); }
  private LocationViewModel _Location;
  /// <summary>
  /// Compared by EqualityComparer&lt;LocationViewModel&gt;.Default, so assigning the same instance
  /// again raises nothing, and changes made inside the location do not raise PropertyChanged for
  /// Location.
  /// </summary>
  public LocationViewModel Location { get => _Location; set => Set(ref _Location, value); }
}
