/*
 * Stores one ActionViewModel per function key, F1 through F12, each in its own field written
 * through Set, and every key starts null. The properties hold references, so one ActionViewModel
 * object can sit behind several keys, and changes to that object's own properties do not pass
 * through these setters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The action assigned to each function key F1-F12.
/// </summary>
public class FunctionKeysViewModel : ObservableViewModel
{
  /// <summary>
  /// Assigning a different object here replaces the reference for F1 only; other keys that share
  /// the old object keep it.
  /// </summary>
  private ActionViewModel _F1;
  public ActionViewModel F1 { get => _F1; set => Set(ref _F1, value); }
  private ActionViewModel _F2;
  public ActionViewModel F2 { get => _F2; set => Set(ref _F2, value); }
  private ActionViewModel _F3;
  public ActionViewModel F3 { get => _F3; set => Set(ref _F3, value); }
  private ActionViewModel _F4;
  public ActionViewModel F4 { get => _F4; set => Set(ref _F4, value); }
  private ActionViewModel _F5;
  public ActionViewModel F5 { get => _F5; set => Set(ref _F5, value); }
  private ActionViewModel _F6;
  public ActionViewModel F6 { get => _F6; set => Set(ref _F6, value); }
  private ActionViewModel _F7;
  public ActionViewModel F7 { get => _F7; set => Set(ref _F7, value); }
  private ActionViewModel _F8;
  public ActionViewModel F8 { get => _F8; set => Set(ref _F8, value); }
  private ActionViewModel _F9;
  public ActionViewModel F9 { get => _F9; set => Set(ref _F9, value); }
  private ActionViewModel _F10;
  public ActionViewModel F10 { get => _F10; set => Set(ref _F10, value); }
  private ActionViewModel _F11;
  public ActionViewModel F11 { get => _F11; set => Set(ref _F11, value); }
  private ActionViewModel _F12;
  public ActionViewModel F12 { get => _F12; set => Set(ref _F12, value); }
}
