/*
 * Two halves of one round trip: StoreDataGridSettings fills a DataGridSettings from the grid, and
 * RestoreDataGridSettings later matches the stored entries back to columns by their tag text. Only
 * each column's width and a single sort column are kept.
 */
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.WpfPatterns.AttachedProperties;

namespace Solridex.InScribe.Extensions
{
    /// <summary>
    /// Saves and restores a grid's column widths and sort column. A column is identified by its
    /// Tag text, so only tagged columns take part.
    /// </summary>
    public static class DataGridSettingsExtensions
    {
        /// <summary>
        /// Completes at once on an empty grid, because there is no first item to focus.
        /// </summary>
        public static Task SetFocusToFirstItemAsync(this DataGrid dataGrid)
        {
            return dataGrid.Items.Count == 0 ? Task.CompletedTask : dataGrid.SetFocusToItemAsync(dataGrid.Items[0]);
        }

        public static void StoreDataGridSettings(this DataGrid dataGrid, DataGridSettings dataGridSettings)
        {
            // Starts from a blank record so that entries for columns no longer in the grid do not
            // linger, and so that no sort is stored when no column is sorted.
            dataGridSettings.Columns.Clear();
            dataGridSettings.SortColumnId = null;
            dataGridSettings.IsSortDescending = false;
            foreach (var column in dataGrid.Columns)
            {
                var id = Tag.GetText(column);
                if (id == null) continue;
                dataGridSettings.Columns.Add(new DataGridColumnSettings { Id = id, Length = column.Width });
                // If more than one column shows a direction, the last one in column order wins.
                if (column.SortDirection is ListSortDirection direction)
                {
                    dataGridSettings.SortColumnId = id;
                    dataGridSettings.IsSortDescending = direction == ListSortDirection.Descending;
                }
            }
        }

        public static void RestoreDataGridSettings(this DataGrid dataGrid, DataGridSettings dataGridSettings)
        {
            foreach (var column in dataGrid.Columns)
            {
                var id = Tag.GetText(column);
                if (id == null) continue;
                // A column with no stored entry keeps its current width, and stored entries that
                // match no column are ignored.
                var saved = dataGridSettings.Columns?.FirstOrDefault(c => c.Id == id);
                if (saved != null) column.Width = saved.Length;
                if (id == dataGridSettings.SortColumnId)
                {
                    var direction = dataGridSettings.IsSortDescending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                    column.SortDirection = direction;
                    // Inserting at index 0 puts the restored sort ahead of any sort descriptions
                    // already on the view. When SortMemberPath is null, the tag text is used as
                    // the property path.
                    dataGrid.Items.SortDescriptions.Insert(0, new SortDescription(column.SortMemberPath ?? id, direction));
                }
            }
        }
    }
}
