/*
 * Carries the problem list window's state between its caller and its view. The caller fills in the
 * ids, the URL, the problems and the settings, and assigns the four commands, which the view then
 * binds. No property reacts to another here: picking CurrentProblem does not touch
 * PatientProblems, and the class runs none of the commands itself. Result and IsDone are plain
 * flags set by whoever closes the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The patient's problem list: its categories, the one selected, where the list lives on the
/// server, the commands the caller wires (insert one or all, edit the patient, save) and the
/// user's auto spell check / invalidate choices. Result is true when the list was closed with OK.
/// </summary>
public class ProblemListViewModel : ObservableViewModel, ICanBeDone
{
  private string _ClientId;
  public string ClientId { get => _ClientId; set => Set(ref _ClientId, value); }

  /// <summary>
  /// PatientId and ProblemsURL are Uri values, while ClientId is a plain string.
  /// </summary>
  private Uri _PatientId;
  public Uri PatientId { get => _PatientId; set => Set(ref _PatientId, value); }

  private Uri _ProblemsURL;
  public Uri ProblemsURL { get => _ProblemsURL; set => Set(ref _ProblemsURL, value); }

  private ObservableCollection<PatientProblemViewModel> _PatientProblems;
  public ObservableCollection<PatientProblemViewModel> PatientProblems { get => _PatientProblems; set => Set(ref _PatientProblems, value); }

  /// <summary>
  /// CurrentProblem is not checked against PatientProblems, so it may be null or hold an item
  /// outside the collection.
  /// </summary>
  private PatientProblemViewModel _CurrentProblem;
  public PatientProblemViewModel CurrentProblem { get => _CurrentProblem; set => Set(ref _CurrentProblem, value); }

  private bool _AutoInvalidate;
  public bool AutoInvalidate { get => _AutoInvalidate; set => Set(ref _AutoInvalidate, value); }

  private bool _AutoSpellCheck;
  public bool AutoSpellCheck { get => _AutoSpellCheck; set => Set(ref _AutoSpellCheck, value); }

  private ShortcutSettingsViewModel _ShortcutSettings;
  public ShortcutSettingsViewModel ShortcutSettings { get => _ShortcutSettings; set => Set(ref _ShortcutSettings, value); }

  /// <summary>
  /// Replacing the whole ZoomLevels collection goes through Set, while adding to or removing from
  /// the existing collection is reported by ObservableCollection's own change events.
  /// </summary>
  private ObservableCollection<NameDoubleValueViewModel> _ZoomLevels;
  public ObservableCollection<NameDoubleValueViewModel> ZoomLevels { get => _ZoomLevels; set => Set(ref _ZoomLevels, value); }

  private string _StatusMessage;
  public string StatusMessage { get => _StatusMessage; set => Set(ref _StatusMessage, value); }

  /// <summary>
  /// The four commands start null, and a binding to one that was never assigned has nothing to run.
  /// </summary>
  private ICommand _SelectCommand;
  public ICommand SelectCommand { get => _SelectCommand; set => Set(ref _SelectCommand, value); }

  private ICommand _SelectAllCommand;
  public ICommand SelectAllCommand { get => _SelectAllCommand; set => Set(ref _SelectAllCommand, value); }

  private ICommand _EditPatientCommand;
  public ICommand EditPatientCommand { get => _EditPatientCommand; set => Set(ref _EditPatientCommand, value); }

  private ICommand _SaveCommand;
  public ICommand SaveCommand { get => _SaveCommand; set => Set(ref _SaveCommand, value); }

  /// <summary>
  /// Result and IsDone are separate, so IsDone can be true while Result stays false, for example
  /// when the list closes without OK.
  /// </summary>
  private bool _Result;
  public bool Result { get => _Result; set => Set(ref _Result, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
