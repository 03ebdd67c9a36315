/*
 * Adds WPF Window helpers that place a window relative to another window, run ShowDialog as a
 * task, await close or completion signals, and save or restore size, position and maximized state
 * through an IWindowState. The async helpers race a dialog's task against an ICanBeDone target, so
 * a dialog can be closed from code once the target finishes. UpdateWindowState captures the
 * current state and GetWindowstate wraps it in a new state object. SetWindowState reapplies a
 * saved state and accepts a saved rectangle only if it lies fully inside one screen's working
 * area.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Screen = System.Windows.Forms.Screen;

namespace Solridex.InScribe.Extensions
{
    public static class WindowExtensions
    {
        /// <summary>
        /// Only TopCenter is handled, and any other value leaves the window where it is. For
        /// example, with that.Left 100, that.Width 800 and window.Width 200, Left becomes 100 + 400
        /// - 100 = 400.
        /// </summary>
        public static void AlignToWindow(this Window window, Window that, AlignLocation alignLocation)
        {
            if(alignLocation == AlignLocation.TopCenter)
            {
                window.Top = that.Top;
                window.Left = that.Left + (that.Width / 2) - (window.Width / 2); 
            }
        }

        public static Task<bool?> ShowDialogAsync(this Window window)
        {
            // InvokeAsync queues ShowDialog on the window's dispatcher, so the task completes only
            // when the modal dialog closes, and it carries the DialogResult.
            return window.Dispatcher.InvokeAsync(window.ShowDialog).Task;
        }
        public static async Task<bool?> WhenClosedAsync(this Window window)
        {
            // The task resolves with the DialogResult read when Closed fires, and TrySetResult
            // ignores any repeated event. The handler is detached in finally once the result has
            // been observed.
            var dialogResultSource = new TaskCompletionSource<bool?>();
            EventHandler windowClosedEventHandler = (a, b) => { dialogResultSource.TrySetResult(window.DialogResult); };
            window.Closed += windowClosedEventHandler;

            try
            {
                return await dialogResultSource.Task;
            }
            finally
            {
                window.Closed -= windowClosedEventHandler;
            }
        }
        /// <summary>
        /// The method first waits for the dialog to close or for its visibility to change. If
        /// visibility changes first, it races the close against the target. If the target wins,
        /// DialogResult is set, which closes a dialog shown modally: true on success, false on
        /// cancellation. Other exceptions from the target propagate. If the dialog closes first,
        /// its result is returned and the target wait is left running.
        /// </summary>
        public static async Task<bool?> ShowDialogAsync(this Window window, ICanBeDone target, CancellationToken cancellationToken)
        {
            var showDialogTask = window.ShowDialogAsync();

            var targetWaitTask = target.WaitUntilDoneAsync(cancellationToken);
            var visibilityTask = window.WhenIsVisibleChangesAsync(cancellationToken);

            var windowShowTask = await Task.WhenAny(showDialogTask, visibilityTask);
            if (windowShowTask == visibilityTask)
            {
                // Awaiting here rethrows any fault or cancellation from the visibility wait before
                // the next race starts.
                await visibilityTask;

                // Check if this window is still showing (not hidden by another "thread" while processing the target)...
                var stillShowingTask = await Task.WhenAny(showDialogTask, targetWaitTask);
                if (stillShowingTask == targetWaitTask)
                {
                    // if the target is done before this window is manually closed, this window can and should be closed by this implementation
                    // (otherwise the ShowDialogAsync will continue to be open)
                    try
                    {
                        await targetWaitTask;
                        window.DialogResult = true;
                    }
                    catch (OperationCanceledException)
                    {
                        window.DialogResult = false;
                    }
                }
            }

            return await showDialogTask;

        }
        public static async Task WhenDataContextIsDoneAsync(this Window window, CancellationToken cancellationToken)
        {
            // The loop repeats while DataContext implements ICanBeDone. It ends when the target is
            // done, when the caller cancels, or when a new DataContext is not ICanBeDone. Each
            // race gets its own linked source, so the losing wait can be cancelled without
            // cancelling the caller's token.
            while (window.DataContext is ICanBeDone target)
            {
                using (var waitUntilDoneCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                using (var dataContextChangeCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                {
                    var doneTask = target.WaitUntilDoneAsync(waitUntilDoneCancellationTokenSource.Token);
                    var dataContextChangeTask = window.WhenDataContextChangesAsync(dataContextChangeCancellationTokenSource.Token);
                    var task = await Task.WhenAny(doneTask, dataContextChangeTask);

                    // This check runs before the winner is awaited, so caller cancellation ends
                    // the loop quietly instead of rethrowing a cancelled task.
                    if (cancellationToken.IsCancellationRequested) break;

                    if (task == doneTask)
                    {
                        // Awaiting rethrows any fault from the target before the change wait is
                        // cancelled.
                        await doneTask;
                        dataContextChangeCancellationTokenSource.Cancel();
                        break;
                    }
                    else
                    {
                        await dataContextChangeTask;
                        waitUntilDoneCancellationTokenSource.Cancel();
                    }
                }
            }
        }
        /// <summary>
        /// The method returns false if any saved coordinate is null. Fixed-size windows keep their
        /// current size. The rectangle is truncated to int and must fit fully within a single
        /// screen's working area. For example, left 1900 and width 200 on one 1920-wide screen
        /// reach 2100, so the method returns false.
        /// </summary>
        private static bool TrySetWindowPosition(this Window window, IWindowState windowState)
        {
            if (windowState.Left is not double left
                || windowState.Top is not double top
                || windowState.Height is not double height
                || windowState.Width is not double width)
            {
                return false;
            }

            if (window.ResizeMode is ResizeMode.NoResize or ResizeMode.CanMinimize)
            {
                height = window.Height;
                width = window.Width;
            }

            var window_scrin = new Rectangle()
            {
                X = (int)left,
                Y = (int)top,
                Height = (int)height,
                Width = (int)width

            };

            foreach (var screen in Screen.AllScreens)
            {
                Rectangle workingArea = screen.WorkingArea;
                if (workingArea.Contains(window_scrin))
                {
                    window.WindowStartupLocation = WindowStartupLocation.Manual;
                    window.Height = height;
                    window.Width = width;
                    window.Top = top;
                    window.Left = left;
                    return true;

                }

            }

            return false;
        }
        /// <summary>
        /// A maximized state is only flagged, and its size and position are not applied. Otherwise
        /// the saved bounds are restored, or the window falls back to centering on its owner or on
        /// the screen.
        /// </summary>
        public static void SetWindowState(this Window window, IWindowState windowState)
        {
            if (windowState.IsMaximized == true)
            {
                window.WindowState = WindowState.Maximized;
                return;
            }

            window.WindowState = WindowState.Normal;

            if (!window.TrySetWindowPosition(windowState))
            {
                if (window.Owner != null)
                    window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                else
                    window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            
        }
        public static void UpdateWindowState(this Window window, IWindowState windowState)
        {
            // Minimized has no case, so the stored values are left unchanged. Maximized clears the
            // coordinates, so a later restore falls back to centering.
            switch (window.WindowState)
            {
                case WindowState.Maximized:
                    windowState.IsMaximized = true;
                    windowState.Left = null;
                    windowState.Top = null;
                    windowState.Width = null;
                    windowState.Height = null;
                    break;
                case WindowState.Normal:
                    windowState.IsMaximized = false;
                    windowState.Left = window.Left;
                    windowState.Top = window.Top;
                    windowState.Width = window.Width;
                    windowState.Height = window.Height;
                    break;
            }
        }
        public static T GetWindowstate<T>(this Window window) where T : IWindowState, new()
        {
            // The new() constraint lets the state be created here and then filled from the window.
            var windowstate = new T();
            window.UpdateWindowState(windowstate);
            return windowstate;
        }
    }
}
