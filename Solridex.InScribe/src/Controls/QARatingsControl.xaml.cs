/*
 * Lets the user browse a tree of QA ratings and pick one, mirroring the selection into a
 * MainWindowViewModel that the control takes from its DataContext. Tree selection changes flow one
 * way into SelectedQARating, while letter and digit keys jump to the next rating whose Shortcut
 * matches, wrapping to the top when no later match exists. The control also acts as a jump sink:
 * GetJumpTargets advertises the ratings tree and comments control, and SelectTargetAsync focuses
 * whichever one is named. Handler failures are logged through the shared trace source rather than
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.InScribe.ClipboardManagement;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Main;
using System.Linq;

namespace Solridex.InScribe.Controls
{
    public partial class QARatingsControl : UserControl, IJumpSubsystemSink
    {
        #region Fields

        /// <summary>
        /// Trace logging
        /// </summary>
        private TraceSource traceSource;

        #endregion

        #region Constructors

        public QARatingsControl()
        {
            traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);

            InitializeComponent();
            // Clipboard registration is deferred to Loaded and runs again each time the event is
            // raised.
            Loaded += QARatingsControlLoaded;
        }

        #endregion

        #region Event handlers

        private void QARatingsControlLoaded(object sender, RoutedEventArgs e)
        {
            ClipboardManager.RegisterClipboardEvents(this);
        }

        #endregion

        #region Constants

        /// <summary>
        /// Registered without metadata, so the value starts as null until a DataContext is
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty QARatingsControlViewModelProperty =
            DependencyProperty.Register(
                nameof(QARatingsControlViewModel),
                typeof(MainWindowViewModel),
                typeof(QARatingsControl));

        #endregion

        #region Properties

        public MainWindowViewModel QARatingsControlViewModel
        {
            get => (MainWindowViewModel)GetValue(QARatingsControlViewModelProperty);
            set => SetValue(QARatingsControlViewModelProperty, value);
        }

        #endregion

        #region Event handlers

        protected override void OnPropertyChanged(
            DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == DataContextProperty)
            {
                // The "as" cast means a DataContext of any other type clears the view model, which
                // turns every handler below into a no-op.
                QARatingsControlViewModel = DataContext as MainWindowViewModel;
            }
        }

        private void TreeView_SelectedItemChanged(
            object sender,
            RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                if (QARatingsControlViewModel != null)
                {
                    QARatingTreeViewModel newValue
                        = e.NewValue as QARatingTreeViewModel;

                    // A selected node that is not a QARatingTreeViewModel sets SelectedQARating to
                    // null.
                    QARatingsControlViewModel.SelectedQARating
                        = newValue;
                }
            }
            catch (Exception exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0,
                    "Exception in TreeView_SelectedItemChanged: {0}",
                    exception);
            }
        }

        private void treeRatings_PreviewKeyDown(
            object sender, KeyEventArgs e)
        {
            try
            {
                if (QARatingsControlViewModel != null)
                {
                    Key key = e.Key;

                    // Only unmodified keys are handled, so Ctrl or Alt combinations keep their
                    // usual meaning.
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        // Top-row digits only; numpad digits fall outside D0 to D9 and are not
                        // treated as shortcuts.
                        if (
                            (key >= Key.A && key <= Key.Z) ||
                            (key >= Key.D0 && key <= Key.D9))
                        {
                            KeyConverter kc = new KeyConverter();
                            // The key's text form is compared case-insensitively with each
                            // rating's Shortcut below, so pressing A matches a shortcut of "a".
                            string pressedKey = kc.ConvertToString(e.Key);

                            QARatingTreeViewModel? currentItem =
                                QARatingsControlViewModel.SelectedQARating;

                            QARatingViewModel? nextItem = null;

                            // Flattens the tree in display order, with each top-level rating
                            // followed by its direct children; deeper levels are not included.
                            List<QARatingTreeViewModel> currentRatings =
                                new List<QARatingTreeViewModel>();

                            foreach (var qaRating in
                                QARatingsControlViewModel.QARatings)
                            {
                                currentRatings.Add(qaRating);

                                foreach (var subQARating in qaRating.Items)
                                {
                                    currentRatings.Add(subQARating);
                                }
                            }

                            // Is the current item a feedback?  If so, use its
                            // parent.
                            if (currentItem != null && currentItem
                                is QAFeedbackRatingViewModel)
                            {
                                // Feedback items are replaced by their parent so the search starts
                                // from the rating that owns them; a null parent leaves no start
                                // point, and the search begins at the top.
                                currentItem = currentItem.Parent;
                            }

                            if (currentItem != null)
                            {
                                // IndexOf returns -1 if the item is not in the flattened list, in
                                // which case every item counts as "after" it.
                                int currentIndex =
                                    currentRatings.IndexOf(currentItem);
                                
                                // Takes the first matching rating after the current position. With
                                // [R1, S1 "A", R2, S2 "A"] and S1 selected at index 1, pressing A
                                // picks S2 at index 3.
                                nextItem = currentRatings
                                    .Where(i =>
                                        currentRatings.IndexOf(i) > currentIndex)
                                    .OfType<QARatingViewModel>()
                                    .Where(i => string.Equals(
                                        i.Shortcut,
                                        pressedKey,
                                        StringComparison.CurrentCultureIgnoreCase))
                                    .FirstOrDefault();
                            }
                            
                            // Wraps around: from S2 in the example no later match exists, so the
                            // first match in the whole list, S1, is chosen, and repeated presses
                            // cycle through the matches.
                            if (nextItem == null)
                            {
                                nextItem = currentRatings
                                    .OfType<QARatingViewModel>()
                                    .Where(i => string.Equals(
                                        i.Shortcut,
                                        pressedKey,
                                        StringComparison.CurrentCultureIgnoreCase))
                                    .FirstOrDefault();
                            }

                            // Selection is set both on the item and on the view model, so the tree
                            // highlight and SelectedQARating agree.
                            if (nextItem != null)
                            {
                                // Ensure the parent item is expanded to show
                                // the new item
                                nextItem.Parent.IsExpanded = true;
                                nextItem.IsSelected = true;

                                QARatingsControlViewModel.SelectedQARating
                                    = nextItem;
                            }

                            // The key is consumed whether or not a match was found, so the tree's
                            // own key handling does not also act on it.
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0,
                    "Exception in treeRatings_PreviewKeyDown: {0}", exception);

                // After a failure the key is released so normal processing can still see it.
                e.Handled = false;
            }
        }

        #endregion

        #region IJumpSubsystemSink implementation

        /// <inheritdoc />
        public IEnumerable<JumpTarget> GetJumpTargets()
        {
            // Two targets: R jumps to the ratings tree and C to the comments control; the names
            // here are the strings SelectTargetAsync switches on.
            return
            [
                new('R', "Ratings", treeRatings),
                new('C', "Comments", commentsControl)
            ];
        }

        /// <inheritdoc />
        public Task SelectTargetAsync(IEnumerable<string> identifierChain)
        {
            // Only the first identifier in the chain is used; any further entries are ignored.
            string? firstTarget = identifierChain.FirstOrDefault();
            if (firstTarget == null)
            {
                // An empty chain is a no-op that still returns a completed task.
                return Task.FromResult(0);
            }

            switch (firstTarget)
            {
                case "Ratings":
                    treeRatings.Focus();
                    // If nothing is selected yet, the first top-level rating is selected and
                    // expanded so keyboard focus lands on a real item.
                    if (QARatingsControlViewModel.SelectedQARating == null)
                    {
                        var item = QARatingsControlViewModel.QARatings.FirstOrDefault();
                        if (item != null)
                        {
                            item.IsSelected = true;
                            item.IsExpanded = true;
                            QARatingsControlViewModel.SelectedQARating = item;
                        }
                    }
                    break;
                case "Comments":
                    commentsControl.Focus();
                    break;
                default:
                    // The method is not async, so this exception is thrown directly to the caller
                    // rather than stored in a returned task.
                    throw new InvalidOperationException(
                        "Unexpected selection target: " + firstTarget);
            }
        
            return Task.FromResult(0);
        }

        #endregion
    }
}
