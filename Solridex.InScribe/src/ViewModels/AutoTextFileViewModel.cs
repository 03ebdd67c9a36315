/*
 * Holds one AutoText file entry as bindable properties: its name, a flag marking it as a canned
 * comment, and two separate paths, one to the AutoText file and one to its canned-comment file.
 * Both paths are stored side by side.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// An AutoText file and its canned-comment counterpart.
/// </summary>
public class AutoTextFileViewModel : ObservableViewModel
{
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
  private bool _IsCannedComment;
  public bool IsCannedComment { get => _IsCannedComment; set => Set(ref _IsCannedComment, value); }
  private string _AutoTextFilePath;
  public string AutoTextFilePath { get => _AutoTextFilePath; set => Set(ref _AutoTextFilePath, value); }
  private string _CannedCommentFilePath;
  public string CannedCommentFilePath { get => _CannedCommentFilePath; set => Set(ref _CannedCommentFilePath, value); }
}
