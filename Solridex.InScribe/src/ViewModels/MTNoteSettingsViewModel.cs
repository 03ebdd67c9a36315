using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// Whether an MT note is hidden, and when it last changed.
/// </summary>
public class MTNoteSettingsViewModel : ObservableViewModel
{
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  private bool? _IsHidden;
  public bool? IsHidden { get => _IsHidden; set => Set(ref _IsHidden, value); }
  private DateTimeOffset? _LastUpdate;
  public DateTimeOffset? LastUpdate { get => _LastUpdate; set => Set(ref _LastUpdate, value); }
}
