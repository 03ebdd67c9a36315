/*
 * Follows a nullable value-type property on whatever object a parent producer currently holds, and
 * exposes that property's value as its own product only while it is non-null. When the parent's
 * product changes, the PropertyChanged subscription moves from the old object to the new one. A
 * PropertyChanged event whose name equals childPropertyName re-reads the property through
 * childAccessor. Both paths end in ProductChanged, so this producer can be chained like any other
 * IProducer.
 */
using System;
using System.ComponentModel;

namespace Solridex.WpfPatterns.Commands {
	internal class ChildHasValueProducer<T0, T1> : IProducer<T1> where T0 : INotifyPropertyChanged where T1 : struct {
		private IProducer<T0> parentProducer;
		private string childPropertyName;
		private Func<T0, T1?> childAccessor;

		/// <summary>
		/// Tracks whether parentProduct carries our PropertyChanged handler, so the handler is
		/// detached once from the old object before a new one is taken.
		/// </summary>
		private bool hasParentProduct;
		private T0 parentProduct;

		public ChildHasValueProducer(IProducer<T0> parentProducer, string childPropertyName, Func<T0, T1?> childAccessor) {
			this.parentProducer = parentProducer;
			this.childPropertyName = childPropertyName;
			this.childAccessor = childAccessor;

			parentProducer.ProductChanged += parentProducer_ProductChanged;
			RefreshParent();
		}

		private void parentProducer_ProductChanged(object sender, EventArgs e) {
			RefreshParent();
		}
		private void RefreshParent() {
			bool hadProduct = hasParentProduct;
			if(hadProduct)
				parentProduct.PropertyChanged -= parentProduct_PropertyChanged;
			if(parentProducer.HasProduct) {
				hasParentProduct = true;
				parentProduct = parentProducer.Product;
				parentProduct.PropertyChanged += parentProduct_PropertyChanged;
				RefreshChild();
			} else {
				hasParentProduct = false;
				HasProduct = false;
				Product = default;
				if(hadProduct) {
					OnProductChanged();
				}
			}
		}

		private void parentProduct_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if(string.Equals(e.PropertyName, childPropertyName)) {
				RefreshChild();
			}
		}
		/// <summary>
		/// A non-null value raises ProductChanged every time, even when it equals the previous
		/// value; a null value raises it only if a product was exposed before.
		/// </summary>
		private void RefreshChild() {
			bool hadProduct = HasProduct;
			T1? childProduct = childAccessor(parentProduct);
			if(childProduct == null) {
				Product = default;
				HasProduct = false;
				if(hadProduct) {
					OnProductChanged();
				}
			} else {
				Product = childProduct.Value;
				HasProduct = true;
				OnProductChanged();
			}
		}

		public T1 Product { get; private set; }
		public bool HasProduct { get; private set; }
		public event EventHandler ProductChanged;
		private void OnProductChanged() {
			ProductChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
