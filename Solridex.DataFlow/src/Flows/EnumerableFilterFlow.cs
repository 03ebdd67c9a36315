/*
 * Narrows each incoming sequence to the elements that a predicate accepts and emits them as an
 * array. A sequence with no matches stops the output instead of sending an empty array, and
 * repeated stops are sent once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solridex.DataFlow.Flows
{
	public class EnumerableFilterFlow<T> : Flow<T[]>, IFlowMeter<IEnumerable<T>>
	{
		private IFlow<IEnumerable<T>> sourceFlow;
		private Func<T, bool> filter;
		private FlowState state = FlowState.Unknown;

	    public EnumerableFilterFlow(IFlow<IEnumerable<T>> sourceFlow, Func<T, bool> filter)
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

		void IFlowMeter<IEnumerable<T>>.Flowing(IEnumerable<T> value)
		{
			// ToArray copies the matches, so the emitted array does not change if the source
			// sequence changes later.
			T[] match = value.Where(filter).ToArray();
			if (match.Length > 0)
			{
				state = FlowState.Flowing;
				OnFlowing(match);
			}
			else if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}

		void IFlowMeter<IEnumerable<T>>.Stopped()
		{
			if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}
	}
}
