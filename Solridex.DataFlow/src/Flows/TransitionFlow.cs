/*
 * Forwards a source value only when it differs from the last value emitted or when the flow was
 * not flowing; source stops are forwarded once.
 */
namespace Solridex.DataFlow.Flows;

public class TransitionFlow<T> : Flow<T>, IFlowMeter<T> where T: struct, IEquatable<T>
{
    private IFlow<T> sourceFlow;
    private FlowState state;
    private T lastValue;

    public TransitionFlow(IFlow<T> sourceFlow)
    {
        sourceFlow.Attach(this);
        this.sourceFlow = sourceFlow;
    }

    protected override void Disposing()
    {
        this.sourceFlow.Detach(this);
        this.sourceFlow = null;
        base.Disposing();
    }

    void IFlowMeter<T>.Flowing(T value)
    {
        // For example, source values 1, 1, 2 emit 1 and 2; after a stop, a 2 is emitted again.
        if(this.state != FlowState.Flowing || !this.lastValue.Equals(value))
        {
            this.lastValue = value;
            this.state = FlowState.Flowing;
            this.OnFlowing(value);
        }
    }

    void IFlowMeter<T>.Stopped()
    {
        if(this.state == FlowState.Stopped)
        {
            return;
        }
        this.state = FlowState.Stopped;
        this.OnStopped();
    }
}
