using System;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Editor.TelerikEx.Utils;

/// <summary>
/// One cancellable background run at a time: RunAsync starts the work with a fresh token,
/// Cancel signals the run in progress, CurrentTask is the run last started.
/// </summary>
internal class AsyncOperation<T>
{
    private CancellationTokenSource _cts;

    public Task<T> CurrentTask { get; private set; }

    public bool IsPending => CurrentTask != null && !CurrentTask.IsCompleted;

    public async Task<T> RunAsync(Func<CancellationToken, Task<T>> work)
    {
        var cts = new CancellationTokenSource();
        _cts = cts;
        var task = work(cts.Token);
        CurrentTask = task;
        try
        {
            return await task;
        }
        finally
        {
            if (_cts == cts)
            {
                _cts = null;
            }
            cts.Dispose();
        }
    }

    public void Cancel()
    {
        try
        {
            _cts?.Cancel();
        }
        catch (ObjectDisposedException)
        {
        }
    }
}
