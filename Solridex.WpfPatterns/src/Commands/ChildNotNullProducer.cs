/*
 * Follows a reference-type property on whatever object a parent producer currently holds, and
 * exposes that property as its product only while it is non-null. A parent change moves the
 * PropertyChanged subscription to the new object. A PropertyChanged event naming childPropertyName
 * re-reads the property through childAccessor, and either path may raise ProductChanged.
 */
using System;
using System.ComponentModel;

namespace Solridex.WpfPatterns.Commands {
	internal class ChildNotNullProducer<T0,T1> : IProducer<T1> where T0 : INotifyPropertyChanged where T1 : class {
		private IProducer<T0> parentProducer;
		private string childPropertyName;
		private Func<T0, T1> childAccessor;

		/// <summary>
		/// Tracks whether parentProduct carries our handler, so it is detached once before a new
		/// parent object is taken.
		/// </summary>
		private bool hasParentProduct;
		private T0 parentProduct;

		public ChildNotNullProducer(IProducer<T0> parentProducer, string childPropertyName, Func<T0, T1> childAccessor) {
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
				Product = default(T1);
				// Keyed on whether a parent object was held, not on HasProduct, so this fires even
				// when that parent's child was null and nothing was exposed.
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
		/// A non-null child raises ProductChanged on every refresh, even if it is the same object;
		/// a null child raises only when a product was exposed before.
		/// </summary>
		private void RefreshChild() {
			bool hadProduct = HasProduct;
			T1 childProduct = childAccessor(parentProduct);
			if(childProduct == null) {
				Product = default(T1);
				HasProduct = false;
				if(hadProduct) {
					OnProductChanged();
				}
			} else {
				Product = childProduct;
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
