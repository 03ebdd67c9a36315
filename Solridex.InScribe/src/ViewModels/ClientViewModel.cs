/*
 * Holds one client as bindable properties: a Uri id, a code and its street address. ToString
 * returns the code, so a list or combo box showing the client with no template displays that code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A client (facility) with its code and address.
/// </summary>
public class ClientViewModel : ObservableViewModel
{
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  private string _Code;
  public string Code { get => _Code; set => Set(ref _Code, value); }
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
  /// <summary>
  /// When Code is null, ToString returns null.
  /// </summary>
  public override string ToString() => Code;
}
