using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Shows the transcription's character counts; OK marks the view model done. The check box keeps
/// the view model's AlwaysShow choice.
/// </summary>
public class MTCharacterCountWindow : Window
{
    public MTCharacterCountWindow()
    {
        const string counts = nameof(ViewModels.MTCountsViewModel.TranscriptionCounts) + ".";
        var characterCounts = new Controls.CharacterCountControl { Margin = new Thickness(0, 4, 0, 4) };
        characterCounts.SetBinding(DataContextProperty, new System.Windows.Data.Binding(nameof(ViewModels.MTCountsViewModel.TranscriptionCounts)));
        DialogLayout.Fill(this, "Character Count",
            DialogLayout.Labeled("Total characters", DialogLayout.BoundText(counts + nameof(TranscriptionCountsViewModel.TotalCharacters))),
            characterCounts,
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
