using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Training;

/// <summary>
/// Picks a training program (Refresh lists those installed since, Install opens where they come
/// from) and ticks its lessons; Start marks the view model done and the caller takes the ticked
/// lessons of SelectedTrainingProgram.
/// </summary>
public class TrainingWizardWindow : Window
{
    public TrainingWizardWindow()
    {
        var programs = new ComboBox { DisplayMemberPath = nameof(TrainingProgramViewModel.Name), Margin = new Thickness(0, 0, 0, 4) };
        programs.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(TrainingWizardViewModel.TrainingPrograms)));
        // SelectedItem binds two-way by default, so picking a program writes
        // SelectedTrainingProgram back to the view model.
        programs.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(nameof(TrainingWizardViewModel.SelectedTrainingProgram)));

        var lessonTemplate = new DataTemplate();
        var check = new FrameworkElementFactory(typeof(CheckBox));
        check.SetBinding(ContentControl.ContentProperty, new Binding(nameof(TrainingLessonViewModel.DisplayName)));
        // IsChecked binds two-way by default, so ticking a lesson writes IsSelected, which the
        // caller reads after Start.
        check.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new Binding(nameof(TrainingLessonViewModel.IsSelected)));
        lessonTemplate.VisualTree = check;
        var lessons = new ListBox { Height = 200, ItemTemplate = lessonTemplate };
        // The path runs through the selected program, so the list follows the combo box and is
        // empty while no program is chosen.
        lessons.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(TrainingWizardViewModel.SelectedTrainingProgram) + "." + nameof(TrainingProgramViewModel.TrainingLessons)));

        // Cancel clears the selection rather than leaving IsDone false alone. Callers must treat a
        // null SelectedTrainingProgram as cancelled.
        DialogLayout.Fill(this, "Training",
            DialogLayout.Labeled("Program", programs),
            DialogLayout.Row(DialogLayout.CommandButton("Refresh", nameof(TrainingWizardViewModel.RefreshCommand)), DialogLayout.CommandButton("Install", nameof(TrainingWizardViewModel.InstallCommand))),
            DialogLayout.Labeled("Lessons", lessons),
            DialogLayout.Row(DialogLayout.CommandButton("Select All", nameof(TrainingWizardViewModel.SelectAllLessonsCommand)), DialogLayout.CommandButton("Clear All", nameof(TrainingWizardViewModel.ClearAllLessonsCommand))),
            DialogLayout.BoundText(nameof(TrainingWizardViewModel.StatusMessage)),
            DialogLayout.Buttons(
                DialogLayout.Button("Start", (s, e) => TrainingWizardViewModel.IsDone = true, isDefault: true),
                DialogLayout.Button("Cancel", (s, e) => TrainingWizardViewModel.SelectedTrainingProgram = null, isCancel: true)));
    }

    private TrainingWizardViewModel _TrainingWizardViewModel;
    public TrainingWizardViewModel TrainingWizardViewModel
    {
        get => _TrainingWizardViewModel;
        // All bindings above resolve against DataContext. The button handlers read this property,
        // so it must be set before either button is pressed.
        set { _TrainingWizardViewModel = value; DataContext = value; }
    }
}
