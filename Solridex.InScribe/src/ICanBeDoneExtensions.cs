/*
 * Lets callers await an ICanBeDone object until it reports done or the token is cancelled.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;
using Solridex.Core;

namespace Solridex.InScribe;
public static class ICanBeDoneExtensions
{
    public static async Task WaitUntilDoneAsync(this ICanBeDone target, CancellationToken cancellationToken)
    {
        // The loop rechecks after every notification, because a change event alone does not prove
        // IsDone is true; the cast throws unless the target implements INotifyPropertyChanged.
        while (!target.IsDone && !cancellationToken.IsCancellationRequested)
        {
            await ((INotifyPropertyChanged)target).PropertyChangedAsync(nameof(target.IsDone), cancellationToken);
        }
    }
}
