using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A named double value for a choice list (e.g. zoom levels).
/// </summary>
public class NameDoubleValueViewModel : ObservableViewModel
{
  private double _Value;
  public double Value { get => _Value; set => Set(ref _Value, value); }
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
}
