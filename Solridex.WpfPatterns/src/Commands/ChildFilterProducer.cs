using System;
using System.ComponentModel;

namespace Solridex.WpfPatterns.Commands {
	/// <summary>
	/// Exposes one property of the parent's product, and has a product only while the parent has
	/// one and the filter accepts that property's value.
	/// </summary>
	internal class ChildFilterProducer<T0, T1> : IProducer<T1> where T0 : INotifyPropertyChanged {
		private IProducer<T0> parentProducer;
		private string childPropertyName;
		private Func<T0, T1> childAccessor;
		private Func<T1, bool> filter;

		private bool hasParentProduct;
		private T0 parentProduct;

		public ChildFilterProducer(IProducer<T0> parentProducer, string childPropertyName, Func<T0, T1> childAccessor, Func<T1, bool> filter) {
			this.parentProducer = parentProducer;
			this.childPropertyName = childPropertyName;
			this.childAccessor = childAccessor;
			this.filter = filter;

			parentProducer.ProductChanged += parentProducer_ProductChanged;
			RefreshParent();
		}

		private void parentProducer_ProductChanged(object sender, EventArgs e) {
			RefreshParent();
		}
		private void RefreshParent() {
			// The old parent object is unsubscribed first, so only the current one can refresh the
			// child.
			if(hasParentProduct)
				parentProduct.PropertyChanged -= parentProduct_PropertyChanged;
			hasParentProduct = parentProducer.HasProduct;
			parentProduct = hasParentProduct ? parentProducer.Product : default(T0);
			if(hasParentProduct)
				parentProduct.PropertyChanged += parentProduct_PropertyChanged;
			RefreshChild();
		}

		private void parentProduct_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if(string.Equals(e.PropertyName, childPropertyName)) {
				RefreshChild();
			}
		}
		protected void RefreshChild() {
			bool hadProduct = HasProduct;
			T1 childProduct = hasParentProduct ? childAccessor(parentProduct) : default(T1);
			WatchChild(childProduct);
			if(hasParentProduct && filter(childProduct)) {
				Product = childProduct;
				HasProduct = true;
				OnProductChanged();
			} else {
				Product = default(T1);
				HasProduct = false;
				// Silent when nothing was visible before.
				if(hadProduct) {
					OnProductChanged();
				}
			}
		}
		/// <summary>
		/// Called with each child value read (default once the parent is gone).
		/// </summary>
		protected virtual void WatchChild(T1 child) {
		}

		public T1 Product { get; private set; }
		public bool HasProduct { get; private set; }
		public event EventHandler ProductChanged;
		private void OnProductChanged() {
			ProductChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// The filter is an equality test against a fixed value through IEquatable.
	/// </summary>
	internal class ChildEqualsProducer<T0, T1> : ChildFilterProducer<T0, T1> where T0 : INotifyPropertyChanged where T1 : IEquatable<T1> {
		public ChildEqualsProducer(IProducer<T0> parentProducer, string childPropertyName, Func<T0, T1> childAccessor, T1 value)
			: base(parentProducer, childPropertyName, childAccessor, child => value.Equals(child)) {
		}
	}
}
