/*
 * Holds one AutoText field as three bindable strings: a name, a description and the value the
 * field stands for.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// An AutoText field.
/// </summary>
public class AutoTextFieldViewModel : ObservableViewModel
{
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
  private string _Description;
  public string Description { get => _Description; set => Set(ref _Description, value); }
  private string _Value;
  public string Value { get => _Value; set => Set(ref _Value, value); }
}
