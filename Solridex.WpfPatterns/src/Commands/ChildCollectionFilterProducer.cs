using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Solridex.WpfPatterns.Commands {
	/// <summary>
	/// A child filter whose child is an observable collection: the filter is rerun when the
	/// collection's contents change as well as when it is replaced. A null collection is absent.
	/// </summary>
	internal class ChildCollectionFilterProducer<T0, T1> : ChildFilterProducer<T0, T1> where T0 : INotifyPropertyChanged where T1 : INotifyCollectionChanged {
		private T1 watchedChild;

		public ChildCollectionFilterProducer(IProducer<T0> parentProducer, string childPropertyName, Func<T0, T1> childAccessor, Func<T1, bool> filter)
			: base(parentProducer, childPropertyName, childAccessor, child => child != null && filter(child)) {
		}

		protected override void WatchChild(T1 child) {
			if(ReferenceEquals(child, watchedChild))
				return;
			if(watchedChild != null)
				watchedChild.CollectionChanged -= child_CollectionChanged;
			watchedChild = child;
			if(child != null)
				child.CollectionChanged += child_CollectionChanged;
		}

		private void child_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			RefreshChild();
		}
	}
}
