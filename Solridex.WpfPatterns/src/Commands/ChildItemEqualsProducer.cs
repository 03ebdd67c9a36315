/*
 * Watches an observable collection supplied by a parent producer and exposes, as its product, the
 * items whose selected property equals comparisonValue. Every item of the current collection gets
 * a PropertyChanged handler. Additions, removals, resets and matching property changes update
 * producedItems, and OnProductChanged then publishes a fresh list copy of that set. When the
 * parent loses its collection, all item handlers are detached and the product becomes empty.
 * HasProduct is true only while at least one item matches.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Solridex.WpfPatterns.Commands {
	internal class ChildItemEqualsProducer<T0, T1, T2> : IProducer<IEnumerable<T1>> where T0 : INotifyCollectionChanged, ICollection<T1> where T1 : INotifyPropertyChanged where T2 : IEquatable<T2> {
		private IProducer<T0> parentProducer;
		private string childPropertyName;
		private Func<T1, T2> childAccessor;
		
		private bool hasParentProduct;
		private T0 parentProduct;

		private T2 comparisonValue;
		/// <summary>
		/// Items currently equal to comparisonValue; Product is a list copied from this set, so
		/// later changes here do not alter a list already handed out.
		/// </summary>
		private HashSet<T1> producedItems;
		/// <summary>
		/// Items carrying ChildItem_PropertyChanged, kept separately so ResetItems can detach every
		/// handler even after a Reset has already emptied the collection.
		/// </summary>
		private HashSet<T1> registeredItems;

		public ChildItemEqualsProducer(IProducer<T0> parentProducer, string childPropertyName, Func<T1, T2> childAccessor, T2 comparisonValue) {
			this.childPropertyName = childPropertyName;
			this.childAccessor = childAccessor;
			this.comparisonValue = comparisonValue;

			producedItems = new HashSet<T1>();
			registeredItems = new HashSet<T1>();

			parentProducer.ProductChanged += parentProducer_ProductChanged;
			this.parentProducer = parentProducer;
			HasProduct = false;
			// Starts as an empty sequence so Product is never null, even while the parent has no
			// collection.
			Product = Enumerable.Empty<T1>();
			OnNewCollection();
		}

		private void parentProducer_ProductChanged(object sender, EventArgs e) {
			OnNewCollection();
		}
		private void OnNewCollection() {
			if(hasParentProduct) {
				parentProduct.CollectionChanged -= parentProduct_CollectionChanged;
			}
			if(parentProducer.HasProduct) {
				hasParentProduct = true;
				parentProduct = parentProducer.Product;
				parentProduct.CollectionChanged += parentProduct_CollectionChanged;
				OnCollectionReset();
			} else {
				hasParentProduct = false;
				// Remembers whether anything was exposed before clearing, so an event fires only
				// when the product goes from non-empty to empty.
				bool needUpdate = HasProduct;
				ResetItems();
				if(needUpdate) {
					OnProductChanged();
				}
			}
		}
		/// <summary>
		/// Rebuilds both sets from the current contents. Example: two matches before, none now, so
		/// foundProduct is false but needUpdate is true; the event still fires and Product becomes
		/// empty.
		/// </summary>
		private void OnCollectionReset() {
			bool needUpdate = HasProduct;
			ResetItems();
			bool foundProduct = false;
			if(parentProduct.Count > 0) {
				foreach(T1 item in parentProduct) {
					foundProduct |= AddChild(item);
				}
			}
			if(foundProduct || needUpdate) {
				OnProductChanged();
			}
		}

		/// <summary>
		/// Add and Remove touch only the listed items and raise ProductChanged only if the matching
		/// set changed; Reset rebuilds from the whole collection.
		/// </summary>
		private void parentProduct_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			switch(e.Action) {
			case NotifyCollectionChangedAction.Add: {
					bool foundProduct = false;
					foreach(T1 item in e.NewItems) {
						foundProduct |= AddChild(item);
					}
					if(foundProduct) {
						OnProductChanged();
					}
				}
				break;
			case NotifyCollectionChangedAction.Remove: {
					bool needsUpdate = false;
					foreach(T1 item in e.OldItems) {
						needsUpdate |= RemoveChild(item);
					}
					if(needsUpdate) {
						OnProductChanged();
					}
				}
				break;
			case NotifyCollectionChangedAction.Replace:
				throw new NotImplementedException("ChildItemEqualsProducer does not implement NotifyCollectionChangedAction.Replace");
			case NotifyCollectionChangedAction.Reset:
				OnCollectionReset();
				break;
			}
		}
		private void ResetItems() {
			foreach(T1 item in registeredItems) {
				item.PropertyChanged -= ChildItem_PropertyChanged;
			}
			registeredItems.Clear();
			producedItems.Clear();
		}

		private void ChildItem_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if(string.Equals(e.PropertyName, childPropertyName)) {
				T1 item = (T1)sender;
				if(RefreshChild(item)) {
					OnProductChanged();
				}
			}
		}

		/// <summary>
		/// Returns true only when the item's membership in producedItems changed, as HashSet.Add
		/// and Remove report; callers use this to skip events that would change nothing.
		/// </summary>
		private bool RefreshChild(T1 item) {
			T2 itemValue = childAccessor(item);
			if(comparisonValue.Equals(itemValue))
				return producedItems.Add(item);
			else
				return producedItems.Remove(item);
		}
		private bool AddChild(T1 item) {
			item.PropertyChanged += ChildItem_PropertyChanged;
			registeredItems.Add(item);
			return RefreshChild(item);
		}
		/// <summary>
		/// Decides by the item's current property value: a removed item that still matches is taken
		/// out of producedItems and reported as a change, any other item reports nothing.
		/// </summary>
		private bool RemoveChild(T1 item) {
			item.PropertyChanged -= ChildItem_PropertyChanged;
			registeredItems.Remove(item);
			T2 itemValue = childAccessor(item);
			if(comparisonValue.Equals(itemValue))
				return producedItems.Remove(item);
			return false;
		}

		public IEnumerable<T1> Product { get; private set; }
		public bool HasProduct { get; private set; }
		public event EventHandler ProductChanged;
		/// <summary>
		/// Recomputes Product before raising, so handlers see the updated list; an empty set
		/// publishes Enumerable.Empty with HasProduct false.
		/// </summary>
		private void OnProductChanged() {
			if(producedItems.Count == 0) {
				Product = Enumerable.Empty<T1>();
				HasProduct = false;
			} else {
				Product = producedItems.ToList();
				HasProduct = true;
			}
			ProductChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
