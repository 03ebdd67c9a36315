using System.Windows;
using System.Windows.Controls;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Pool;

/// <summary>
/// The jobs waiting in the pool, with their count, total length and the time of the last refresh.
/// Refresh and Print run the view model's commands; Close, or closing the window, marks the view
/// model done, which ends the caller's wait.
/// </summary>
public class PoolWindow : Window
{
  public PoolWindow()
  {
    // TotalLength is worked out from the items and raises no change of its own; it is read again
    // whenever the count changes.
    var totalLength = DialogLayout.BoundText(nameof(PoolViewModel.TotalLength));
    DialogLayout.FollowDataContext(this, (s, e) =>
    {
      if (e.PropertyName == nameof(PoolViewModel.ItemsInPool))
        totalLength.GetBindingExpression(TextBlock.TextProperty)?.UpdateTarget();
    });
    DialogLayout.Fill(this, "Pool",
      DialogLayout.BoundGrid(nameof(PoolViewModel.PoolItems), null,
        ("Transcription ID", nameof(PoolItemViewModel.TranscriptionId)),
        ("Client", nameof(PoolItemViewModel.Client) + "." + nameof(ClientViewModel.Code)),
        ("Author", nameof(PoolItemViewModel.Author) + "." + nameof(AuthorViewModel.DisplayName)),
        ("Document Type", nameof(PoolItemViewModel.DocumentType) + "." + nameof(DocumentTypeViewModel.Title)),
        ("Location", nameof(PoolItemViewModel.Location) + "." + nameof(LocationViewModel.Name)),
        ("Priority", nameof(PoolItemViewModel.Priority)),
        ("Date Received", nameof(PoolItemViewModel.DateDictationReceived)),
        ("Length", nameof(PoolItemViewModel.Length)),
        ("TAT", nameof(PoolItemViewModel.TurnAroundTime)),
        ("Receipt Code", nameof(PoolItemViewModel.ReceiptCode)),
        ("Date Due", nameof(PoolItemViewModel.DueDate))),
      DialogLayout.Labeled("Items in pool", DialogLayout.BoundText(nameof(PoolViewModel.ItemsInPool))),
      DialogLayout.Labeled("Total length", totalLength),
      DialogLayout.Labeled("Last update", DialogLayout.BoundText(nameof(PoolViewModel.LastUpdate))),
      DialogLayout.Busy(nameof(PoolViewModel.IsUpdating)),
      DialogLayout.BoundText(nameof(PoolViewModel.StatusMessage)),
      DialogLayout.Buttons(
        DialogLayout.CommandButton("Refresh", nameof(PoolViewModel.RefreshPoolCommand), isDefault: true),
        DialogLayout.CommandButton("Print", nameof(PoolViewModel.PrintPoolCommand)),
        DialogLayout.Button("Close", (s, e) => Close(), isCancel: true)));
    Closed += (s, e) =>
    {
      if (DataContext is PoolViewModel viewModel)
        viewModel.IsDone = true;
    };
  }
}
