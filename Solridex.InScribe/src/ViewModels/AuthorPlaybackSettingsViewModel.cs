/*
 * Holds the playback rate and volume kept for one author, keyed by the author's Uri; both decimals
 * start at 0 in a new instance and nothing here limits their range.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The rate and volume remembered for an author.
/// </summary>
public class AuthorPlaybackSettingsViewModel : ObservableViewModel
{
  private Uri _Author;
  public Uri Author { get => _Author; set => Set(ref _Author, value); }
  private decimal _Rate;
  public decimal Rate { get => _Rate; set => Set(ref _Rate, value); }
  private decimal _Volume;
  public decimal Volume { get => _Volume; set => Set(ref _Volume, value); }
}
