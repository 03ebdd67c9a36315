/*
 * Holds one backup set as two bindable strings: a display name and the path of its file on disk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A backup set on disk.
/// </summary>
public class BackupSetViewModel : ObservableViewModel
{
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
  private string _FilePath;
  public string FilePath { get => _FilePath; set => Set(ref _FilePath, value); }
}
