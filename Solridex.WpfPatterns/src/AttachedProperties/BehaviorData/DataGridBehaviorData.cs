/*
 * Holds per-DataGrid state and detects a row click for the RowClick attached property.
 * DataGridBehaviors creates one instance per grid and hooks these three handlers into the row
 * style, so every row of the grid shares this single state. Mouse-down arms the gesture and
 * records where it started. Mouse-move disarms it if the pointer drifts too far. Mouse-up runs the
 * grid's RowClick command if the gesture is still armed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties.BehaviorData;

internal class DataGridBehaviorData
{
    public DataGrid dataGrid;
    public bool IsUsingRowClickBehavior;
    /// <summary>
    /// True from a left-button press on a row until the pointer leaves the tolerance, a non-left
    /// press occurs, or the sender is not a FrameworkElement.
    /// </summary>
    public bool IsRecognizingRowClickGesture;
    public Point RowClickMouseDownPoint;

    public void DataGridRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (e.ChangedButton != MouseButton.Left)
        {
            this.IsRecognizingRowClickGesture = false;
            return;
        }

        FrameworkElement row = sender as FrameworkElement;
        if (row == null)
        {
            this.IsRecognizingRowClickGesture = false;
            return;
        }

        this.IsRecognizingRowClickGesture = true;
        this.RowClickMouseDownPoint = e.GetPosition(row);
    }

    public void DataGridRow_PreviewMouseMove(object sender, MouseEventArgs e)
    {
        if (!this.IsRecognizingRowClickGesture)
        {
            return;
        }

        FrameworkElement row = sender as FrameworkElement;
        if (row == null)
        {
            this.IsRecognizingRowClickGesture = false;
            return;
        }

        // The comparison uses squared length, so 100 means a radius of 10 units from the press
        // point. For example, a move of (6, 8) gives 36 + 64 = 100 and keeps the gesture, while
        // (6, 9) gives 117 and cancels it.
        if (Point.Subtract(e.GetPosition(row), this.RowClickMouseDownPoint)
                .LengthSquared > 100d)
        {
            this.IsRecognizingRowClickGesture = false;
            return;
        }
    }

    public void DataGridRow_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (!this.IsRecognizingRowClickGesture)
        {
            return;
        }

        FrameworkElement row = sender as FrameworkElement;
        if (row == null)
        {
            this.IsRecognizingRowClickGesture = false;
            return;
        }

        // The command is read at release time rather than at hook-up time, so replacing RowClick
        // takes effect without re-hooking. A null command makes the click a no-op.
        ICommand command = DataGridBehaviors.GetRowClick(this.dataGrid);
        if (command != null)
        {
            object parameter = row.DataContext;
            // A RoutedCommand is executed with the row as its target, so it routes from the row
            // through the row's element tree to find a CommandBinding.
            if (command is RoutedCommand routedCommand)
            {
                routedCommand.Execute(parameter, row);
            }
            else
            {
                command.Execute(parameter);
            }
        }
    }
}
