/*
 * Same enable rule as ConsumerCommand: enabled only while the producer has a product, with
 * CanExecuteChanged raised only when HasProduct flips. Execute also passes the command parameter
 * from the binding to the consumer, after the product.
 */
using System;
using System.Windows.Input;

namespace Solridex.WpfPatterns.Commands {
	internal class ConsumerCommandWithParameter<T> : ICommand {
		private IProducer<T> producer;
		private Action<T, object> consumer;

		private bool canExecute;

		public ConsumerCommandWithParameter(IProducer<T> producer, Action<T, object> consumer) {
			this.producer = producer;
			this.consumer = consumer;
			this.canExecute = this.producer.HasProduct;
			this.producer.ProductChanged += producer_ProductChanged;
		}

		private void producer_ProductChanged(object sender, EventArgs e) {
			bool newCanExecute = producer.HasProduct;
			if(newCanExecute != canExecute) {
				canExecute = newCanExecute;
				OnCanExecuteChanged();
			}
		}

		/// <summary>
		/// The parameter plays no part in enablement; only the producer's state does.
		/// </summary>
		public bool CanExecute(object parameter) {
			return canExecute;
		}
		public event EventHandler CanExecuteChanged;
		private void OnCanExecuteChanged() {
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}
		/// <summary>
		/// Checks both the cached flag and the producer; the parameter, possibly null, is forwarded
		/// unchanged.
		/// </summary>
		public void Execute(object parameter) {
			if(!canExecute)
				return;
			if(!producer.HasProduct)
				return;
			consumer(producer.Product, parameter);
		}
	}
}
