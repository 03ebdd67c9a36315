using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// An action the user can bind to a key, foot pedal or shortcut.
/// </summary>
public class ActionViewModel : ObservableViewModel
{
  private string _Id;
  public string Id { get => _Id; set => Set(ref _Id, value); }
  private string _Label;
  public string Label { get => _Label; set => Set(ref _Label, value); }
  private string _Group;
  public string Group { get => _Group; set => Set(ref _Group, value); }
  private System.Windows.Input.ICommand _Command;
  public System.Windows.Input.ICommand Command { get => _Command; set => Set(ref _Command, value); }
  private bool _IsValidHotKey;
  public bool IsValidHotKey { get => _IsValidHotKey; set => Set(ref _IsValidHotKey, value); }
  private bool _IsEditorCommand;
  public bool IsEditorCommand { get => _IsEditorCommand; set => Set(ref _IsEditorCommand, value); }

  // Set from an ActionReference; an action built by the ActionSubsystem has none, so its path
  // is made from the group and the label.
  private string _FullLabel;
  public string FullLabel { get => _FullLabel ?? (Group == null ? Label : Group + "/" + Label); set => Set(ref _FullLabel, value); }
}
