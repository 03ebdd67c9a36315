using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A named int value for a choice list (e.g. priorities).
/// </summary>
public class NameIntValueViewModel : ObservableViewModel
{
  private int _Value;
  public int Value { get => _Value; set => Set(ref _Value, value); }
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
}
