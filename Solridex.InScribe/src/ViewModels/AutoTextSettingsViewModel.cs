/*
 * Holds the user's AutoText options as six bindable nullable booleans. They cover automatic
 * expansion, jumping to the next bracket, cursor placement, showing AutoText in comments, using
 * all AutoText as canned comments, and double spacing after sentences.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The user's AutoText settings.
/// </summary>
public class AutoTextSettingsViewModel : ObservableViewModel
{
  /// <summary>
  /// Each option is bool? rather than bool, so null is a third state apart from true and false. No
  /// default is set here, so any code reading these values must decide what null means.
  /// </summary>
  private bool? _AutomaticallyExpand;
  public bool? AutomaticallyExpand { get => _AutomaticallyExpand; set => Set(ref _AutomaticallyExpand, value); }
  private bool? _JumpToNextBracket;
  public bool? JumpToNextBracket { get => _JumpToNextBracket; set => Set(ref _JumpToNextBracket, value); }
  private bool? _SetCursorToStart;
  public bool? SetCursorToStart { get => _SetCursorToStart; set => Set(ref _SetCursorToStart, value); }
  private bool? _ShowAutoTextInComments;
  public bool? ShowAutoTextInComments { get => _ShowAutoTextInComments; set => Set(ref _ShowAutoTextInComments, value); }
  private bool? _UseAllAutoTextAsCannedComments;
  public bool? UseAllAutoTextAsCannedComments { get => _UseAllAutoTextAsCannedComments; set => Set(ref _UseAllAutoTextAsCannedComments, value); }
  private bool? _UseDoubleSpaceAfterSentence;
  public bool? UseDoubleSpaceAfterSentence { get => _UseDoubleSpaceAfterSentence; set => Set(ref _UseDoubleSpaceAfterSentence, value); }
}
