/*
 * Re-emits the source flow's latest collection each time that collection raises CollectionChanged,
 * so downstream receives the same instance again after every change. Only the current collection
 * keeps a handler: a new value, a stop and disposal each first unhook the previous one through
 * DetachCollectionChangedHandler.
 */
using System.Collections.Specialized;

namespace Solridex.DataFlow.Flows
{
	public class CollectionChangedFlow<T0> : Flow<T0>, IFlowMeter<T0>
		where T0 : INotifyCollectionChanged
    {
		private IFlow<T0> sourceFlow;
		private FlowState state = FlowState.Unknown;

		private bool hasSourceValue = false;
		private T0 sourceValue;

	    public CollectionChangedFlow(IFlow<T0> sourceFlow)
		{
			this.sourceFlow = sourceFlow;
			sourceFlow.Attach(this);
		}

		private void DetachCollectionChangedHandler()
		{
			if (hasSourceValue)
			{
				sourceValue.CollectionChanged -= sourceValue_CollectionChanged;
				sourceValue = default(T0);
				hasSourceValue = false;
			}
		}

		protected override void Disposing()
		{
			DetachCollectionChangedHandler();

			sourceFlow.Detach(this);
			sourceFlow = null;

			base.Disposing();
		}

		void IFlowMeter<T0>.Flowing(T0 value)
		{
			DetachCollectionChangedHandler();
			this.sourceValue = value;
			value.CollectionChanged += sourceValue_CollectionChanged;
			this.hasSourceValue = true;
			this.state = FlowState.Flowing;

			OnFlowing(value);
		}

		private void sourceValue_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			state = FlowState.Flowing;
			OnFlowing(sourceValue);
		}

		void IFlowMeter<T0>.Stopped()
		{
			DetachCollectionChangedHandler();

			// A repeated stop from the source is passed on only once.
			if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}
    }
}
