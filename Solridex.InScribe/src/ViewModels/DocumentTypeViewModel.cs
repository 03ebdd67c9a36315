using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A document type; Title is its code or its name, by the user's setting.
/// </summary>
public class DocumentTypeViewModel : ObservableViewModel
{
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  private string _Title;
  public string Title { get => _Title; set => Set(ref _Title, value); }
  public override string ToString() => Title;
}
