/*
 * Holds one associate type as an id, a client code and a name; AssociateViewModel.Update copies a
 * list of these into a new collection that shares the same instances.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// An associate type of a client.
/// </summary>
public class AssociateTypeViewModel : ObservableViewModel
{
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  private string _ClientCode;
  public string ClientCode { get => _ClientCode; set => Set(ref _ClientCode, value); }
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
}
