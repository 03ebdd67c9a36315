/*
 * Window for editing a section's properties, bound to an EditSectionDialogViewModel. It reopens at
 * its last saved screen position when that still fits on screen, and otherwise centers on the main
 * window. On load it focuses the title field and, when copy/paste is disabled, registers the
 * custom clipboard manager. On close it saves its position.
 */
using System;
using System.Windows;
using Solridex.Editor.TelerikEx.Extension;
using Solridex.Editor.TelerikEx.Utils;

namespace Solridex.Editor.TelerikEx.Cda
{
    public partial class EditSectionDialog : Window
    {
        private EditSectionDialog()
        {
        }

        public EditSectionDialog(EditSectionDialogViewModel model)
        {
            // The DataContext is set before InitializeComponent, so the XAML bindings find the
            // model as soon as it loads.
            DataContext = model;

            InitializeComponent();

            Owner = Application.Current.MainWindow;

            Point? position = Properties.Settings.Default.SectionPropertiesDialogPosition;
            // Both the saved top-left corner and the bottom-right corner (X + Width, Y + Height)
            // must be on screen. For example, a saved point (1800, 50) is also tested at (1800 +
            // Width, 50 + Height). If either check fails, the window falls back to CenterOwner.
            if (position.HasValue && position.Value.IsWithinScreenBounds())
            {
                if ((new Point(position.Value.X + Width, position.Value.Y + Height)).IsWithinScreenBounds())
                {
                    WindowStartupLocation = WindowStartupLocation.Manual;

                    Top = position.Value.Y;
                    Left = position.Value.X;
                    return;
                }
            }
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// Cast throws if DataContext has been replaced with a different type.
        /// </summary>
        public EditSectionDialogViewModel Model => (EditSectionDialogViewModel)DataContext;

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // In WPF, setting DialogResult closes a window shown with ShowDialog and makes
            // ShowDialog return true.
            DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Title here is the named element from the XAML, not the window's caption string.
            Title.Focus();

            if (ClipboardManagerEx.DisableCopyPaste)
            {
                ClipboardManagerEx.ClipboardManager.RegisterClipboardEvent(this);
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The position is saved on every close, whether the dialog was confirmed or cancelled.
            Properties.Settings.Default.SectionPropertiesDialogPosition = new Point(Left, Top);
            Properties.Settings.Default.Save();
        }
    }
}
