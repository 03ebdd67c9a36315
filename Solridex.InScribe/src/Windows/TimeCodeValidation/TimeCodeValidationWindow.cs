using System.Windows;
using Solridex.Editor.Common;
using Solridex.Editor.Common.Fields;

namespace Solridex.InScribe.Windows.TimeCodeValidation;

/// <summary>
/// Shows the time code problems the editor finds, one at a time (the editor selects the section
/// in question): Next lets the scan go on, Cancel stops it and sets IsCancelled. The window opens
/// with the first problem and closes when the scan finishes; HasInvalidTimeCodes tells whether any
/// problem was shown.
/// </summary>
public class TimeCodeValidationWindow : Window, ITimecodeValidationConsumer
{
    private ITimecodeValidationProducer producer;

    public TimeCodeValidationWindow()
    {
        DialogLayout.Fill(this, "Time Code Validation",
            DialogLayout.BoundText(nameof(TimeCodeValidationViewModel.Message)),
            DialogLayout.Buttons(
                DialogLayout.Button("Next", (s, e) => producer?.Continue(), isDefault: true),
                DialogLayout.Button("Cancel", (s, e) => Cancel(), isCancel: true)));
        Closing += (s, e) => { if (!isFinished) Cancel(); };
    }

    private bool isFinished;

    private TimeCodeValidationViewModel _TimeCodeValidationViewModel;
    public TimeCodeValidationViewModel TimeCodeValidationViewModel
    {
        get => _TimeCodeValidationViewModel;
        set { _TimeCodeValidationViewModel = value; DataContext = value; }
    }

    public bool HasInvalidTimeCodes { get; private set; }

    private void Cancel()
    {
        TimeCodeValidationViewModel.IsCancelled = true;
        producer?.Cancel();
    }

    private void Show(ITimecodeValidationProducer timecodeValidationProducer, string message)
    {
        producer = timecodeValidationProducer;
        HasInvalidTimeCodes = true;
        TimeCodeValidationViewModel.Message = message;
        if (!IsVisible)
            Show();
    }

    public void ShowTimeCodeValidationError(ITimecodeValidationProducer timecodeValidationProducer, TimeCodeValidationStatus timeCodeValidationStatus, string sectionName)
        => Show(timecodeValidationProducer, $"{sectionName}: {timeCodeValidationStatus}");

    public void ShowSectionOverlapValidationError(ITimecodeValidationProducer timecodeValidationProducer, TimeCodeValidationStatus timeCodeValidationStatus, string sectionName, string overlappedSectionName)
        => Show(timecodeValidationProducer, $"{sectionName} overlaps {overlappedSectionName}: {timeCodeValidationStatus}");

    public void FinishScan()
    {
        isFinished = true;
        if (IsVisible)
            Close();
    }
}
