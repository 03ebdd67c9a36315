/*
 * Forwards non-null values from a source flow and turns a null value into a stop, so this flow
 * never emits null.
 */
namespace Solridex.DataFlow.Flows;

public class NotNullFlow<T> : Flow<T>, IFlowMeter<T> where T : class
{
    private IFlow<T> sourceFlow;
    private FlowState state;

    public NotNullFlow(IFlow<T> sourceFlow)
    {
        this.sourceFlow = sourceFlow;
        sourceFlow.Attach(this);
    }

    protected override void Disposing()
    {
        this.sourceFlow.Detach(this);
        this.sourceFlow = null;
        base.Disposing();
    }

    void IFlowMeter<T>.Flowing(T value)
    {
        if(value is not null)
        {
            this.state = FlowState.Flowing;
            this.OnFlowing(value);
        }
        else
        {
            // Consecutive nulls or stops raise OnStopped only once, and the next non-null value
            // resumes flowing.
            if(this.state == FlowState.Stopped)
            {
                return;
            }
            this.state = FlowState.Stopped;
            this.OnStopped();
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
