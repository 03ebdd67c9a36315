/*
 * Records the main window's placement and the sizes of its panels and list columns as nullable
 * doubles. A size that was never saved is null and can be told apart from zero. IsMaximized is the
 * one plain bool and defaults to false. No property limits its value: negative, zero, NaN or
 * off-screen numbers are stored as given, and any clamping belongs to whoever applies them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The main window's position, size and panel/column sizes.
/// </summary>
public class WindowConfigurationViewModel : ObservableViewModel
{
  /// <summary>
  /// Left, Top, Height and Width are each stored on their own, and none depends on another here. A
  /// saved Left of 200 with Width null keeps 200, leaving the width to the applier's default.
  /// </summary>
  private double? _Left;
  public double? Left { get => _Left; set => Set(ref _Left, value); }
  private double? _Top;
  public double? Top { get => _Top; set => Set(ref _Top, value); }
  private double? _Height;
  public double? Height { get => _Height; set => Set(ref _Height, value); }
  private double? _Width;
  public double? Width { get => _Width; set => Set(ref _Width, value); }
  /// <summary>
  /// IsMaximized does not clear the four bounds, so both the flag and the bounds are kept side by
  /// side.
  /// </summary>
  private bool _IsMaximized;
  public bool IsMaximized { get => _IsMaximized; set => Set(ref _IsMaximized, value); }
  /// <summary>
  /// ShowDiscreteData and MaximizeEditor are nullable toggles, so null means never saved rather
  /// than off.
  /// </summary>
  private bool? _ShowDiscreteData;
  public bool? ShowDiscreteData { get => _ShowDiscreteData; set => Set(ref _ShowDiscreteData, value); }
  private bool? _MaximizeEditor;
  public bool? MaximizeEditor { get => _MaximizeEditor; set => Set(ref _MaximizeEditor, value); }
  /// <summary>
  /// The demographics area has two widths: the whole column and its labels column. Nothing here
  /// keeps the labels narrower than the column.
  /// </summary>
  private double? _DemographicsColumnWidth;
  public double? DemographicsColumnWidth { get => _DemographicsColumnWidth; set => Set(ref _DemographicsColumnWidth, value); }
  private double? _DemographicsLabelsColumnWidth;
  public double? DemographicsLabelsColumnWidth { get => _DemographicsLabelsColumnWidth; set => Set(ref _DemographicsLabelsColumnWidth, value); }
  /// <summary>
  /// Panel heights are kept as separate values. A saved AvailableJobsHeight of 300 is not adjusted
  /// when AdditionalPanelsHeight or OrdersPanelHeight changes.
  /// </summary>
  private double? _AvailableJobsHeight;
  public double? AvailableJobsHeight { get => _AvailableJobsHeight; set => Set(ref _AvailableJobsHeight, value); }
  private double? _AdditionalPanelsHeight;
  public double? AdditionalPanelsHeight { get => _AdditionalPanelsHeight; set => Set(ref _AdditionalPanelsHeight, value); }
  private double? _OrdersPanelHeight;
  public double? OrdersPanelHeight { get => _OrdersPanelHeight; set => Set(ref _OrdersPanelHeight, value); }
  /// <summary>
  /// Side panel widths work the same way, with one independent nullable value per panel.
  /// </summary>
  private double? _AssociatesPanelWidth;
  public double? AssociatesPanelWidth { get => _AssociatesPanelWidth; set => Set(ref _AssociatesPanelWidth, value); }
  private double? _AuthorizersPanelWidth;
  public double? AuthorizersPanelWidth { get => _AuthorizersPanelWidth; set => Set(ref _AuthorizersPanelWidth, value); }
  private double? _CommentTagsPanelWidth;
  public double? CommentTagsPanelWidth { get => _CommentTagsPanelWidth; set => Set(ref _CommentTagsPanelWidth, value); }
  private double? _CommentsPanelWidth;
  public double? CommentsPanelWidth { get => _CommentsPanelWidth; set => Set(ref _CommentsPanelWidth, value); }
  /// <summary>
  /// There is one width per job list column, from Priority through DateQueued. A width of 120 saved
  /// in ClientColumnWidth reads back as 120, and a column never resized reads null.
  /// </summary>
  private double? _PriorityColumnWidth;
  public double? PriorityColumnWidth { get => _PriorityColumnWidth; set => Set(ref _PriorityColumnWidth, value); }
  private double? _TIDColumnWidth;
  public double? TIDColumnWidth { get => _TIDColumnWidth; set => Set(ref _TIDColumnWidth, value); }
  private double? _ClientColumnWidth;
  public double? ClientColumnWidth { get => _ClientColumnWidth; set => Set(ref _ClientColumnWidth, value); }
  private double? _DocumentTypeColumnWidth;
  public double? DocumentTypeColumnWidth { get => _DocumentTypeColumnWidth; set => Set(ref _DocumentTypeColumnWidth, value); }
  private double? _AuthorColumnWidth;
  public double? AuthorColumnWidth { get => _AuthorColumnWidth; set => Set(ref _AuthorColumnWidth, value); }
  private double? _LocationColumnWidth;
  public double? LocationColumnWidth { get => _LocationColumnWidth; set => Set(ref _LocationColumnWidth, value); }
  private double? _DateDictatedColumnWidth;
  public double? DateDictatedColumnWidth { get => _DateDictatedColumnWidth; set => Set(ref _DateDictatedColumnWidth, value); }
  private double? _DictationLengthColumnWidth;
  public double? DictationLengthColumnWidth { get => _DictationLengthColumnWidth; set => Set(ref _DictationLengthColumnWidth, value); }
  private double? _DueDateColumnWidth;
  public double? DueDateColumnWidth { get => _DueDateColumnWidth; set => Set(ref _DueDateColumnWidth, value); }
  private double? _StatusColumnWidth;
  public double? StatusColumnWidth { get => _StatusColumnWidth; set => Set(ref _StatusColumnWidth, value); }
  /// <summary>
  /// The lesson columns use the same nullable-width rule as the job list columns.
  /// </summary>
  private double? _LessonNameColumnWidth;
  public double? LessonNameColumnWidth { get => _LessonNameColumnWidth; set => Set(ref _LessonNameColumnWidth, value); }
  private double? _LessonTopicColumnWidth;
  public double? LessonTopicColumnWidth { get => _LessonTopicColumnWidth; set => Set(ref _LessonTopicColumnWidth, value); }
  private double? _DateQueuedColumnWidth;
  public double? DateQueuedColumnWidth { get => _DateQueuedColumnWidth; set => Set(ref _DateQueuedColumnWidth, value); }
}
