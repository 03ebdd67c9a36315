/*
 * Emits how many of a set of boolean source flows are currently true. Each source gets a private
 * meter that remembers whether it is counted. Only a false-to-true change, a true-to-false change
 * or a stop while true moves the shared count, and every move is pushed through OnFlowing.
 * Disposing detaches all meters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solridex.DataFlow.Flows
{
	public class BooleanCountingFlow : Flow<int>
	{
		private List<CountingFlowMeter> flowMeters;
		private int count;

	    public BooleanCountingFlow(IFlow<bool>[] sourceFlows)
		{
			this.flowMeters = sourceFlows
				.Select(i => new CountingFlowMeter(this, i))
				.ToList();
		}

		protected override void Disposing()
		{
			flowMeters.ForEach(i => i.Dispose());
			flowMeters = null;

			base.Disposing();
		}

		private class CountingFlowMeter : IFlowMeter<bool>, IDisposable
		{
			private readonly BooleanCountingFlow parent;
			private IFlow<bool> sourceFlow;
			private bool isFlowing = false;

			public CountingFlowMeter(BooleanCountingFlow parent, IFlow<bool> sourceFlow)
			{
				this.parent = parent;
				sourceFlow.Attach(this);
				this.sourceFlow = sourceFlow;
			}

			public void Dispose()
			{
				sourceFlow.Detach(this);
				sourceFlow = null;
			}

			private void OnStop()
			{
				isFlowing = false;
				parent.count--;
				parent.OnFlowing(parent.count);
			}

			private void OnFlow()
			{
				isFlowing = true;
				parent.count++;
				parent.OnFlowing(parent.count);
			}

			/// <summary>
			/// A repeated true from the same source is not counted twice, so true, true from one
			/// source raises the count by 1 only once.
			/// </summary>
			void IFlowMeter<bool>.Flowing(bool value)
			{
				if (value)
				{
					if (!isFlowing)
					{
						OnFlow();
					}
				}
				else if (isFlowing)
				{
					OnStop();
				}
			}

			void IFlowMeter<bool>.Stopped()
			{
				if (isFlowing)
				{
					OnStop();
				}
			}
		}
	}
}
