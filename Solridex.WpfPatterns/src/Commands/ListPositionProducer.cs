/*
 * Produces a ListPosition from a list supplied by one producer and an item supplied by another.
 * Three triggers lead to CheckProduct: the list producer switching lists, the held list raising
 * CollectionChanged, and the item producer changing. OnNewCollection keeps a single
 * CollectionChanged subscription, on the list currently held.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Solridex.WpfPatterns.Commands {
	/// <summary>
	/// Pair of an index and a count held in readonly fields, set only by the constructor.
	/// </summary>
	public struct ListPosition {
		public readonly int Index;
		public readonly int Count;
		public ListPosition(int index, int count) {
			Index = index;
			Count = count;
		}
	}
	internal partial class ListPositionProducer<T0, T1> : IProducer<ListPosition> where T0 : INotifyCollectionChanged, IList<T1> {
        private readonly IProducer<T0> collectionProducer;
        private readonly IProducer<T1> itemProducer;
        /// <summary>
        /// Tells whether collection carries our handler; T0 is unconstrained, so presence is marked
        /// by a flag rather than a null check.
        /// </summary>
        private bool hasCollection;
		private T0 collection;

		public ListPositionProducer(IProducer<T0> collectionProducer, IProducer<T1> itemProducer) {
            this.collectionProducer = collectionProducer;
			collectionProducer.ProductChanged += collectionProducer_ProductChanged;
			this.itemProducer = itemProducer;
			itemProducer.ProductChanged += itemProducer_ProductChanged;
			// Runs once, so the starting list is subscribed and the product reflects both
			// producers' state at construction.
			OnNewCollection();
		}

		private void collectionProducer_ProductChanged(object sender, EventArgs e) {
			OnNewCollection();
		}
		private void OnNewCollection() {
			// Detaching from the previous list first stops its later changes from reaching this
			// producer.
			if(hasCollection) {
				collection.CollectionChanged -= OnCollectionChanged;
			}
			if(collectionProducer.HasProduct) {
				hasCollection = true;
				collection = collectionProducer.Product;
				collection.CollectionChanged += OnCollectionChanged;
			} else {
				hasCollection = false;
				collection = default;
			}
			CheckProduct();
		}
		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			CheckProduct();
		}

		private void itemProducer_ProductChanged(object sender, EventArgs e) {
			CheckProduct();
		}

		public ListPosition Product { get; private set; }
		public bool HasProduct { get; private set; }
		public event EventHandler ProductChanged;
		private void OnProductChanged() {
			ProductChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
