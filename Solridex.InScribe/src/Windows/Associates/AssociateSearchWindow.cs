/*
 * Builds the associate search dialog in code. Filter boxes bind under NewSearchCriteria, and the
 * Search and paging buttons bind the view model's commands. Two result lists have selection
 * handlers that keep UseBenchmarkSearchResult pointing at the list last picked from. The selection
 * and button handlers dereference the view model directly, so it must be assigned through
 * AssociateSearchViewModel before they run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Associates;

/// <summary>
/// Searches the client's associates (and Benchmark KB when enabled) with the new search criteria.
/// Select marks the view model done; the caller takes SelectedClientSearchResult, or
/// SelectedBenchmarkSearchResult when UseBenchmarkSearchResult is set. Cancel clears both.
/// </summary>
public class AssociateSearchWindow : Window
{
    public AssociateSearchWindow()
    {
        const string criteria = nameof(AssociateSearchViewModel.NewSearchCriteria) + ".";
        var search = DialogLayout.CommandButton("Search", nameof(AssociateSearchViewModel.SearchCommand), isDefault: true);
        var previous = DialogLayout.CommandButton("Previous", nameof(AssociateSearchViewModel.PreviousPageCommand));
        var next = DialogLayout.CommandButton("Next", nameof(AssociateSearchViewModel.NextPageCommand));

        var clientResults = DialogLayout.BoundList(nameof(AssociateSearchViewModel.PagedClientSearchResults), nameof(AssociateSearchViewModel.SelectedClientSearchResult), 140, nameof(AssociateViewModel.FullName));
        // Only a non-null selection changes the flag, so clearing a list leaves the flag on the
        // list last chosen. Example: pick a client row (flag false), then a benchmark row (flag
        // true); if the benchmark list is then emptied, the flag stays true.
        clientResults.SelectionChanged += (s, e) => { if (clientResults.SelectedItem != null) AssociateSearchViewModel.UseBenchmarkSearchResult = false; };
        var benchmarkResults = DialogLayout.BoundList(nameof(AssociateSearchViewModel.BenchmarkSearchResults), nameof(AssociateSearchViewModel.SelectedBenchmarkSearchResult), 140, nameof(AssociateViewModel.FullName));
        benchmarkResults.SelectionChanged += (s, e) => { if (benchmarkResults.SelectedItem != null) AssociateSearchViewModel.UseBenchmarkSearchResult = true; };
        // The cast lets the visibility binding go on the element Labeled returns, so the benchmark
        // list is hidden along with that element when EnableBenchmarkSearch is false.
        var benchmark = DialogLayout.Labeled("Benchmark KB results", benchmarkResults);
        ((FrameworkElement)benchmark).SetBinding(VisibilityProperty, new Binding(nameof(AssociateSearchViewModel.EnableBenchmarkSearch)) { Converter = new BooleanToVisibilityConverter() });

        DialogLayout.Fill(this, "Associate Search",
            DialogLayout.Labeled("Name", DialogLayout.BoundBox(criteria + nameof(AssociateSearchCriteriaViewModel.FullName))),
            DialogLayout.Labeled("Last name", DialogLayout.BoundBox(criteria + nameof(AssociateSearchCriteriaViewModel.LastName))),
            DialogLayout.Labeled("Code", DialogLayout.BoundBox(criteria + nameof(AssociateSearchCriteriaViewModel.Code))),
            DialogLayout.Labeled("Specialty", DialogLayout.BoundBox(criteria + nameof(AssociateSearchCriteriaViewModel.Specialty))),
            DialogLayout.Labeled("City", DialogLayout.BoundBox(criteria + nameof(AssociateSearchCriteriaViewModel.City))),
            DialogLayout.Labeled("State", DialogLayout.BoundBox(criteria + nameof(AssociateSearchCriteriaViewModel.State))),
            DialogLayout.Buttons(search),
            DialogLayout.Labeled("Client results", clientResults),
            DialogLayout.Buttons(previous, next),
            benchmark,
            DialogLayout.BoundText(nameof(AssociateSearchViewModel.StatusMessage)),
            DialogLayout.Buttons(
                DialogLayout.Button("Select", (s, e) => AssociateSearchViewModel.IsDone = true),
                DialogLayout.Button("Cancel", (s, e) =>
                {
                    // Clearing both selections is how Cancel reports that nothing was chosen;
                    // IsDone is left untouched.
                    AssociateSearchViewModel.SelectedClientSearchResult = null;
                    AssociateSearchViewModel.SelectedBenchmarkSearchResult = null;
                }, isCancel: true)));
    }

    private AssociateSearchViewModel _AssociateSearchViewModel;
    public AssociateSearchViewModel AssociateSearchViewModel
    {
        get => _AssociateSearchViewModel;
        // Also becomes the DataContext, so every binding path above resolves against this view
        // model.
        set { _AssociateSearchViewModel = value; DataContext = value; }
    }
}
