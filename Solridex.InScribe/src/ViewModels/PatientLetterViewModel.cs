using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A patient letter of a client; an entry without Id clears the letter.
/// </summary>
public class PatientLetterViewModel : ObservableViewModel
{
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
}
