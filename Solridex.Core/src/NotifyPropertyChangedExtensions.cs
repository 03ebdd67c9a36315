/*
 * Turns the next PropertyChanged notification for one property into an awaitable task that stays
 * subscribed only while it is awaited.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Core
{
    public static class NotifyPropertyChangedExtensions
    {
        /// <summary>
        /// Completes the next time the source raises PropertyChanged for propertyName (or for all properties);
        /// cancelled when the token is.
        /// </summary>
        public static async Task PropertyChangedAsync(this INotifyPropertyChanged source, string propertyName, CancellationToken cancellationToken)
        {
            // Continuations run asynchronously, so the awaiting code does not run inside the event
            // raiser's call.
            var changed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                // A null or empty name means all properties changed.
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == propertyName)
                    changed.TrySetResult();
            };
            source.PropertyChanged += handler;
            try
            {
                // An already-cancelled token cancels the task at once.
                using (cancellationToken.Register(() => changed.TrySetCanceled(cancellationToken)))
                    await changed.Task;
            }
            finally
            {
                // Unsubscribing here runs on both completion and cancellation.
                source.PropertyChanged -= handler;
            }
        }
    }
}
