/*
 * Holds the company's password rules as nullable values, each set through ObservableViewModel.Set,
 * which raises PropertyChanged only when the new value differs from the stored one. Nothing here
 * checks a password against the rules.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The password rules of the company.
/// </summary>
public class PasswordComplexitySettingsViewModel : ObservableViewModel
{
  private int? _HistoryCount;
  public int? HistoryCount { get => _HistoryCount; set => Set(ref _HistoryCount, value); }
  private bool? _IsCaseSensitive;
  public bool? IsCaseSensitive { get => _IsCaseSensitive; set => Set(ref _IsCaseSensitive, value); }
  /// <summary>
  /// Nullable, so null stays distinct from a minimum of 0, and nothing here rejects a negative
  /// value.
  /// </summary>
  private int? _MinimumLength;
  public int? MinimumLength { get => _MinimumLength; set => Set(ref _MinimumLength, value); }
  private int? _PatternLength;
  public int? PatternLength { get => _PatternLength; set => Set(ref _PatternLength, value); }
  /// <summary>
  /// The Require… flags are tri-state; code treating null as false should test == true.
  /// </summary>
  private bool? _RequireLowerCase;
  public bool? RequireLowerCase { get => _RequireLowerCase; set => Set(ref _RequireLowerCase, value); }
  private bool? _RequireNumerical;
  public bool? RequireNumerical { get => _RequireNumerical; set => Set(ref _RequireNumerical, value); }
  private bool? _RequireUpperCase;
  public bool? RequireUpperCase { get => _RequireUpperCase; set => Set(ref _RequireUpperCase, value); }
  private int? _UsernamePatternLength;
  public int? UsernamePatternLength { get => _UsernamePatternLength; set => Set(ref _UsernamePatternLength, value); }
  private bool? _RequireSpecial;
  public bool? RequireSpecial { get => _RequireSpecial; set => Set(ref _RequireSpecial, value); }
}
