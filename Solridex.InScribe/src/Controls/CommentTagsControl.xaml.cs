/*
 * Code-behind for a tag selector that keeps its combo box items sorted by their Name property and
 * lets callers move keyboard focus to that box.
 */
using System.ComponentModel;
using System.Windows;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Interaction logic for CommentTagsControl.xaml
    /// </summary>
    public partial class CommentTagsControl
    {
        public CommentTagsControl()
        {
            InitializeComponent();

            commentTagComboBox.Items.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        }

        public void FocusTextBox()
        {
            commentTagComboBox.Focus();
        }
    }
}
