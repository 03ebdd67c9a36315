using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A problem-list category of a patient.
/// </summary>
public class PatientProblemViewModel : ObservableViewModel
{
  private Uri _CategoryId;
  public Uri CategoryId { get => _CategoryId; set => Set(ref _CategoryId, value); }
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
  private int? _SortOrder;
  public int? SortOrder { get => _SortOrder; set => Set(ref _SortOrder, value); }
}
