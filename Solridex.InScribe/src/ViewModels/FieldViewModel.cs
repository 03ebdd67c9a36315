using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A name/value field of a job.
/// </summary>
public class FieldViewModel : ObservableViewModel
{
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
  private string _Value;
  public string Value { get => _Value; set => Set(ref _Value, value); }
}
