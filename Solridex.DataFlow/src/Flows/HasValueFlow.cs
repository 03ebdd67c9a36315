/*
 * Unwraps a flow of nullable values: a value that HasValue flows as the underlying T, and null
 * acts like a source stop. Repeated nulls and stops collapse into one OnStopped, so 3, null, null,
 * 4 yields 3, stop, 4.
 */
namespace Solridex.DataFlow.Flows
{
	public class HasValueFlow<T> : Flow<T>, IFlowMeter<T?>
		where T : struct
    {
		private IFlow<T?> sourceFlow;
		private FlowState state = FlowState.Unknown;

		public HasValueFlow(IFlow<T?> sourceFlow)
		{
			this.sourceFlow = sourceFlow;
			sourceFlow.Attach(this);
		}

		protected override void Disposing()
		{
			sourceFlow.Detach(this);
			sourceFlow = null;

			base.Disposing();
		}

		void IFlowMeter<T?>.Flowing(T? value)
		{
			if (value.HasValue)
			{
				state = FlowState.Flowing;
				OnFlowing(value.Value);
			}
			else if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}

		void IFlowMeter<T?>.Stopped()
		{
			if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}
	}
}
