/*
 * A per-source meter for a joined flow: it stores its source's last value, sets or clears bit
 * index in the joined flags, then asks the joined flow to re-evaluate.
 */
namespace Solridex.DataFlow.Flows;

#pragma warning disable S2955

internal class JoinedFlowMeter<T> : IFlowMeter<T>, IDisposable
{
    private readonly int index;
    private IJoinedFlow joinedFlow;
    private IFlow<T> flow;
    private bool isDisposed;

    public T Value { get; private set; }

    public JoinedFlowMeter(IJoinedFlow joinedFlow, IFlow<T> flow, int index)
    {
        this.joinedFlow = joinedFlow;
        this.index = index;
        joinedFlow.Max |= 1 << index;
        this.flow = flow;
        flow.Attach(this);
    }

    public void Dispose()
    {
        // Calls after the first one do nothing.
        if(this.isDisposed) { return; }
        this.flow.Detach(this);
        this.flow = null;
        this.joinedFlow = null;
        this.isDisposed = true;
    }

    void IFlowMeter<T>.Flowing(T value)
    {
        this.Value = value;
        this.joinedFlow.Flags |= 1 << index;
        this.joinedFlow.OnFlagsChanged();
    }

    void IFlowMeter<T>.Stopped()
    {
        // Value is kept and only the bit is cleared, so the joined flow stays stopped until this
        // source flows again.
        this.joinedFlow.Flags &= ~(1 << index);
        this.joinedFlow.OnFlagsChanged();
    }
}
