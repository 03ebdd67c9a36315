using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A comment tag that can be attached to a transcription.
/// </summary>
public class CommentTagViewModel : ObservableViewModel
{
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
  private string _Color;
  public string Color { get => _Color; set => Set(ref _Color, value); }
}
