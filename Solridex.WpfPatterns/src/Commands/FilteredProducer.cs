/*
 * Passes a parent producer's product through only while the supplied test accepts it, re-running
 * the test on every parent change.
 */
using System;

namespace Solridex.WpfPatterns.Commands {
	internal class FilteredProducer<T0> : IProducer<T0> {
		private IProducer<T0> parentProducer;
		private Func<T0, bool> test;

		public FilteredProducer(IProducer<T0> parentProducer, Func<T0,bool> test) {
			this.parentProducer = parentProducer;
			this.test = test;

			parentProducer.ProductChanged += parentProducer_ProductChanged;
			RefreshParent();
		}

		private void parentProducer_ProductChanged(object sender, EventArgs e) {
			RefreshParent();
		}
		/// <summary>
		/// An accepted product always raises; a rejected product, or a parent with no product,
		/// raises only if this producer had a product before. Example with test x &gt; 0: parent 5
		/// is exposed and raised, parent -1 clears and raises, then an empty parent raises nothing.
		/// </summary>
		private void RefreshParent() {
			bool hadProduct = HasProduct;
			if(parentProducer.HasProduct) {
				T0 testProduct = parentProducer.Product;
				if(test(testProduct)) {
					Product = testProduct;
					HasProduct = true;
					OnProductChanged();
				} else {
					Product = default(T0);
					HasProduct = false;
					if(hadProduct) {
						OnProductChanged();
					}
				}
			} else {
				if(hadProduct) {
					Product = default(T0);
					HasProduct = false;
					OnProductChanged();
				}
			}
		}
		
		public T0 Product { get; private set; }
		public bool HasProduct { get; private set; }
		public event EventHandler ProductChanged;
		private void OnProductChanged() {
			ProductChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
