/*
 * Turns three WPF events into awaitable tasks: a DataContext change, an IsVisible change and the
 * Loaded event. Each method subscribes a handler that completes a TaskCompletionSource and ties
 * the cancellation token to cancelling that same source. It then awaits the task and removes the
 * handler in a finally block, whatever the outcome. A cancelled wait surfaces as an
 * OperationCanceledException, or its TaskCanceledException subtype, to the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Solridex.InScribe.Extensions
{
    public static class ControlExtensions
    {
        public static async Task WhenDataContextChangesAsync(this Control control, CancellationToken cancellationToken)
        {
            TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();

            DependencyPropertyChangedEventHandler handler = (sender, e) =>
            {
                if (e.Property.Name == "DataContext")
                {
                    // TrySetResult rather than SetResult, because the event can fire again before
                    // the handler is removed, or after cancellation has already completed the
                    // task; a second completion is then ignored instead of throwing.
                    taskCompletionSource.TrySetResult(true);
                }
            };

            // Disposing the registration on exit stops a later cancellation from reaching a task
            // that has already finished. With useSynchronizationContext false, TrySetCanceled runs
            // directly on whichever thread cancels.
            using (cancellationToken.Register(() => taskCompletionSource.TrySetCanceled(), useSynchronizationContext: false))
            {
                control.DataContextChanged += handler;

                try
                {
                    // Checked after subscribing, so a token that is already cancelled throws at
                    // once. Cancellation arriving later ends the await through the registered
                    // callback instead.
                    cancellationToken.ThrowIfCancellationRequested();

                    _ = await taskCompletionSource.Task;
                }
                finally
                {
                    // Runs on success, cancellation and exceptions alike, so the control never
                    // keeps a handler from a finished wait.
                    control.DataContextChanged -= handler;
                }
            }
        }

        /// <summary>
        /// Same pattern as the DataContext wait, but for any UIElement's IsVisible property.
        /// </summary>
        public static async Task WhenIsVisibleChangesAsync(this UIElement control, CancellationToken cancellationToken)
        {
            TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();

            DependencyPropertyChangedEventHandler handler = (sender, e) =>
            {
                if (e.Property.Name == "IsVisible")
                {
                    taskCompletionSource.TrySetResult(true);
                }
            };

            using (cancellationToken.Register(() => taskCompletionSource.TrySetCanceled(), useSynchronizationContext: false))
            {
                control.IsVisibleChanged += handler;

                try
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    _ = await taskCompletionSource.Task;
                }
                finally
                {
                    control.IsVisibleChanged -= handler;
                }
            }
        }

        public static async Task WhenLoadCompletedAsync(this FrameworkElement control, CancellationToken cancellationToken)
        {
            TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();

            RoutedEventHandler handler = (sender, e) =>
            {
                taskCompletionSource.TrySetResult(true);
            };

            using (cancellationToken.Register(() => taskCompletionSource.TrySetCanceled(), useSynchronizationContext: false))
            {
                control.Loaded += handler;

                try
                {
                    // The check comes after subscribing, so a Loaded event raised between
                    // subscribing and checking still completes the task. An element that is
                    // already loaded returns immediately without awaiting.
                    if (control.IsLoaded)
                    {
                        taskCompletionSource.TrySetResult(true);

                        return;
                    }

                    cancellationToken.ThrowIfCancellationRequested();

                    _ = await taskCompletionSource.Task;
                }
                finally
                {
                    control.Loaded -= handler;
                }
            }
        }
    }
}
