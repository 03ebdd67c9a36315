/*
 * Follows one property of the object that a source flow currently supplies. Each new source value
 * replaces the PropertyChanged subscription. The property is then read through the accessor and
 * emitted at once, and again on each change event with the matching name. A null source value or a
 * source stop removes the subscription and signals a stop once.
 */
using System.ComponentModel;

namespace Solridex.DataFlow.Flows;

#pragma warning disable S2955

public class PropertyChangedFlow<T0, T1> : Flow<T1>, IFlowMeter<T0> where T0 : INotifyPropertyChanged
{
    private readonly string propertyName;

    private IFlow<T0> sourceFlow;
    private Func<T0, T1> propertyAccessor;
    private FlowState state;
    /// <summary>
    /// Guards the unsubscribe, since sourceValue still holds the old object after a detach and
    /// holds the default value before the first one.
    /// </summary>
    private bool hasSourceValue;
    private T0 sourceValue;

    public PropertyChangedFlow(IFlow<T0> sourceFlow, string propertyName, Func<T0, T1> propertyAccessor)
    {
        this.sourceFlow = sourceFlow;
        this.propertyName = propertyName;
        this.propertyAccessor = propertyAccessor;
        this.hasSourceValue = false;
        sourceFlow.Attach(this);
    }

    private void DetachSourceValue()
    {
        if (hasSourceValue)
        {
            this.sourceValue.PropertyChanged -= this.SourceValue_PropertyChanged;
        }
        this.hasSourceValue = false;
    }

    protected override void Disposing()
    {
        DetachSourceValue();
        this.sourceFlow.Detach(this);
        this.sourceFlow = null;
        this.propertyAccessor = null;
        base.Disposing();
    }

    void IFlowMeter<T0>.Flowing(T0 value)
    {
        // The previous object is unsubscribed first, so events from at most one object reach this
        // flow.
        DetachSourceValue();
        if(value is not null)
        {
            this.hasSourceValue = true;
            this.sourceValue = value;
            this.sourceValue.PropertyChanged += this.SourceValue_PropertyChanged;
            this.OnSourceUpdated();
            return;
        }
        if(this.state == FlowState.Stopped)
        {
            return;
        }
        this.state = FlowState.Stopped;
        this.OnStopped();
    }

    void IFlowMeter<T0>.Stopped()
    {
        DetachSourceValue();
        if(this.state == FlowState.Stopped)
        {
            return;
        }
        this.state = FlowState.Stopped;
        this.OnStopped();
    }

    private void SourceValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // The names are compared by exact string equality, so events with any other name are
        // ignored.
        if(e.PropertyName != this.propertyName)
        {
            return;
        }
        this.OnSourceUpdated();
    }

    private void OnSourceUpdated()
    {
        this.state = FlowState.Flowing;
        var value = this.propertyAccessor.Invoke(this.sourceValue);
        this.OnFlowing(value);
    }
}
