/*
 * Maps each value from a source flow through the select function and emits the result; stops from
 * the source are forwarded once.
 */
namespace Solridex.DataFlow.Flows;

#pragma warning disable S2955

public class SelectFlow<T0, T1> : Flow<T1>, IFlowMeter<T0>
{
    private IFlow<T0> sourceFlow;
    private Func<T0, T1> select;
    private FlowState state;

    public SelectFlow(IFlow<T0> sourceFlow, Func<T0, T1> select)
    {
        this.sourceFlow = sourceFlow;
        this.select = select;
        sourceFlow.Attach(this);
    }

    protected override void Disposing()
    {
        this.sourceFlow.Detach(this);
        this.sourceFlow = null;
        this.select = null;
        base.Disposing();
    }

    void IFlowMeter<T0>.Flowing(T0 value)
    {
        // Every source value is mapped and emitted, even when it maps to the same result as
        // before.
        this.state = FlowState.Flowing;
        this.OnFlowing(this.select(value));
    }

    void IFlowMeter<T0>.Stopped()
    {
        if(this.state == FlowState.Stopped)
        {
            return;
        }
        this.state = FlowState.Stopped;
        this.OnStopped();
    }
}
