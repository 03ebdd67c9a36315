/*
 * Holds a location's Uri id, name, code and optional numeric id, each written through Set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A client location.
/// </summary>
public class LocationViewModel : ObservableViewModel
{
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
  private string _Code;
  public string Code { get => _Code; set => Set(ref _Code, value); }
  private int? _LocationId;
  public int? LocationId { get => _LocationId; set => Set(ref _LocationId, value); }
  /// <summary>
  /// Returns Name, so a control that shows the object as text shows its name; a null Name gives
  /// null.
  /// </summary>
  public override string ToString() => Name;
}
