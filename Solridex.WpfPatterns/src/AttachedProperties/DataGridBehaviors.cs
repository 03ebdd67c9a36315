/*
 * Adds two opt-in DataGrid behaviors through attached properties. Both work by appending
 * EventSetters to the grid's row or cell style, creating that style if none is set. RowClick
 * routes press, move and release on a row to a per-grid DataGridBehaviorData, which runs the
 * command on a clean click. IsSelectionHackEnabled makes a left press on any non-editing cell
 * select its row and focus the cell.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class DataGridBehaviors
    {
        /// <summary>
        /// A private attached slot that holds the grid's DataGridBehaviorData. It is created lazily
        /// by GetSubscription and reused for the life of the grid.
        /// </summary>
        static readonly DependencyProperty BehaviorDataProperty =
                DependencyProperty.RegisterAttached("BehaviorData", typeof(BehaviorData.DataGridBehaviorData), typeof(DataGridBehaviors), null);

        static void SetBehaviorData(DataGrid element, BehaviorData.DataGridBehaviorData value)
        {
            element.SetValue(BehaviorDataProperty, value);
        }
        static BehaviorData.DataGridBehaviorData GetBehaviorData(DataGrid element)
        {
            return (BehaviorData.DataGridBehaviorData)element.GetValue(BehaviorDataProperty);
        }

        // all of the attached properties have a getsubscription call that
        // gets a subscription object (a one time initialized object) that
        // is used to manage the process by the property
        static BehaviorData.DataGridBehaviorData GetSubscription(DataGrid dataGrid)
        {
            // The first call for a grid creates the state and stores it on the grid, and later
            // calls return that same instance. Both the style handlers and GetRowClick therefore
            // see the same grid.
            BehaviorData.DataGridBehaviorData subscription = GetBehaviorData(dataGrid);

            if (subscription == null)
            {
                subscription = new BehaviorData.DataGridBehaviorData { dataGrid = dataGrid };
                SetBehaviorData(dataGrid, subscription);
            }

            return subscription;
        }

        #region RowClick

        // using a ICommand to avoid the need to reference MVVM
        public static readonly DependencyProperty RowClickProperty =
            DependencyProperty.RegisterAttached("RowClick", typeof(ICommand),
                typeof(DataGridBehaviors), new FrameworkPropertyMetadata(null, OnRowClickPropertyChanged));

        public static ICommand GetRowClick(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(RowClickProperty);
        }

        public static void SetRowClick(DependencyObject obj, ICommand value)
        {
            obj.SetValue(RowClickProperty, value);
        }

        static void OnRowClickPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataGrid dataGrid = (DataGrid)d;
            BehaviorData.DataGridBehaviorData subscription =
                GetSubscription(dataGrid);

            // The setters are added only on the first change for a grid, so switching from one
            // command to another, or to null, never adds duplicate handlers. The handlers stay in
            // place and just read the current command.
            if (!subscription.IsUsingRowClickBehavior)
            {
                // If the grid has no RowStyle, a new empty DataGridRow style is assigned. An
                // existing style is extended in place, which also affects every other grid that
                // shares that Style object.
                Style st = dataGrid.RowStyle;
                if (st == null)
                {
                    st = new Style(typeof(DataGridRow));
                    dataGrid.RowStyle = st;
                }
                Collection<SetterBase> setters = st.Setters;
                setters.Add(new EventSetter(DataGridRow.PreviewMouseLeftButtonDownEvent,
                    new MouseButtonEventHandler(subscription.DataGridRow_PreviewMouseLeftButtonDown)));
                setters.Add(new EventSetter(DataGridRow.PreviewMouseMoveEvent,
                    new MouseEventHandler(subscription
                        .DataGridRow_PreviewMouseMove)));
                setters.Add(new EventSetter(DataGridRow.PreviewMouseLeftButtonUpEvent,
                    new MouseButtonEventHandler(subscription
                        .DataGridRow_PreviewMouseLeftButtonUp)));

                subscription.IsUsingRowClickBehavior = true;
            }
        }
        #endregion RowClick

        #region SelectionHack


        public static readonly DependencyProperty IsSelectionHackEnabledProperty =
          DependencyProperty.RegisterAttached("IsSelectionHackEnabled", typeof(bool),
          typeof(DataGridBehaviors), new FrameworkPropertyMetadata(false, OnIsSelectionHackEnabledPropertyChanged));
        
        /// <summary>
        /// Gets the is selection hack enabled.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static bool GetIsSelectionHackEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSelectionHackEnabledProperty);
        }

        /// <summary>
        /// Sets the is selection hack enabled.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetIsSelectionHackEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSelectionHackEnabledProperty, value);
        }

        /// <summary>
        /// Called when [is selection hack enabled property changed].
        /// </summary>
        /// <param name="d">The d.</param>
        private static void OnIsSelectionHackEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataGrid dataGrid = (DataGrid)d;
            var subscription = GetSubscription(dataGrid);

            bool NewValue = (bool)e.NewValue;
            bool OldValue = (bool)e.OldValue;

            // Only the false-to-true transition adds the cell setter, and no branch here removes
            // it.
            if (NewValue && OldValue == false)
            {
                Style cellStyle = dataGrid.CellStyle;
                if (cellStyle == null)
                {
                    cellStyle = new Style(typeof(DataGridCell));
                    dataGrid.CellStyle = cellStyle;
                }
                // This is a static handler, so it needs no per-grid state.
                cellStyle.Setters
                         .Add(new EventSetter(DataGridCell.PreviewMouseLeftButtonDownEvent,
                    new MouseButtonEventHandler(DataGridCell_PreviewMouseLeftButtonDownEvent)));
            }
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDownEvent event of the DataGridCell control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private static void DataGridCell_PreviewMouseLeftButtonDownEvent(object sender, MouseButtonEventArgs e)
        {
            // While the cell is in edit mode the press is left alone, so clicks inside an editor
            // are not redirected.
            DataGridCell cell = sender as DataGridCell;
            if (!cell.IsEditing)
            {
                DataGridRow dataGridRow;

                // The loop walks up the visual tree from the cell and stops at the first
                // DataGridRow ancestor. If none is found, nothing is selected, but the focus step
                // below still runs.
                for (DependencyObject parent = cell; parent != null; parent = VisualTreeHelper.GetParent(parent))
                {
                    dataGridRow = parent as DataGridRow;

                    if (dataGridRow != null)
                    {
                        dataGridRow.IsSelected = true;
                        break;
                    }
                }

                // The event is not marked handled, so the grid's own mouse processing still runs
                // after the row is selected and the cell is focused.
                if (!cell.IsFocused)
                {
                    cell.Focus();
                }
            }
        }

        #endregion SelectionHack
    }
}
