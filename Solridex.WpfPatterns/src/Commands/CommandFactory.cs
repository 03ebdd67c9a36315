/*
 * Builds WPF ICommand instances whose availability follows one or more producers; executing one
 * passes the current products to the supplied delegate. Single-producer overloads wrap the
 * producer directly. Overloads with two to five producers first merge them through
 * ProducerFactory.CreateComposite into one producer of a Tuple, and a lambda unpacks the tuple for
 * the consumer. The WithParameter variants also forward the command parameter as the last delegate
 * argument.
 */
using System;
using System.Windows.Input;

namespace Solridex.WpfPatterns.Commands {
	[Obsolete("Use Solridex.DataFlows library")]
	public static class CommandFactory {
		/// <summary>
		/// Extension form of CreateConsumerCommand, so a command can be made straight off a
		/// producer, e.g. container.ToCommand(x =&gt; ...).
		/// </summary>
		public static ICommand ToCommand<T>(this IProducer<T> producer, Action<T> consumer) {
			return new ConsumerCommand<T>(producer, consumer);
		}
		
		public static ICommand CreateConsumerCommand<T>(IProducer<T> producer, Action<T> consumer) {
			return new ConsumerCommand<T>(producer, consumer);
		}
		/// <summary>
		/// The lambda unpacks the tuple so callers write consumer(a, b) rather than reading Item1
		/// and Item2; whether the command can run depends on the composite's HasProduct.
		/// </summary>
		public static ICommand CreateConsumerCommand<T0,T1>(IProducer<T0> producer0, IProducer<T1> producer1, Action<T0,T1> consumer) {
			return new ConsumerCommand<Tuple<T0, T1>>(ProducerFactory.CreateComposite(producer0, producer1), t => { consumer(t.Item1, t.Item2); });
		}
		public static ICommand CreateConsumerCommand<T0, T1, T2>(IProducer<T0> producer0, IProducer<T1> producer1, IProducer<T2> producer2, Action<T0, T1, T2> consumer) {
			return new ConsumerCommand<Tuple<T0, T1, T2>>(ProducerFactory.CreateComposite(producer0, producer1, producer2), t => { consumer(t.Item1, t.Item2, t.Item3); });
		}
		public static ICommand CreateConsumerCommand<T0, T1, T2, T3>(IProducer<T0> producer0, IProducer<T1> producer1, IProducer<T2> producer2, IProducer<T3> producer3, Action<T0, T1, T2, T3> consumer) {
			return new ConsumerCommand<Tuple<T0, T1, T2, T3>>(ProducerFactory.CreateComposite(producer0, producer1, producer2, producer3), t => { consumer(t.Item1, t.Item2, t.Item3, t.Item4); });
		}
		public static ICommand CreateConsumerCommand<T0, T1, T2, T3, T4>(IProducer<T0> producer0, IProducer<T1> producer1, IProducer<T2> producer2, IProducer<T3> producer3, IProducer<T4> producer4, Action<T0, T1, T2, T3, T4> consumer) {
			return new ConsumerCommand<Tuple<T0, T1, T2, T3, T4>>(ProducerFactory.CreateComposite(producer0, producer1, producer2, producer3, producer4), t => { consumer(t.Item1, t.Item2, t.Item3, t.Item4, t.Item5); });
		}

		/// <summary>
		/// The consumer receives the producer's product followed by the raw command parameter
		/// object, which may be null.
		/// </summary>
		public static ICommand CreateConsumerCommandWithParameter<T>(IProducer<T> producer, Action<T, object> consumer) {
			return new ConsumerCommandWithParameter<T>(producer, consumer);
		}
		public static ICommand CreateConsumerCommandWithParameter<T0, T1>(IProducer<T0> producer0, IProducer<T1> producer1, Action<T0, T1, object> consumer) {
			return new ConsumerCommandWithParameter<Tuple<T0, T1>>(ProducerFactory.CreateComposite(producer0, producer1), (t, parameter) => { consumer(t.Item1, t.Item2, parameter); });
		}
		public static ICommand CreateConsumerCommandWithParameter<T0, T1, T2>(IProducer<T0> producer0, IProducer<T1> producer1, IProducer<T2> producer2, Action<T0, T1, T2, object> consumer) {
			return new ConsumerCommandWithParameter<Tuple<T0, T1, T2>>(ProducerFactory.CreateComposite(producer0, producer1, producer2), (t, parameter) => { consumer(t.Item1, t.Item2, t.Item3, parameter); });
		}
		public static ICommand CreateConsumerCommandWithParameter<T0, T1, T2, T3>(IProducer<T0> producer0, IProducer<T1> producer1, IProducer<T2> producer2, IProducer<T3> producer3, Action<T0, T1, T2, T3, object> consumer) {
			return new ConsumerCommandWithParameter<Tuple<T0, T1, T2, T3>>(ProducerFactory.CreateComposite(producer0, producer1, producer2, producer3), (t, parameter) => { consumer(t.Item1, t.Item2, t.Item3, t.Item4, parameter); });
		}
		/// <summary>
		/// Widest overload; the tuple carries the five products in argument order as Item1 to
		/// Item5.
		/// </summary>
		public static ICommand CreateConsumerCommandWithParameter<T0, T1, T2, T3, T4>(IProducer<T0> producer0, IProducer<T1> producer1, IProducer<T2> producer2, IProducer<T3> producer3, IProducer<T4> producer4, Action<T0, T1, T2, T3, T4, object> consumer) {
			return new ConsumerCommandWithParameter<Tuple<T0, T1, T2, T3, T4>>(ProducerFactory.CreateComposite(producer0, producer1, producer2, producer3, producer4), (t, parameter) => { consumer(t.Item1, t.Item2, t.Item3, t.Item4, t.Item5, parameter); });
		}
	}
}
