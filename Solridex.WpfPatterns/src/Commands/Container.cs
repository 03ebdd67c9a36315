/*
 * Producer whose product is set by hand. It starts empty. Fill stores a value and marks it
 * present; Empty resets it to the default and marks it absent. Both raise ProductChanged on every
 * call, even when nothing changed.
 */
using System;

namespace Solridex.WpfPatterns.Commands {
	[Obsolete("Use Solridex.DataFlows library")]
	public sealed class Container<T> : IProducer<T> {
		public Container() {
			HasProduct = false;
		}

		public void Fill(T product) {
			Product = product;
			HasProduct = true;
			OnProductChanged();
		}
		public void Empty() {
			Product = default(T);
			HasProduct = false;
			OnProductChanged();
		}

		public T Product { get; private set; }

		public bool HasProduct { get; private set; }
		public event EventHandler ProductChanged;
		private void OnProductChanged() {
			ProductChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
