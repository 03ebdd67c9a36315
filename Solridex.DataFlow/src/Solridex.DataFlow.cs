using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Windows.Input;

/// <summary>
/// WHAT IS IT?
/// Solridex.DataFlow is a library that extends .NET capabilities to better transform application data object models 
/// based on user inputs. This enables complex processing to be broken down into a network of simpler (smaller, faster)
/// processing steps. It occurred to me that a library that implements this concept could be very useful; 
/// further, the concept is easily extensible and flexible. 
/// </summary>
namespace Solridex.DataFlow {
	/// <summary>
	/// Helpers that hook plain delegates onto a flow, so callers can react to values and stops
	/// without writing an IFlowMeter class.
	/// </summary>
	public static class AttachExtensions {

		/// <summary>
		/// The returned object is already attached when this returns. Disposing it is the only way
		/// to detach it, so the caller must keep it for as long as the delegates should run.
		/// </summary>
		public static IDisposable Attach<T>(this IFlow<T> flow, Action<T> flowAction, Action stopAction)
			=> new DelegateFlowMeter<T>(flow, flowAction, stopAction);


		/// <summary>
		/// Adapts a pair of delegates to IFlowMeter. It holds the source flow so that Dispose can
		/// detach from the same flow it attached to.
		/// </summary>
		private class DelegateFlowMeter<T> : IFlowMeter<T>, IDisposable {

			IFlow<T> sourceFlow;

			Action<T> flowAction;

			Action stopAction;

			bool isDisposed;


			/// <summary>
			/// Initializes a new instance of the <see cref="DelegateFlowMeter<T>"/> class.
			/// </summary>
			/// <param name="sourceFlow">The source flow.</param>
			public DelegateFlowMeter(IFlow<T> sourceFlow, Action<T> flowAction, Action stopAction) {
				this.sourceFlow = sourceFlow;
				this.flowAction = flowAction;
				this.stopAction = stopAction;
				// Attaching last means every field is set before the flow can call Flowing or
				// Stopped on this instance.
				sourceFlow.Attach(this);
			}


			/// <summary>
			/// Releases unmanaged and - optionally - managed resources.
			/// </summary>
			public void Dispose() {
				// A second Dispose returns here, so Detach runs at most once per instance.
				if (isDisposed) return;
				// A disposed flow has already cleared its meters and rejects Detach.
				try { sourceFlow.Detach(this); } catch (InvalidOperationException) { }
				// Clearing the references lets the flow and the delegates be collected even if
				// this object is still held somewhere.
				sourceFlow = null;
				flowAction = null;
				stopAction = null;
				isDisposed = true;
			}


			/// <summary>
			/// Executed when a FlowChanged event occurs on the source flow.
			/// </summary>
			/// <param name="value">The flowing value.</param>
			public void Flowing(T value)
				=> flowAction(value);


			/// <summary>
			/// Executed when the source flow has stopped.
			/// </summary>
			public void Stopped()
				=> stopAction();
		}
	}
}

namespace Solridex.DataFlow {
	/// <summary>
	/// Builds ICommand objects whose CanExecute is true only while every input flow is flowing.
	/// Execute passes the latest value of each flow, in argument order.
	/// </summary>
	public static class CommandFactory {
		public static ICommand Create<T0>(
			IFlow<T0> flow0
			, Action<object, T0> action)
				=> new FlowCommand<T0>(
					flow0
					, action);


		/// <summary>
		/// This overload drops the command parameter, so the action receives only the flow values.
		/// The other overloads without an object argument do the same.
		/// </summary>
		public static ICommand Create<T0>(
			IFlow<T0> flow0
			, Action<T0> action)
				=> new FlowCommand<T0>(
					flow0
					, (_, t0) => action(t0));


		public static ICommand Create<T0, T1>(
			IFlow<T0> flow0
			, IFlow<T1> flow1
			, Action<object, T0, T1> action)
				=> new FlowCommand<T0, T1>(
					flow0
					, flow1
					, action);


		public static ICommand Create<T0, T1>(
			IFlow<T0> flow0
			, IFlow<T1> flow1
			, Action<T0, T1> action)
				=> new FlowCommand<T0, T1>(
					flow0
					, flow1
					, (o, t0, t1) => action(t0, t1));


		public static ICommand Create<T0, T1, T2>(
			IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, Action<object, T0, T1, T2> action)
				=> new FlowCommand<T0, T1, T2>(
					flow0
					, flow1
					, flow2
					, action);


		public static ICommand Create<T0, T1, T2>(
			IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, Action<T0, T1, T2> action)
				=> new FlowCommand<T0, T1, T2>(
					flow0
					, flow1
					, flow2
					, (o, t0, t1, t2) => action(t0, t1, t2));


		public static ICommand Create<T0, T1, T2, T3>(
			IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, IFlow<T3> flow3
			, Action<object, T0, T1, T2, T3> action)
				=> new FlowCommand<T0, T1, T2, T3>(
					flow0
					, flow1
					, flow2
					, flow3
					, action);


		public static ICommand Create<T0, T1, T2, T3>(
			IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, IFlow<T3> flow3
			, Action<T0, T1, T2, T3> action)
				=> new FlowCommand<T0, T1, T2, T3>(
					flow0
					, flow1
					, flow2
					, flow3
					, (o, t0, t1, t2, t3) => action(t0, t1, t2, t3));


		public static ICommand Create<T0, T1, T2, T3, T4>(
			IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, IFlow<T3> flow3
			, IFlow<T4> flow4
			, Action<object, T0, T1, T2, T3, T4> action)
				=> new FlowCommand<T0, T1, T2, T3, T4>(
					flow0
					, flow1
					, flow2
					, flow3
					, flow4
					, action);


		public static ICommand Create<T0, T1, T2, T3, T4>(
			IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, IFlow<T3> flow3
			, IFlow<T4> flow4
			, Action<T0, T1, T2, T3, T4> action)
				=> new FlowCommand<T0, T1, T2, T3, T4>(
					flow0
					, flow1
					, flow2
					, flow3
					, flow4
					, (o, t0, t1, t2, t3, t4) => action(t0, t1, t2, t3, t4));


		public static ICommand Create<T0, T1, T2, T3, T4, T5>(
			IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, IFlow<T3> flow3
			, IFlow<T4> flow4
			, IFlow<T5> flow5
			, Action<object, T0, T1, T2, T3, T4, T5> action)
				=> new FlowCommand<T0, T1, T2, T3, T4, T5>(
					flow0
					, flow1
					, flow2
					, flow3
					, flow4
					, flow5
					, action);


		public static ICommand Create<T0, T1, T2, T3, T4, T5>(
			IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, IFlow<T3> flow3
			, IFlow<T4> flow4
			, IFlow<T5> flow5
			, Action<T0, T1, T2, T3, T4, T5> action)
				=> new FlowCommand<T0, T1, T2, T3, T4, T5>(
					flow0
					, flow1
					, flow2
					, flow3
					, flow4
					, flow5
					, (o, t0, t1, t2, t3, t4, t5) => action(t0, t1, t2, t3, t4, t5));


		public static ICommand Create<T0, T1, T2, T3, T4, T5, T6>(
			  IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, IFlow<T3> flow3
			, IFlow<T4> flow4
			, IFlow<T5> flow5
			, IFlow<T6> flow6
			, Action<object, T0, T1, T2, T3, T4, T5, T6> action)
				=> new FlowCommand<T0, T1, T2, T3, T4, T5, T6>(
					flow0
					, flow1
					, flow2
					, flow3
					, flow4
					, flow5
					, flow6
					, action);


		public static ICommand Create<T0, T1, T2, T3, T4, T5, T6>(
			  IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, IFlow<T3> flow3
			, IFlow<T4> flow4
			, IFlow<T5> flow5
			, IFlow<T6> flow6
			, Action<T0, T1, T2, T3, T4, T5, T6> action)
				=> new FlowCommand<T0, T1, T2, T3, T4, T5, T6>(
					flow0
					, flow1
					, flow2
					, flow3
					, flow4
					, flow5
					, flow6
					, (o, t0, t1, t2, t3, t4, t5, t6) => action(t0, t1, t2, t3, t4, t5, t6));


		public static ICommand Create<T0, T1, T2, T3, T4, T5, T6, T7>(
			  IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, IFlow<T3> flow3
			, IFlow<T4> flow4
			, IFlow<T5> flow5
			, IFlow<T6> flow6
			, IFlow<T7> flow7
			, Action<object, T0, T1, T2, T3, T4, T5, T6, T7> action)
				=> new FlowCommand<T0, T1, T2, T3, T4, T5, T6, T7>(
					flow0
					, flow1
					, flow2
					, flow3
					, flow4
					, flow5
					, flow6
					, flow7
					, action);


		public static ICommand Create<T0, T1, T2, T3, T4, T5, T6, T7>(
			  IFlow<T0> flow0
			, IFlow<T1> flow1
			, IFlow<T2> flow2
			, IFlow<T3> flow3
			, IFlow<T4> flow4
			, IFlow<T5> flow5
			, IFlow<T6> flow6
			, IFlow<T7> flow7
			, Action<T0, T1, T2, T3, T4, T5, T6, T7> action)
				=> new FlowCommand<T0, T1, T2, T3, T4, T5, T6, T7>(
					  flow0
					, flow1
					, flow2
					, flow3
					, flow4
					, flow5
					, flow6
					, flow7
					, (o, t0, t1, t2, t3, t4, t5, t6, t7) => action(t0, t1, t2, t3, t4, t5, t6, t7));



		/// <summary>
		/// Provides the base implementation of the <see cref="ICommand"/> interface.
		/// </summary>
		private abstract class FlowCommand : ICommand {

			/// <summary>
			/// Bitmask of the input flows that are currently flowing. Bit n belongs to the flow
			/// created with index n.
			/// </summary>
			public int Flags = 0;


			/// <summary>
			/// Bitmask with one bit set per input flow, filled in by the FlowMeter constructors.
			/// For three flows this is 0b111 = 7, so the command becomes executable only when Flags
			/// also reaches 7.
			/// </summary>
			public int Max;


			/// <summary>
			/// The last executability state that was reported. OnFlagsChanged compares against it
			/// so that CanExecuteChanged fires only on a real change.
			/// </summary>
			bool canExecute;


			/// <summary>
			/// When overridden, called when the command is executed.
			/// </summary>
			/// <param name="parameter">The parameter to use in the command processing.</param>
			protected abstract void OnExecute(object parameter);


			/// <summary>
			/// Occurs when changes occur that affect whether or not the command should execute.
			/// </summary>
			public event EventHandler CanExecuteChanged;


			/// <summary>
			/// Fires the <see cref="CanExecuteChanged"/> event.
			/// </summary>
			private void OnCanExecuteChanged()
				=> CanExecuteChanged?.Invoke(this, EventArgs.Empty);


			/// <summary>
			/// Defines the method that determines whether the command can execute in its current state.
			/// </summary>
			/// <param name="parameter">Data used by the command. If the command does not require data to be passed,
			/// this object can be set to <c>null</c>.</param>
			/// <returns><c>true</c> if this command can be executed; otherwise, <c>false</c>.</returns>
			public bool CanExecute(object parameter) 
				=> Flags == Max;


			/// <summary>
			/// Defines the method to be called when the command is invoked.
			/// </summary>
			/// <param name="parameter">Data used by the command. If the command does not require data to be passed,
			/// this object can be set to <c>null</c>.</param>
			public void Execute(object parameter) {
				// This repeats the CanExecute test, because a caller may invoke Execute without
				// checking CanExecute first. The action never runs with a value from a flow that
				// has stopped or has never flowed.
				if (Flags != Max) return;
				OnExecute(parameter);
			}


			/// <summary>
			/// Called when one of the flows change state between started/stopped.
			/// </summary>
			private void OnFlagsChanged() {
				// The event fires only when the state crosses between executable and not. A flow
				// that sends a new value while all flows are already active sets no new bit and
				// raises no event.
				if (canExecute) {
					if (Flags != Max) {
						canExecute = false;
						OnCanExecuteChanged();
					}
				}
				else {
					if (Flags == Max) {
						canExecute = true;
						OnCanExecuteChanged();
					}
				}
			}



			/// <summary>
			/// Generic flow handler
			/// </summary>
			protected class FlowMeter<T> : IFlowMeter<T> {

				/// <summary>
				/// Each meter owns one bit of its command's masks and holds the most recent value
				/// from its flow.
				/// </summary>
				readonly FlowCommand flowCommand;

				readonly int index;

				public T value; // value of the flow


				/// <summary>
				/// Initializes a new instance of the <see cref="FlowMeter"/> class.
				/// </summary>
				/// <param name="flowCommand">The flow command.</param>
				/// <param name="flow">The flow.</param>
				/// <param name="index">The index.</param>
				public FlowMeter(FlowCommand flowCommand, IFlow<T> flow, int index) {
					this.flowCommand = flowCommand;
					this.index = index;
					// The bit is added to Max before attaching, so a flow that delivers a value
					// during Attach already finds its bit counted in the target mask.
					flowCommand.Max |= (1 << index);
					flow.Attach(this);
				}


				/// <summary>
				/// Executed by the <see cref="IFlow<T>"/> when it is changed.
				/// </summary>
				/// <param name="value">The value.</param>
				void IFlowMeter<T>.Flowing(T value) {
					// The value is stored before the bit is set. A CanExecuteChanged handler that
					// executes the command immediately therefore sees this value.
					this.value = value;
					flowCommand.Flags |= (1 << index);
					flowCommand.OnFlagsChanged();
				}


				/// <summary>
				/// Executed by the <see cref="IFlow<T>"/> when it has stopped.
				/// </summary>
				void IFlowMeter<T>.Stopped() {
					// Only the flag is cleared and the old value stays stored. Execute will not
					// use it until the flow delivers a new value, because the bit stays clear
					// until then.
					flowCommand.Flags &= ~(1 << index);
					flowCommand.OnFlagsChanged();
				}
			}
		}


		private class FlowCommand<T0> : FlowCommand {

			readonly Action<object, T0> action;

			FlowMeter<T0> flowMeter0;

			public FlowCommand(
				IFlow<T0> flow0
				, Action<object, T0> action
				) {
				this.action = action;
				// The index given to each meter must match the position of its value in OnExecute,
				// or the action receives values in the wrong slots.
				flowMeter0 = new FlowMeter<T0>(this, flow0, 0);
			}


			protected override void OnExecute(object parameter) 
				=> action.Invoke(parameter, flowMeter0.value);
		}


		/// <summary>
		/// A command that works with 2 flows.
		/// </summary>
		private class FlowCommand<T0, T1> : FlowCommand {

			readonly Action<object, T0, T1> action;

			FlowMeter<T0> flowMeter0;

			FlowMeter<T1> flowMeter1;


			public FlowCommand(
				IFlow<T0> flow0
				, IFlow<T1> flow1
				, Action<object, T0, T1> action
				) {
				this.action = action;
				// The indexes 0 and 1 must be distinct so that each flow gets its own bit. Each
				// constructor with more flows follows the same pattern with the next index.
				flowMeter0 = new FlowMeter<T0>(this, flow0, 0);
				flowMeter1 = new FlowMeter<T1>(this, flow1, 1);
			}


			protected override void OnExecute(object parameter) 
				=> action.Invoke(parameter, flowMeter0.value, flowMeter1.value);
		}


		/// <summary>
		/// A command that works with 3 flows.
		/// </summary>
		private class FlowCommand<T0, T1, T2> : FlowCommand {

			readonly Action<object, T0, T1, T2> action;

			FlowMeter<T0> flowMeter0;

			FlowMeter<T1> flowMeter1;

			FlowMeter<T2> flowMeter2;


			public FlowCommand(
				IFlow<T0> flow0
				, IFlow<T1> flow1
				, IFlow<T2> flow2
				, Action<object, T0, T1, T2> action
				) {
				this.action = action;
				flowMeter0 = new FlowMeter<T0>(this, flow0, 0);
				flowMeter1 = new FlowMeter<T1>(this, flow1, 1);
				flowMeter2 = new FlowMeter<T2>(this, flow2, 2);
			}


			protected override void OnExecute(object parameter)
				=> action(parameter, flowMeter0.value, flowMeter1.value, flowMeter2.value);
		}



		/// <summary>
		/// A command that works with 4 flows.
		/// </summary>
		private class FlowCommand<T0, T1, T2, T3> : FlowCommand {

			readonly Action<object, T0, T1, T2, T3> action;

			FlowMeter<T0> flowMeter0;

			FlowMeter<T1> flowMeter1;

			FlowMeter<T2> flowMeter2;

			FlowMeter<T3> flowMeter3;


			public FlowCommand(
				IFlow<T0> flow0
				, IFlow<T1> flow1
				, IFlow<T2> flow2
				, IFlow<T3> flow3
				, Action<object, T0, T1, T2, T3> action
				) {
				this.action = action;
				flowMeter0 = new FlowMeter<T0>(this, flow0, 0);
				flowMeter1 = new FlowMeter<T1>(this, flow1, 1);
				flowMeter2 = new FlowMeter<T2>(this, flow2, 2);
				flowMeter3 = new FlowMeter<T3>(this, flow3, 3);
			}


			protected override void OnExecute(object parameter) 
				=> action(parameter, flowMeter0.value, flowMeter1.value, flowMeter2.value, flowMeter3.value);
		}


		/// <summary>
		/// A command that works with 5 flows.
		/// </summary>
		private class FlowCommand<T0, T1, T2, T3, T4> : FlowCommand {

			readonly Action<object, T0, T1, T2, T3, T4> action;

			FlowMeter<T0> flowMeter0;

			FlowMeter<T1> flowMeter1;

			FlowMeter<T2> flowMeter2;

			FlowMeter<T3> flowMeter3;

			FlowMeter<T4> flowMeter4;


			public FlowCommand(
				IFlow<T0> flow0
				, IFlow<T1> flow1
				, IFlow<T2> flow2
				, IFlow<T3> flow3
				, IFlow<T4> flow4
				, Action<object, T0, T1, T2, T3, T4> action
				) {
				this.action = action;
				flowMeter0 = new FlowMeter<T0>(this, flow0, 0);
				flowMeter1 = new FlowMeter<T1>(this, flow1, 1);
				flowMeter2 = new FlowMeter<T2>(this, flow2, 2);
				flowMeter3 = new FlowMeter<T3>(this, flow3, 3);
				flowMeter4 = new FlowMeter<T4>(this, flow4, 4);
			}


			protected override void OnExecute(object parameter) 
				=> action(parameter, flowMeter0.value, flowMeter1.value, flowMeter2.value, flowMeter3.value, flowMeter4.value);
		}


		/// <summary>
		/// A command that works with 6 flows.
		/// </summary>
		private class FlowCommand<T0, T1, T2, T3, T4, T5> : FlowCommand {

			readonly Action<object, T0, T1, T2, T3, T4, T5> action;

			FlowMeter<T0> flowMeter0;

			FlowMeter<T1> flowMeter1;

			FlowMeter<T2> flowMeter2;

			FlowMeter<T3> flowMeter3;

			FlowMeter<T4> flowMeter4;

			FlowMeter<T5> flowMeter5;


			public FlowCommand(
				IFlow<T0> flow0
				, IFlow<T1> flow1
				, IFlow<T2> flow2
				, IFlow<T3> flow3
				, IFlow<T4> flow4
				, IFlow<T5> flow5
				, Action<object, T0, T1, T2, T3, T4, T5> action
				) {
				this.action = action;
				flowMeter0 = new FlowMeter<T0>(this, flow0, 0);
				flowMeter1 = new FlowMeter<T1>(this, flow1, 1);
				flowMeter2 = new FlowMeter<T2>(this, flow2, 2);
				flowMeter3 = new FlowMeter<T3>(this, flow3, 3);
				flowMeter4 = new FlowMeter<T4>(this, flow4, 4);
				flowMeter5 = new FlowMeter<T5>(this, flow5, 5);
			}


			protected override void OnExecute(object parameter) 
				=> action.Invoke(parameter, flowMeter0.value, flowMeter1.value, flowMeter2.value, flowMeter3.value, flowMeter4.value, flowMeter5.value);
		}



		/// <summary>
		/// A command that works with 7 flows.
		/// </summary>
		private class FlowCommand<T0, T1, T2, T3, T4, T5, T6> : FlowCommand {

			readonly Action<object, T0, T1, T2, T3, T4, T5, T6> action;

			FlowMeter<T0> flowMeter0;

			FlowMeter<T1> flowMeter1;

			FlowMeter<T2> flowMeter2;

			FlowMeter<T3> flowMeter3;

			FlowMeter<T4> flowMeter4;

			FlowMeter<T5> flowMeter5;

			FlowMeter<T6> flowMeter6;


			public FlowCommand(
				IFlow<T0> flow0
				, IFlow<T1> flow1
				, IFlow<T2> flow2
				, IFlow<T3> flow3
				, IFlow<T4> flow4
				, IFlow<T5> flow5
				, IFlow<T6> flow6
				, Action<object, T0, T1, T2, T3, T4, T5, T6> action
				) {
				this.action = action;
				flowMeter0 = new FlowMeter<T0>(this, flow0, 0);
				flowMeter1 = new FlowMeter<T1>(this, flow1, 1);
				flowMeter2 = new FlowMeter<T2>(this, flow2, 2);
				flowMeter3 = new FlowMeter<T3>(this, flow3, 3);
				flowMeter4 = new FlowMeter<T4>(this, flow4, 4);
				flowMeter5 = new FlowMeter<T5>(this, flow5, 5);
				flowMeter6 = new FlowMeter<T6>(this, flow6, 6);
			}


			protected override void OnExecute(object parameter) 
				=> action.Invoke(parameter, flowMeter0.value, flowMeter1.value, flowMeter2.value, flowMeter3.value, flowMeter4.value, flowMeter5.value, flowMeter6.value);
		}



		/// <summary>
		/// A command that works with 8 flows.
		/// </summary>
		private class FlowCommand<T0, T1, T2, T3, T4, T5, T6, T7> : FlowCommand {

			readonly Action<object, T0, T1, T2, T3, T4, T5, T6, T7> action;

			FlowMeter<T0> flowMeter0;

			FlowMeter<T1> flowMeter1;

			FlowMeter<T2> flowMeter2;

			FlowMeter<T3> flowMeter3;

			FlowMeter<T4> flowMeter4;

			FlowMeter<T5> flowMeter5;

			FlowMeter<T6> flowMeter6;

			FlowMeter<T7> flowMeter7;


			public FlowCommand(
				IFlow<T0> flow0
				, IFlow<T1> flow1
				, IFlow<T2> flow2
				, IFlow<T3> flow3
				, IFlow<T4> flow4
				, IFlow<T5> flow5
				, IFlow<T6> flow6
				, IFlow<T7> flow7
				, Action<object, T0, T1, T2, T3, T4, T5, T6, T7> action
				) {
				this.action = action;
				flowMeter0 = new FlowMeter<T0>(this, flow0, 0);
				flowMeter1 = new FlowMeter<T1>(this, flow1, 1);
				flowMeter2 = new FlowMeter<T2>(this, flow2, 2);
				flowMeter3 = new FlowMeter<T3>(this, flow3, 3);
				flowMeter4 = new FlowMeter<T4>(this, flow4, 4);
				flowMeter5 = new FlowMeter<T5>(this, flow5, 5);
				flowMeter6 = new FlowMeter<T6>(this, flow6, 6);
				flowMeter7 = new FlowMeter<T7>(this, flow7, 7);
			}


			protected override void OnExecute(object parameter) 
				=> action.Invoke(parameter, flowMeter0.value, flowMeter1.value, flowMeter2.value, flowMeter3.value, flowMeter4.value, flowMeter5.value, flowMeter6.value, flowMeter7.value);
		}
	}
}


namespace Solridex.DataFlow {


	/// <summary>
	/// A source of source of dataflow event notifications.
	/// </summary>
	public abstract class Flow<T> : IFlow<T>, IDisposable {

		bool isDisposed;

		/// <summary>
		/// A HashSet keeps each meter at most once, so attaching the same meter twice still
		/// notifies it only once per event.
		/// </summary>
		HashSet<IFlowMeter<T>> meters;

		protected Flow() {
			isDisposed = false;
			meters = new HashSet<IFlowMeter<T>>();
		}


		public void Attach(IFlowMeter<T> meter) {
			// Once a flow is disposed it no longer notifies anyone, so attaching or detaching
			// after that is rejected instead of silently doing nothing.
			if (isDisposed) throw new InvalidOperationException("Not permitted on a disposed Flow object");
			// Attaching a meter that is already present does nothing.
			if (!meters.Contains(meter))
				meters.Add(meter);
		}


		public void Detach(IFlowMeter<T> meter) {
			if (isDisposed) throw new InvalidOperationException("Not permitted on a disposed Flow object");
			meters.Remove(meter);
		}


		protected void OnFlowing(T value) 
			=> meters.ToList().ForEach(i => i.Flowing(value));


		protected void OnStopped()
			=> meters.ToList().ForEach(i => i.Stopped());


		public void Dispose() {
			if (isDisposed) return;
			// Disposing runs first so a derived class can unhook its own sources before meters are
			// told the flow has stopped. Meters then receive Stopped while they are still
			// attached, and only after that is the set cleared.
			Disposing();
			OnStopped();
			meters.Clear();
			// The flag is set last, so Attach and Detach still work for meters that are called
			// during Disposing and OnStopped.
			isDisposed = true;
		}


		/// <summary>
		/// Override point for releasing subscriptions a derived flow holds. It runs once, before
		/// meters are notified of the stop.
		/// </summary>
		protected virtual void Disposing() { 
		
		}
	}


	public static class FlowFactory {


		/// <summary>
		/// The count is captured when the flow is built. With three flows, the result is true only
		/// when the counting flow reports 3. Transitions passes on only changes in the result.
		/// </summary>
		public static IFlow<bool> AllTrue(params IFlow<bool>[] flows) {
			var count = flows.Length;
			return new Flows.BooleanCountingFlow(flows)
				.Select(i => i == count)
				.Transitions();
		}


		/// <summary>
		/// True while at least one input counts as true, meaning the count is non-zero. Transitions
		/// suppresses repeats of the same result.
		/// </summary>
		public static IFlow<bool> AnyTrue(params IFlow<bool>[] flows) 
			=> new Flows.BooleanCountingFlow(flows)
				.Select(i => i != 0)
				.Transitions();


		public static IFlow<Tuple<T0, T1>> Join<T0, T1>(IFlow<T0> flow0, IFlow<T1> flow1)
			=> new Flows.JoinedFlow<T0, T1>(flow0, flow1);


		public static IFlow<Tuple<T0, T1, T2>> Join<T0, T1, T2>(IFlow<T0> flow0, IFlow<T1> flow1, IFlow<T2> flow2)
			=> new Flows.JoinedFlow<T0, T1, T2>(flow0, flow1, flow2);


		public static IFlow<Tuple<T0, T1, T2, T3>> Join<T0, T1, T2, T3>(IFlow<T0> flow0, IFlow<T1> flow1, IFlow<T2> flow2, IFlow<T3> flow3)
			=> new Flows.JoinedFlow<T0, T1, T2, T3>(flow0, flow1, flow2, flow3);


		public static IFlow<Tuple<T0, T1, T2, T3, T4>> Join<T0, T1, T2, T3, T4>(IFlow<T0> flow0, IFlow<T1> flow1, IFlow<T2> flow2, IFlow<T3> flow3, IFlow<T4> flow4)
			=> new Flows.JoinedFlow<T0, T1, T2, T3, T4>(flow0, flow1, flow2, flow3, flow4);


		public static IFlow<Tuple<T0, T1, T2, T3, T4, T5>> Join<T0, T1, T2, T3, T4, T5>(IFlow<T0> flow0, IFlow<T1> flow1, IFlow<T2> flow2, IFlow<T3> flow3, IFlow<T4> flow4, IFlow<T5> flow5)
			=> new Flows.JoinedFlow<T0, T1, T2, T3, T4, T5>(flow0, flow1, flow2, flow3, flow4, flow5);


		public static IFlow<Tuple<T0, T1, T2, T3, T4, T5, T6>> Join<T0, T1, T2, T3, T4, T5, T6>(IFlow<T0> flow0, IFlow<T1> flow1, IFlow<T2> flow2, IFlow<T3> flow3, IFlow<T4> flow4, IFlow<T5> flow5, IFlow<T6> flow6)
			=> new Flows.JoinedFlow<T0, T1, T2, T3, T4, T5, T6>(flow0, flow1, flow2, flow3, flow4, flow5, flow6);

	}



	public static class FlowFactoryConvenienceExtensions {


		/// <summary>
		/// This flows only while the nullable has a value that equals the one given. Any other
		/// value is filtered out.
		/// </summary>
		public static IFlow<T> HasValue<T>(this IFlow<T?> sourceFlow, T value) where T : struct, IEquatable<T>
			=> sourceFlow.HasValue().Filter(i => value.Equals(i));

		public static IFlow<bool> IsTrue(this IFlow<bool> sourceFlow)
			=> sourceFlow.Filter(i => i);

		public static IFlow<bool> IsFalse(this IFlow<bool> sourceFlow)
			=> sourceFlow.Filter(i => !i);

		/// <summary>
		/// Null and "" both pass this filter, because string.IsNullOrEmpty treats them alike.
		/// </summary>
		public static IFlow<string> IsNullOrEmpty(this IFlow<string> sourceFlow)
			=> sourceFlow.Filter(i => string.IsNullOrEmpty(i));

		public static IFlow<string> IsNotNullOrEmpty(this IFlow<string> sourceFlow)
			=> sourceFlow.Filter(i => !string.IsNullOrEmpty(i));
	}
}
namespace Solridex.DataFlow {


	public static class FlowFactoryExtensions {


		/// <summary>
		/// propertyName tells this flow which PropertyChanged notifications to react to, and
		/// propertyAccessor reads the value. The two must refer to the same property.
		/// </summary>
		public static IFlow<T1> Property<T0, T1>(this IFlow<T0> sourceFlow, string propertyName, Func<T0, T1> propertyAccessor) where T0 : INotifyPropertyChanged
			=> new Flows.PropertyChangedFlow<T0, T1>(sourceFlow, propertyName, propertyAccessor);


		public static IFlow<T> NotNull<T>(this IFlow<T> sourceFlow) where T : class
			=> new Flows.NotNullFlow<T>(sourceFlow);


		/// <summary>
		/// This unwraps a nullable flow into a flow of the underlying struct type.
		/// </summary>
		public static IFlow<T> HasValue<T>(this IFlow<T?> sourceFlow) where T : struct
			=> new Flows.HasValueFlow<T>(sourceFlow);


		/// <summary>
		/// Creates a source flow containing output results of a filter function. Note that the filter function
		/// is invoked whenever the source flows or values change, so the filter function should execute quickly.
		/// </summary>
		/// <param name="sourceFlow">The source flow.</param>
		/// <param name="filter">The filter function.</param>
		/// <returns>An <see cref="IFlow{T}"/> instance.</returns>
		public static IFlow<T> Filter<T>(this IFlow<T> sourceFlow, Func<T, bool> filter)
			=> new Flows.FilterFlow<T>(sourceFlow, filter);


		/// <summary>
		/// Creates a source flow containing the items found in a enumerable flow.
		/// </summary>
		/// <param name="sourceFlow">The source flow.</param>
		/// <param name="filter">The filter function.</param>
		/// <returns>An <see cref="IFlow{T}"/> instance.</returns>
		public static IFlow<T[]> FilterItems<T>(this IFlow<IEnumerable<T>> sourceFlow, Func<T, bool> filter)
			=> new Flows.EnumerableFilterFlow<T>(sourceFlow, filter);


		/// <summary>
		/// Creates a source flow containing a value that indicates whether or not a collection's
		/// content has changed. 
		/// </summary>
		/// <typeparam name="T">The type of <paramref name="sourceFlow"/>.</typeparam>
		/// <param name="sourceFlow">The source flow.</param>
		/// <returns>An <see cref="IFlow{T}"/> instance.</returns>
		public static IFlow<T> CollectionChanged<T>(this IFlow<T> sourceFlow) where T : INotifyCollectionChanged
			=> new Flows.CollectionChangedFlow<T>(sourceFlow);


		/// <summary>
		/// Creates a source flow containing a collection of results from a performing a filter function on
		/// each item in a collection; returning the results as another collection. 
		/// </summary>
		/// <param name="sourceFlow">The source flow.</param>
		/// <param name="propertyName">The name of the property in the collection item to monitor.</param>
		/// <param name="propertyAccessor">A function to access the property value.</param>
		/// <param name="filter">The filter.</param>
		public static IFlow<ICollection<T1>> CollectionPropertyFilter<T0, T1, T2>(
			this IFlow<T0> sourceFlow,
			string propertyName,
			Func<T1, T2> propertyAccessor,
			Func<T2, bool> filter) where T0 : ICollection<T1>, INotifyCollectionChanged where T1 : INotifyPropertyChanged
			=> new Flows.CollectionPropertyFilterFlow<T0, T1, T2>(sourceFlow, propertyName, propertyAccessor, filter);


		/// <summary>
		/// Creates a source flow that contains the sorted index of an item in a collection flow.
		/// </summary>
		/// <typeparam name="T0">The collection type.</typeparam>
		/// <typeparam name="T1">The item type.</typeparam>
		/// <param name="collectionFlow">The source collection flow.</param>
		/// <param name="itemFlow">The source item flow.</param>
		public static IFlow<Flows.CollectionPosition> Position<T0, T1>(this IFlow<T0> collectionFlow, IFlow<T1> itemFlow) where T0 : INotifyCollectionChanged, IList<T1>
			=> new Flows.CollectionPositionFlow<T0, T1>(collectionFlow, itemFlow);


		/// <summary>
		/// Creates a source flow of <typeparamref name="T1"/> that contains filtered results.
		/// </summary>
		/// <typeparam name="T0">The source flow type (input).</typeparam>
		/// <typeparam name="T1">The source flow (output) type.</typeparam>
		/// <param name="sourceFlow">The source flow.</param>
		/// <param name="select">The selection function.</param>
		/// <returns>An <see cref="IFlow<T1>"/>.</returns>
		public static IFlow<T1> Select<T0, T1>(this IFlow<T0> sourceFlow, Func<T0, T1> select)
			=> new Flows.SelectFlow<T0, T1>(sourceFlow, select);


		/// <summary>
		/// Creates a source flow that detects changes to the underlying value. All value and flow change
		/// notifications from this flow are triggered only when there is a transition of the 
		/// <see cref="IFlow<bool>"/> flow value between <c>false</c> and <c>true</c> states.
		/// </summary>
		/// <param name="sourceFlow">The source flow.</param>
		/// <returns>An <see cref="IFlow{Boolean}"/> instance.</returns>
		public static IFlow<T> Transitions<T>(this IFlow<T> sourceFlow) where T : struct, IEquatable<T>
			=> new Flows.TransitionFlow<T>(sourceFlow);



		/// <summary>
		/// Fires the forEach function for each item  in the source collection. The forEach function
		/// is given a reference to a flow whose item may be changed from time to time. When the source
		/// collection changes, all responses are removed and then the respons function is run for
		/// each item in the new collection.
		/// </summary>
		public static Flows.CollectionItemsFlowMeter<TList, TItem> ForEachItem<TList, TItem>(this IFlow<TList> sourceFlow, Action<IFlow<TItem>> forEach, Func<TList, TItem> anyitem) where TList : IEnumerable<TItem>
			=> new Flows.CollectionItemsFlowMeter<TList, TItem>(sourceFlow, forEach);

	}
}
