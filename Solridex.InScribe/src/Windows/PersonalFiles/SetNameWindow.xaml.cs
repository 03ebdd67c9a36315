/*
 * A dialog that asks for a name and reports the outcome through SetNameViewModel: saving sets
 * IsDone and keeps the typed Name, while the cancel button or closing the window clears Name to
 * null and then sets IsDone. The SaveName command is enabled only when a view model exists, its
 * Name is non-null and the BackupSubsystem passed to the constructor accepts the name through
 * IsValid. Each handler wraps its work in try/catch and logs failures through a TraceSource.
 */
using System;
using Solridex.InScribe.Subsystems.Backup;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace Solridex.InScribe.Windows.PersonalFiles
{
    /// <summary>
    /// Interaction logic for SetNameWindow.xaml
    /// </summary>
    public partial class SetNameWindow : Window
    {
        private TraceSource traceSource = null;

        /// <summary>
        /// Static, so one command instance is shared by every window of this type.
        /// </summary>
        public static RoutedCommand SaveName = new RoutedCommand("Save Name", typeof(SetNameWindow));

        public SetNameViewModel SetNameViewModel
        {
            get { return (SetNameViewModel)GetValue(SetNameViewModelProperty); }
            set { SetValue(SetNameViewModelProperty, value); }
        }
        /// <summary>
        /// Defaults to null; until it is set, SaveName_CanExecute reports false and the other
        /// handlers throw on it, which their catch blocks log.
        /// </summary>
        public static readonly DependencyProperty SetNameViewModelProperty =
            DependencyProperty.Register("SetNameViewModel", typeof(SetNameViewModel), typeof(SetNameWindow), new PropertyMetadata(null));

        private BackupSubsystem backupSubsystem = null;
        /// <summary>
        /// If backupSubsystem is null, IsValid throws inside SaveName_CanExecute and the catch
        /// turns that into CanExecute = false.
        /// </summary>
        public SetNameWindow(BackupSubsystem backupSubsystem)
        {
            traceSource = InScribeLoggerFactory.GetLogger(this.GetType().FullName);

            this.backupSubsystem = backupSubsystem;
            InitializeComponent();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                // If the user closes the window, we need to make sure the Name is null
                if (!this.SetNameViewModel.IsDone)
                {
                    this.SetNameViewModel.Name = null;
                    this.SetNameViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
            try
            {
                // Name is cleared before IsDone is set, so anything reacting to IsDone already
                // sees null; the window is closed here only when this fails.
                this.SetNameViewModel.Name = null;
                this.SetNameViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
                Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");
            try
            {
                fieldValue.Focus();
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void SaveName_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // Example: Name "" is non-null, so it reaches IsValid, and the result decides; any
                // exception gives false.
                if (SetNameViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (SetNameViewModel.Name == null)
                {
                    e.CanExecute = false;
                }
                else if (!backupSubsystem.IsValid(SetNameViewModel.Name))
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveName_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void SaveName_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SaveName_Executed");
            try
            {
                // Name is left as typed; only the completion flag changes, and the window is not
                // closed here.
                SetNameViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveName_Executed: {0}", ex);
                SetNameViewModel.StatusMessage = "Unable to Add Backup.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
