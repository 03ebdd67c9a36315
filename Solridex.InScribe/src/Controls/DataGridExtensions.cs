using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Solridex.InScribe.Extensions
{
    /// <summary>
    /// Moves keyboard focus onto the row of an item, so arrow keys work in the grid at once.
    /// </summary>
    public static class DataGridExtensions
    {
        public static async Task SetFocusToItemAsync(this DataGrid dataGrid, object item)
        {
            if (item == null) return;
            dataGrid.ScrollIntoView(item);
            // The row is only generated once the scroll has been laid out.
            await dataGrid.Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Loaded);
            if (dataGrid.ItemContainerGenerator.ContainerFromItem(item) is DataGridRow row)
            {
                if (!row.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next))) row.Focus();
            }
        }
    }
}
