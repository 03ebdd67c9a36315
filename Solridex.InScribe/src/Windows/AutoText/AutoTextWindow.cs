using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Lists the auto text entries with the fields and functions they can hold. Insert (or a double
/// click) puts the chosen entry in Result and marks the view model done; it is offered only while
/// CanSelectItem (a job is open). Close marks it done with no Result.
/// </summary>
public class AutoTextWindow : Window
{
  public AutoTextWindow()
  {
    var items = DialogLayout.BoundGrid(nameof(AutoTextViewModel.AutoTextItems), null,
      ("Name", nameof(AutoTextFileViewModel.Name)), ("Canned comment", nameof(AutoTextFileViewModel.IsCannedComment)));
    items.MouseDoubleClick += (s, e) => Insert(items.SelectedItem as AutoTextFileViewModel);
    var insert = DialogLayout.Button("Insert", (s, e) => Insert(items.SelectedItem as AutoTextFileViewModel), isDefault: true);
    insert.SetBinding(IsEnabledProperty, new Binding(nameof(AutoTextViewModel.CanSelectItem)));
    DialogLayout.Fill(this, "Auto Text",
      DialogLayout.Labeled("Auto text", items),
      DialogLayout.Labeled("Fields", DialogLayout.BoundGrid(nameof(AutoTextViewModel.AutoTextFields), null)),
      DialogLayout.Labeled("Functions", DialogLayout.BoundGrid(nameof(AutoTextViewModel.AutoTextFunctions), null)),
      DialogLayout.Buttons(insert, DialogLayout.Button("Close", (s, e) => ((AutoTextViewModel)DataContext).IsDone = true, isCancel: true)));
  }

  private void Insert(AutoTextFileViewModel item)
  {
    if (item != null && DataContext is AutoTextViewModel { CanSelectItem: true } viewModel)
    {
      viewModel.Result = item;
      viewModel.IsDone = true;
    }
  }
}
