/*
 * Combines two to five flows into one flow of tuples; the four classes differ only in arity. Each
 * source gets a JoinedFlowMeter built with this flow and the source's position, and the meters'
 * Value properties supply the tuple elements. The join does not decide readiness itself: flags and
 * max change only through the IJoinedFlow members. OnFlagsChanged emits a fresh tuple while the
 * two are equal, and otherwise sends one stop until they match again.
 */
using System;

namespace Solridex.DataFlow.Flows
{
	public class JoinedFlow<T0, T1> : Flow<Tuple<T0, T1>>, IJoinedFlow
	{
		private FlowState state;

		private JoinedFlowMeter<T0> flowMeter0;
		private JoinedFlowMeter<T1> flowMeter1;

		/// <summary>
		/// Both start at 0 and are written only through the IJoinedFlow properties; the emit rule
		/// compares them for plain equality.
		/// </summary>
		private int flags = 0;
		private int max = 0;

		public JoinedFlow(IFlow<T0> flow0, IFlow<T1> flow1)
		{
			// The indexes 0 and 1 follow the order of the tuple elements Item1 and Item2.
			this.flowMeter0 = new JoinedFlowMeter<T0>(this, flow0, 0);
			this.flowMeter1 = new JoinedFlowMeter<T1>(this, flow1, 1);
		}

		/// <summary>
		/// Each meter is disposed and released before the base class's own teardown runs.
		/// </summary>
		protected override void Disposing()
		{
			this.flowMeter0.Dispose();
			this.flowMeter0 = null;
			this.flowMeter1.Dispose();
			this.flowMeter1 = null;

			base.Disposing();
		}

		int IJoinedFlow.Flags { get { return flags; } set { flags = value; } }
		int IJoinedFlow.Max { get { return max; } set { max = value; } }
		/// <summary>
		/// The whole tuple is rebuilt from every meter's current Value on each call, so an update
		/// from one source re-emits the held values of the others with it. While flags differs from
		/// max, repeated calls send only one stop.
		/// </summary>
		void IJoinedFlow.OnFlagsChanged()
		{
			if (this.flags == this.max)
			{
				state = FlowState.Flowing;
				OnFlowing(Tuple.Create(flowMeter0.Value, flowMeter1.Value));
			}
			else if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}
	}

	public class JoinedFlow<T0, T1, T2> : Flow<Tuple<T0, T1, T2>>, IJoinedFlow
	{
		private FlowState state;

		private JoinedFlowMeter<T0> flowMeter0;
		private JoinedFlowMeter<T1> flowMeter1;
		private JoinedFlowMeter<T2> flowMeter2;

		private int flags = 0;
		private int max = 0;

		public JoinedFlow(IFlow<T0> flow0, IFlow<T1> flow1, IFlow<T2> flow2)
		{
			// The indexes 0, 1 and 2 follow the order of the tuple elements Item1 to Item3.
			this.flowMeter0 = new JoinedFlowMeter<T0>(this, flow0, 0);
			this.flowMeter1 = new JoinedFlowMeter<T1>(this, flow1, 1);
			this.flowMeter2 = new JoinedFlowMeter<T2>(this, flow2, 2);
		}

		protected override void Disposing()
		{
			this.flowMeter0.Dispose();
			this.flowMeter0 = null;
			this.flowMeter1.Dispose();
			this.flowMeter1 = null;
			this.flowMeter2.Dispose();
			this.flowMeter2 = null;

			base.Disposing();
		}

		int IJoinedFlow.Flags { get { return flags; } set { flags = value; } }
		int IJoinedFlow.Max { get { return max; } set { max = value; } }
		/// <summary>
		/// The rule is the same as in the two-flow join, with a three-element tuple.
		/// </summary>
		void IJoinedFlow.OnFlagsChanged()
		{
			if (this.flags == this.max)
			{
				state = FlowState.Flowing;
				OnFlowing(Tuple.Create(flowMeter0.Value, flowMeter1.Value, flowMeter2.Value));
			}
			else if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}
	}

	public class JoinedFlow<T0, T1, T2, T3> : Flow<Tuple<T0, T1, T2, T3>>, IJoinedFlow
	{
		private FlowState state;

		private JoinedFlowMeter<T0> flowMeter0;
		private JoinedFlowMeter<T1> flowMeter1;
		private JoinedFlowMeter<T2> flowMeter2;
		private JoinedFlowMeter<T3> flowMeter3;

		private int flags = 0;
		private int max = 0;

		public JoinedFlow(IFlow<T0> flow0, IFlow<T1> flow1, IFlow<T2> flow2, IFlow<T3> flow3)
		{
			this.flowMeter0 = new JoinedFlowMeter<T0>(this, flow0, 0);
			this.flowMeter1 = new JoinedFlowMeter<T1>(this, flow1, 1);
			this.flowMeter2 = new JoinedFlowMeter<T2>(this, flow2, 2);
			this.flowMeter3 = new JoinedFlowMeter<T3>(this, flow3, 3);
		}

		protected override void Disposing()
		{
			this.flowMeter0.Dispose();
			this.flowMeter0 = null;
			this.flowMeter1.Dispose();
			this.flowMeter1 = null;
			this.flowMeter2.Dispose();
			this.flowMeter2 = null;
			this.flowMeter3.Dispose();
			this.flowMeter3 = null;

			base.Disposing();
		}

		int IJoinedFlow.Flags { get { return flags; } set { flags = value; } }
		int IJoinedFlow.Max { get { return max; } set { max = value; } }
		void IJoinedFlow.OnFlagsChanged()
		{
			// All four meter values are read again on each call, even when only one source has
			// changed.
			if (this.flags == this.max)
			{
				state = FlowState.Flowing;
				OnFlowing(Tuple.Create(flowMeter0.Value, flowMeter1.Value, flowMeter2.Value, flowMeter3.Value));
			}
			else if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}
	}

	public class JoinedFlow<T0, T1, T2, T3, T4> : Flow<System.Tuple<T0, T1, T2, T3, T4>>, IJoinedFlow
	{
		private FlowState state;

		private JoinedFlowMeter<T0> flowMeter0;
		private JoinedFlowMeter<T1> flowMeter1;
		private JoinedFlowMeter<T2> flowMeter2;
		private JoinedFlowMeter<T3> flowMeter3;
		private JoinedFlowMeter<T4> flowMeter4;

		private int flags = 0;
		private int max = 0;

		public JoinedFlow(IFlow<T0> flow0, IFlow<T1> flow1, IFlow<T2> flow2, IFlow<T3> flow3, IFlow<T4> flow4)
		{
			this.flowMeter0 = new JoinedFlowMeter<T0>(this, flow0, 0);
			this.flowMeter1 = new JoinedFlowMeter<T1>(this, flow1, 1);
			this.flowMeter2 = new JoinedFlowMeter<T2>(this, flow2, 2);
			this.flowMeter3 = new JoinedFlowMeter<T3>(this, flow3, 3);
			this.flowMeter4 = new JoinedFlowMeter<T4>(this, flow4, 4);
		}

		protected override void Disposing()
		{
			this.flowMeter0.Dispose();
			this.flowMeter0 = null;
			this.flowMeter1.Dispose();
			this.flowMeter1 = null;
			this.flowMeter2.Dispose();
			this.flowMeter2 = null;
			this.flowMeter3.Dispose();
			this.flowMeter3 = null;
			this.flowMeter4.Dispose();
			this.flowMeter4 = null;

			base.Disposing();
		}

		int IJoinedFlow.Flags { get { return flags; } set { flags = value; } }
		int IJoinedFlow.Max { get { return max; } set { max = value; } }
		/// <summary>
		/// When flags equals max, a change from any one of the five sources re-emits all five
		/// values.
		/// </summary>
		void IJoinedFlow.OnFlagsChanged()
		{
			if (this.flags == this.max)
			{
				state = FlowState.Flowing;
				OnFlowing(Tuple.Create(flowMeter0.Value, flowMeter1.Value, flowMeter2.Value, flowMeter3.Value, flowMeter4.Value));
			}
			else if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}
	}
}
