/*
 * Holds the user's playback settings, all nullable so that an unset value stays distinct from
 * false or 0, and each setter raises PropertyChanged only when the value changes. The main window
 * keeps non-nullable counterparts (DictationVolume, DictationSpeed and the rewind and fast-forward
 * intervals), so code copying these across must supply a value for null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The user's playback settings.
/// </summary>
public class PlaybackSettingsViewModel : ObservableViewModel
{
  private bool? _AttachVoiceCursorOnJumpToIndex;
  public bool? AttachVoiceCursorOnJumpToIndex { get => _AttachVoiceCursorOnJumpToIndex; set => Set(ref _AttachVoiceCursorOnJumpToIndex, value); }
  private bool? _AttachVoiceCursorOnPlay;
  public bool? AttachVoiceCursorOnPlay { get => _AttachVoiceCursorOnPlay; set => Set(ref _AttachVoiceCursorOnPlay, value); }
  private bool? _AttachVoiceCursorOnRewindAndFastForward;
  public bool? AttachVoiceCursorOnRewindAndFastForward { get => _AttachVoiceCursorOnRewindAndFastForward; set => Set(ref _AttachVoiceCursorOnRewindAndFastForward, value); }
  /// <summary>
  /// Nullable enums, so null differs from every member, including the default zero value, and
  /// stands for no player type being stored.
  /// </summary>
  private AudioPlayerTypes? _AudioPlayerType;
  public AudioPlayerTypes? AudioPlayerType { get => _AudioPlayerType; set => Set(ref _AudioPlayerType, value); }
  private bool? _ContinuePlaybackAfterRewindOrForward;
  public bool? ContinuePlaybackAfterRewindOrForward { get => _ContinuePlaybackAfterRewindOrForward; set => Set(ref _ContinuePlaybackAfterRewindOrForward, value); }
  private int? _FastForwardIntervalInSeconds;
  public int? FastForwardIntervalInSeconds { get => _FastForwardIntervalInSeconds; set => Set(ref _FastForwardIntervalInSeconds, value); }
  private int? _PauseIntervalInSeconds;
  public int? PauseIntervalInSeconds { get => _PauseIntervalInSeconds; set => Set(ref _PauseIntervalInSeconds, value); }
  private decimal? _Rate;
  public decimal? Rate { get => _Rate; set => Set(ref _Rate, value); }
  private bool? _RememberVolumeAndRateByAuthor;
  public bool? RememberVolumeAndRateByAuthor { get => _RememberVolumeAndRateByAuthor; set => Set(ref _RememberVolumeAndRateByAuthor, value); }
  private int? _RewindIntervalInSeconds;
  public int? RewindIntervalInSeconds { get => _RewindIntervalInSeconds; set => Set(ref _RewindIntervalInSeconds, value); }
  private bool? _SeparatePlayAndPause;
  public bool? SeparatePlayAndPause { get => _SeparatePlayAndPause; set => Set(ref _SeparatePlayAndPause, value); }
  /// <summary>
  /// A nullable Color struct, so null stays distinct from every colour, even transparent black,
  /// which is what default(Color) gives.
  /// </summary>
  private System.Windows.Media.Color? _VoiceCursorColor;
  public System.Windows.Media.Color? VoiceCursorColor { get => _VoiceCursorColor; set => Set(ref _VoiceCursorColor, value); }
  private decimal? _Volume;
  public decimal? Volume { get => _Volume; set => Set(ref _Volume, value); }
  private WavePlayerTypes? _WavePlayerType;
  public WavePlayerTypes? WavePlayerType { get => _WavePlayerType; set => Set(ref _WavePlayerType, value); }
}
