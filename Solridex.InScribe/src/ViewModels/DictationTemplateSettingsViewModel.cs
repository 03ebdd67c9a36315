/*
 * Stores the dictation template window's placement as nullable bindable values: left, top, width
 * and height as doubles, plus a maximized flag. Null means no value is held for that setting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The dictation template window's position and size.
/// </summary>
public class DictationTemplateSettingsViewModel : ObservableViewModel
{
  private double? _Height;
  public double? Height { get => _Height; set => Set(ref _Height, value); }
  private bool? _IsMaximized;
  public bool? IsMaximized { get => _IsMaximized; set => Set(ref _IsMaximized, value); }
  private double? _Left;
  public double? Left { get => _Left; set => Set(ref _Left, value); }
  private double? _Top;
  public double? Top { get => _Top; set => Set(ref _Top, value); }
  private double? _Width;
  public double? Width { get => _Width; set => Set(ref _Width, value); }
}
