using Solridex.InScribe.Subsystems.Action;
using Solridex.InScribe.Windows.Main;
using Xunit;

namespace Solridex.Tests.InScribe;

// Keys and function keys reach a command through ActionSubsystem by action id: the main window
// registers each command under the name of its view-model command (TryOverrideCommandForAction).
// ActionSubsystem.Initialize needs PresentationCore (ApplicationCommands.Stop), so the ids are
// compared as the registrations pass them.
public class EditorAndKeysTests
{
    [Fact]
    public void Commands_are_registered_under_the_ids_their_actions_are_read_under()
    {
        Assert.Equal(ActionSubsystem.Edit_ClearPatientLetter_ID, nameof(MainWindowViewModel.ClearPatientLetter));
        Assert.Equal(ActionSubsystem.Edit_Stop_ID, nameof(MainWindowViewModel.Stop));
        Assert.Equal(ActionSubsystem.Transcription_SetDefaultZoomLevel_ID, nameof(MainWindowViewModel.SetDefaultZoomLevel));
        // The parameterized zoom is not an action: it must not take the default zoom's command.
        Assert.NotEqual(ActionSubsystem.Transcription_SetDefaultZoomLevel_ID, nameof(MainWindowViewModel.SetEditorZoomLevel));
    }
}
