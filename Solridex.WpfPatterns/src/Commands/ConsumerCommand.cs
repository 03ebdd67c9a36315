/*
 * Adapts a producer into a WPF ICommand that is enabled while the producer has a product and, when
 * executed, passes that product to the consumer delegate. canExecute caches HasProduct, so
 * CanExecuteChanged fires only when it actually flips, not on every product change.
 */
using System;
using System.Windows.Input;

namespace Solridex.WpfPatterns.Commands {
	internal class ConsumerCommand<T> : ICommand {
		private IProducer<T> producer;
		private Action<T> consumer;

		private bool canExecute;

		public ConsumerCommand(IProducer<T> producer, Action<T> consumer) {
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

		public bool CanExecute(object parameter) {
			return canExecute;
		}
		public event EventHandler CanExecuteChanged;
		private void OnCanExecuteChanged() {
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}
		/// <summary>
		/// Checks both the cached flag and the producer itself; the command parameter is ignored,
		/// and the consumer gets the product as it is at this call.
		/// </summary>
		public void Execute(object parameter) {
			if(!canExecute)
				return;
			if(!producer.HasProduct)
				return;
			consumer(producer.Product);
		}
	}
}
