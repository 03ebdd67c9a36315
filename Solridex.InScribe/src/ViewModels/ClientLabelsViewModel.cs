/*
 * Holds, as 29 bindable strings, the caption text a client gives its demographic and encounter
 * fields, so a view can bind each caption to that client's own wording. The captions cover patient
 * identity and class, dates, the dictator, five user fields, orders, appointments, account number,
 * bed and floor. Every member is a free string with no check, so any caption may be null or empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The captions a client gives its demographic fields.
/// </summary>
public class ClientLabelsViewModel : ObservableViewModel
{
  /// <summary>
  /// AppointmentDate and Appointment are distinct captions, one for the date and one for the
  /// appointment itself. Likewise OrderNumber, Order, OrderDescription and OrdersOrderNumber each
  /// hold their own text and need not agree.
  /// </summary>
  private string _AppointmentDate;
  public string AppointmentDate { get => _AppointmentDate; set => Set(ref _AppointmentDate, value); }
  private string _BirthDate;
  public string BirthDate { get => _BirthDate; set => Set(ref _BirthDate, value); }
  private string _Dictator;
  public string Dictator { get => _Dictator; set => Set(ref _Dictator, value); }
  private string _Encounter;
  public string Encounter { get => _Encounter; set => Set(ref _Encounter, value); }
  private string _Gender;
  public string Gender { get => _Gender; set => Set(ref _Gender, value); }
  private string _OrderNumber;
  public string OrderNumber { get => _OrderNumber; set => Set(ref _OrderNumber, value); }
  private string _PatientId;
  public string PatientId { get => _PatientId; set => Set(ref _PatientId, value); }
  private string _PatientName;
  public string PatientName { get => _PatientName; set => Set(ref _PatientName, value); }
  /// <summary>
  /// UserField1 to UserField5 carry captions only; nothing in this type ties them to particular
  /// data.
  /// </summary>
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
  private string _PatientLetter;
  public string PatientLetter { get => _PatientLetter; set => Set(ref _PatientLetter, value); }
  /// <summary>
  /// Singular and plural captions are stored as separate strings, not derived from one another:
  /// Patient and Patients, and likewise Appointment/Appointments and Order/Orders. A client can
  /// word each form on its own.
  /// </summary>
  private string _Patient;
  public string Patient { get => _Patient; set => Set(ref _Patient, value); }
  private string _Patients;
  public string Patients { get => _Patients; set => Set(ref _Patients, value); }
  private string _PatientClass;
  public string PatientClass { get => _PatientClass; set => Set(ref _PatientClass, value); }
  private string _PatientType;
  public string PatientType { get => _PatientType; set => Set(ref _PatientType, value); }
  private string _AccountNumber;
  public string AccountNumber { get => _AccountNumber; set => Set(ref _AccountNumber, value); }
  private string _AdmitDate;
  public string AdmitDate { get => _AdmitDate; set => Set(ref _AdmitDate, value); }
  private string _Appointment;
  public string Appointment { get => _Appointment; set => Set(ref _Appointment, value); }
  private string _Appointments;
  public string Appointments { get => _Appointments; set => Set(ref _Appointments, value); }
  private string _Bed;
  public string Bed { get => _Bed; set => Set(ref _Bed, value); }
  private string _DischargeDate;
  public string DischargeDate { get => _DischargeDate; set => Set(ref _DischargeDate, value); }
  private string _Floor;
  public string Floor { get => _Floor; set => Set(ref _Floor, value); }
  private string _Order;
  public string Order { get => _Order; set => Set(ref _Order, value); }
  private string _OrderDescription;
  public string OrderDescription { get => _OrderDescription; set => Set(ref _OrderDescription, value); }
  private string _Orders;
  public string Orders { get => _Orders; set => Set(ref _Orders, value); }
  private string _OrdersOrderNumber;
  public string OrdersOrderNumber { get => _OrdersOrderNumber; set => Set(ref _OrdersOrderNumber, value); }
}
