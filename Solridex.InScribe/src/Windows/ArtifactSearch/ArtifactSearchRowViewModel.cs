using System;
using System.Collections.Generic;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.ArtifactSearch;

/// <summary>
/// One search result row: its artifact id and links, whether it is checked, and its raw column
/// values keyed by field tag (the grid binds "FieldValues[tag]").
/// </summary>
public class ArtifactSearchRowViewModel : ObservableViewModel
{
  public Uri Id { get; set; }
  public Uri PatientLink { get; set; }
  public Uri PatientVisitLink { get; set; }
  public Uri PatientOrderLink { get; set; }

  public Dictionary<string, object> FieldValues { get; } = new Dictionary<string, object>();

  private bool _IsChecked;
  public bool IsChecked { get => _IsChecked; set => Set(ref _IsChecked, value); }
}
