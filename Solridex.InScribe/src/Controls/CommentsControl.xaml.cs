/*
 * Code-behind for a comments editor. Two combo boxes keep their items sorted by Name, and
 * InsertText splices text into the comments box at the caret.
 */
using System.ComponentModel;
using System.Windows;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Interaction logic for CommentsControl.xaml
    /// </summary>
    public partial class CommentsControl
    {
        public CommentsControl()
        {
            InitializeComponent();

            // Sort Canned Comments
            cmbAutoTextItems.Items.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            cmbCannedComments.Items.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            cmbCannedComments.KeyDown += CmbCannedComments_KeyDown;
        }
        private void CmbCannedComments_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        public void FocusTextBox()
        {
            commentsTextBox.Focus();
        }

        internal void InsertText(string text)
        {
            var currentText = commentsTextBox.Text;
            var position = commentsTextBox.CaretIndex;
            // Splits the current text at the caret and puts the new text between the halves. For
            // example, "abcd" with the caret at 2 and text "XY" gives "abXYcd", and the caret then
            // moves to 4, just after the inserted text.
            commentsTextBox.Text = currentText.Substring(0, position) + text + currentText.Substring(position);
            commentsTextBox.CaretIndex = position + text.Length;
            commentsTextBox.Focus();
        }
    }
}
