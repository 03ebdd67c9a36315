using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Input;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow
    {
        /// <summary>
        /// Builds the window on the shared subsystems of the sink (the program's start), then its
        /// own jump subsystem, command bindings and timers, and listens to its editor.
        /// </summary>
        public MainWindow(IMainWindowSink sink)
        {
            traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
            InitializeComponent();
            InitializeGlobalSubsystems(sink);
            MainWindowViewModel.LocalizedStrings = LocalizationSubsystem.Current;
            InitializeLocalSubsystems();
            InitializeCommandBindings();
            InitializeJobTimer();
            InitializeSaveJobTimer();
            InitializeRefreshTokenTimer();
            // The window hears the editor's events and its auto-text requests.
            editorControl.AddListener(this);
            editorControl.AddAutoTextListener(this);
            // The login window opens once the window has loaded.
            Loaded += MainWindow_Loaded;
        }

        /// <summary>
        /// Hot keys and the foot pedals' device notifications are tied to the window's handle,
        /// which exists from here on.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HotKeySubsystem.RegisterForHotKeyNotification(this);
            FootPedalSubsystem.RegisterForDeviceNotification(this);
        }

        #region User settings

        /// <summary>The key bindings made from the user's shortcut keys; replaced when the settings change.</summary>
        private readonly List<InputBinding> shortcutKeyBindings = new List<InputBinding>();

        /// <summary>
        /// Shows the user's settings that the gates and bindings read: the window layout, the
        /// shortcut list and keys, the function keys and the ratings tab. Runs for the first
        /// settings and after every save.
        /// </summary>
        private void ApplyUserSettingsToViewModel(User userSettings)
        {
            // AllShortcuts holds the keys of the user's chosen layout, as the shortcut key list shows them.
            var shortcutSettings = userSettings.ShortcutSettings;
            shortcutSettings.AllShortcuts = ShortcutSubsystem.GetShortcutKeys(shortcutSettings);

            MainWindowViewModel.WindowConfiguration = ViewModelFactory.CreateWindowConfigurationViewModel(userSettings.WindowConfiguration);
            MainWindowViewModel.ShortcutSettings = ViewModelFactory.CreateShortcutSettingsViewModel(shortcutSettings, ActionSubsystem);
            MainWindowViewModel.FunctionKeys = ViewModelFactory.CreateFunctionKeysViewModel(userSettings.FunctionKeyAssignments, ActionSubsystem);
            MainWindowViewModel.ShowRatingsTab = userSettings.ToolBarConfiguration.ShowRatings;

            // Each shortcut key runs the command of the action with the shortcut's id.
            foreach (var binding in shortcutKeyBindings)
            {
                InputBindings.Remove(binding);
            }
            shortcutKeyBindings.Clear();
            foreach (var shortcut in shortcutSettings.AllShortcuts.Values)
            {
                var command = ActionSubsystem.GetAction(shortcut.Id)?.Command;
                if (shortcut.KeyGesture != null && command != null)
                {
                    shortcutKeyBindings.Add(new KeyBinding(command, shortcut.KeyGesture));
                }
            }
            // F1 to F12 run the command of the action assigned to each, while the window has the focus.
            var functionKeyActions = GetFunctionKeyActions();
            for (int i = 0; i < functionKeyActions.Length; i++)
            {
                if (functionKeyActions[i]?.Command is ICommand command)
                {
                    shortcutKeyBindings.Add(new KeyBinding(command, new KeyGesture(Key.F1 + i)));
                }
            }
            shortcutKeyBindings.ForEach(i => InputBindings.Add(i));
        }

        /// <summary>
        /// With UseGlobalFunctionKeys on, each function key that has an action registers as a hot
        /// key, so it reaches SendKey while another program has the focus. CloseSessionAsync
        /// unregisters them.
        /// </summary>
        private void RegisterFunctionHotKeys(User userSettings)
        {
            if (userSettings.UseGlobalFunctionKeys != true)
            {
                return;
            }
            // F1 to F12 follow each other in the Key enumeration.
            HotKeySubsystem.RegisterHotKeys(GetFunctionKeyActions()
                .Select((action, i) => (action, key: Key.F1 + i))
                .Where(i => i.action.IsValidHotKey)
                .Select(i => new KeyGesture(i.key))
                .ToList());
        }

        /// <summary>The actions assigned to F1 to F12, in key order.</summary>
        private ActionViewModel[] GetFunctionKeyActions()
        {
            var functionKeys = MainWindowViewModel.FunctionKeys;
            return new[] { functionKeys.F1, functionKeys.F2, functionKeys.F3, functionKeys.F4, functionKeys.F5, functionKeys.F6, functionKeys.F7, functionKeys.F8, functionKeys.F9, functionKeys.F10, functionKeys.F11, functionKeys.F12 };
        }

        #endregion

        #region Closing

        /// <summary>
        /// The first close is held back: the open job is saved and the session ended, then the
        /// window closes itself with _isClosingPermitted set. Closes asked for meanwhile are
        /// refused.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (_isClosingPermitted || e.Cancel)
            {
                return;
            }
            e.Cancel = true;
            if (!_closingInProgress)
            {
                _closingInProgress = true;
                _ = SaveAndEndSessionThenCloseAsync();
            }
        }

        /// <summary>
        /// A job that fails to save or a session that fails to end is logged and the window closes
        /// all the same.
        /// </summary>
        private async Task SaveAndEndSessionThenCloseAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SaveAndEndSessionThenCloseAsync));
            try
            {
                var job = JobSubsystem.GetCurrentJob();
                if (job != null && !job.IsDone && SessionSubsystem.GetCurrentSession() != null)
                {
                    await SaveJobToDiskAsync(job);
                }
                await SessionSubsystem.ClearSessionAsync();
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception while closing: {0}", ex);
            }
            finally
            {
                _isClosingPermitted = true;
                _closingInProgress = false;
                appCancellationTokenSource.Cancel();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
                Close();
            }
        }

        #endregion
    }
}
