/*
 * Passes on source values that satisfy a predicate and turns a rejected value into a stop, so
 * downstream does not keep acting on the last accepted value. The state field makes a run of
 * rejections or source stops send only one OnStopped.
 */
using System;

namespace Solridex.DataFlow.Flows
{
	public class FilterFlow<T> : Flow<T>, IFlowMeter<T>
	{
		private IFlow<T> sourceFlow;
		private Func<T, bool> filter;
		private FlowState state = FlowState.Unknown;

	    public FilterFlow(IFlow<T> sourceFlow, Func<T, bool> filter)
		{
			this.sourceFlow = sourceFlow;
			this.filter = filter;
			sourceFlow.Attach(this);
		}

		protected override void Disposing()
		{
			sourceFlow.Detach(this);
			sourceFlow = null;
			filter = null;

			base.Disposing();
		}

		void IFlowMeter<T>.Flowing(T value)
		{
			if (filter(value))
			{
				state = FlowState.Flowing;
				OnFlowing(value);
			}
			else if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}

		void IFlowMeter<T>.Stopped()
		{
			if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}
	}
}
