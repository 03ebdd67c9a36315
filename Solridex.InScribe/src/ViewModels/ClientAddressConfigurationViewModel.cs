/*
 * Holds the caption text a client uses for each address field as bindable strings. The fields are
 * three address lines, city, state, zip, company and country.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The captions a client gives the address fields.
/// </summary>
public class ClientAddressConfigurationViewModel : ObservableViewModel
{
  /// <summary>
  /// These are captions only. The address values sit on ClientViewModel, which has matching
  /// Address1–3, City, State and ZipCode but no company or country property.
  /// </summary>
  private string _Address1Label;
  public string Address1Label { get => _Address1Label; set => Set(ref _Address1Label, value); }
  private string _Address2Label;
  public string Address2Label { get => _Address2Label; set => Set(ref _Address2Label, value); }
  private string _Address3Label;
  public string Address3Label { get => _Address3Label; set => Set(ref _Address3Label, value); }
  private string _CityLabel;
  public string CityLabel { get => _CityLabel; set => Set(ref _CityLabel, value); }
  private string _StateLabel;
  public string StateLabel { get => _StateLabel; set => Set(ref _StateLabel, value); }
  private string _ZipLabel;
  public string ZipLabel { get => _ZipLabel; set => Set(ref _ZipLabel, value); }
  private string _CompanyLabel;
  public string CompanyLabel { get => _CompanyLabel; set => Set(ref _CompanyLabel, value); }
  private string _CountryLabel;
  public string CountryLabel { get => _CountryLabel; set => Set(ref _CountryLabel, value); }
}
