/*
 * Lazily builds a single find/replace window for the main window, bound to whichever editor holds
 * keyboard focus at that moment, and forgets it once it closes so the next access builds a fresh
 * one.
 */
using System.Windows.Controls.Ribbon;

using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Transfer;

using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.FootPedals;

namespace Solridex.InScribe.Windows.Main {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IAutoTextListener, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink {
        public FindReplaceWindow FindReplaceWindow {
            get {
                if (_findReplacedialog == null) {
                    // The target editor is fixed at creation, so a window that is already open
                    // keeps its first editor even if focus moves.
                    var activeControl = STTDraftEditor.IsKeyboardFocusWithin ? STTDraftEditor : editorControl;
                    _findReplacedialog = new FindReplaceWindow(activeControl) {
                        Owner = this,
                        Topmost = false
                    };
                    // A closed WPF window cannot be shown again, so clearing the cached field on
                    // Closed lets the next get create a new one.
                    _findReplacedialog.Closed += (s, args) => _findReplacedialog = null;
                }

                return _findReplacedialog;
            }
        }
    }
}
