/*
 * Holds two associate options as nullable bools, so null stays distinct from false; giving
 * PunctuateGreeting to UpdateGreeting, which takes a plain bool, needs a null turned into true or
 * false first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The user's associate settings.
/// </summary>
public class AssociateSettingsViewModel : ObservableViewModel
{
  private bool? _AutoSearchOnNewCopy;
  public bool? AutoSearchOnNewCopy { get => _AutoSearchOnNewCopy; set => Set(ref _AutoSearchOnNewCopy, value); }
  private bool? _PunctuateGreeting;
  public bool? PunctuateGreeting { get => _PunctuateGreeting; set => Set(ref _PunctuateGreeting, value); }
}
