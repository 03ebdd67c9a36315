using System.Windows;
using System.Windows.Controls;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Shows the patient's problem list (its view model is the DataContext) and edits the selected
/// section's content (its HTML) in the box below the list, which Save uploads. The buttons run the
/// commands the caller put on the view model; OK sets Result and marks the view model done.
/// </summary>
public class ProblemListWindow : Window
{
    public ProblemListWindow()
    {
        var problems = DialogLayout.BoundList(nameof(ProblemListViewModel.PatientProblems), nameof(ProblemListViewModel.CurrentProblem), 200, nameof(PatientProblemViewModel.Name));
        var content = DialogLayout.BoundBox(nameof(ProblemListViewModel.CurrentProblem) + "." + nameof(PatientProblemViewModel.Document));
        content.AcceptsReturn = true;
        content.TextWrapping = TextWrapping.Wrap;
        content.Height = 160;
        content.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        DialogLayout.Fill(this, "Problem List",
            problems,
            content,
            DialogLayout.Buttons(
                DialogLayout.CommandButton("Insert", nameof(ProblemListViewModel.SelectCommand)),
                DialogLayout.CommandButton("Insert All", nameof(ProblemListViewModel.SelectAllCommand)),
                DialogLayout.CommandButton("Edit Patient", nameof(ProblemListViewModel.EditPatientCommand)),
                DialogLayout.CommandButton("Save", nameof(ProblemListViewModel.SaveCommand))),
            DialogLayout.BoundCheck("Automatically spell check", nameof(ProblemListViewModel.AutoSpellCheck)),
            DialogLayout.BoundCheck("Automatically invalidate", nameof(ProblemListViewModel.AutoInvalidate)),
            DialogLayout.BoundText(nameof(ProblemListViewModel.StatusMessage)),
            DialogLayout.Buttons(
                DialogLayout.Button("OK", (s, e) =>
                {
                    if (DataContext is ProblemListViewModel viewModel)
                    {
                        viewModel.Result = true;
                        viewModel.IsDone = true;
                    }
                }, isDefault: true),
                DialogLayout.Button("Cancel", null, isCancel: true)));
    }
}
