/*
 * Stores one action id string per function key, F1 through F12, each in its own field written
 * through Set. Every key starts null, and nothing here checks that an id is known or keeps two
 * keys from holding the same id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The action id assigned to each function key F1-F12.
/// </summary>
public class FunctionKeyAssignmentsViewModel : ObservableViewModel
{
  /// <summary>
  /// Keys are independent: setting F1 leaves F2 to F12 unchanged.
  /// </summary>
  private string _F1;
  public string F1 { get => _F1; set => Set(ref _F1, value); }
  private string _F2;
  public string F2 { get => _F2; set => Set(ref _F2, value); }
  private string _F3;
  public string F3 { get => _F3; set => Set(ref _F3, value); }
  private string _F4;
  public string F4 { get => _F4; set => Set(ref _F4, value); }
  private string _F5;
  public string F5 { get => _F5; set => Set(ref _F5, value); }
  private string _F6;
  public string F6 { get => _F6; set => Set(ref _F6, value); }
  private string _F7;
  public string F7 { get => _F7; set => Set(ref _F7, value); }
  private string _F8;
  public string F8 { get => _F8; set => Set(ref _F8, value); }
  private string _F9;
  public string F9 { get => _F9; set => Set(ref _F9, value); }
  private string _F10;
  public string F10 { get => _F10; set => Set(ref _F10, value); }
  private string _F11;
  public string F11 { get => _F11; set => Set(ref _F11, value); }
  private string _F12;
  /// <summary>
  /// F12 is the last key; a thirteenth would need its own field and property.
  /// </summary>
  public string F12 { get => _F12; set => Set(ref _F12, value); }
}
