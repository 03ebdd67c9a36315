using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Shows the transcription's line counts; OK marks the view model done.
/// </summary>
public class MTLineCountWindow : Window
{
    public MTLineCountWindow()
    {
        const string counts = nameof(ViewModels.MTCountsViewModel.TranscriptionCounts) + ".";
        DialogLayout.Fill(this, "Line Count",
            DialogLayout.Labeled("Total lines", DialogLayout.BoundText(counts + nameof(TranscriptionCountsViewModel.TotalLines))),
            DialogLayout.Labeled("Standard lines", DialogLayout.BoundText(counts + nameof(TranscriptionCountsViewModel.StandardLines))),
            DialogLayout.Labeled("QT lines", DialogLayout.BoundText(counts + nameof(TranscriptionCountsViewModel.QTLines))),
            DialogLayout.Labeled("Characters per line", DialogLayout.BoundText(counts + nameof(TranscriptionCountsViewModel.CharactersPerLine))),
            DialogLayout.BoundCheck("Always show on complete", nameof(ViewModels.MTCountsViewModel.AlwaysShow)),
            DialogLayout.Buttons(DialogLayout.Button("OK", (s, e) => MTCountsViewModel.IsDone = true, isDefault: true, isCancel: true)));
    }

    private MTCountsViewModel _MTCountsViewModel;
    public MTCountsViewModel MTCountsViewModel
    {
        get => _MTCountsViewModel;
        set { _MTCountsViewModel = value; DataContext = value; }
    }
}
