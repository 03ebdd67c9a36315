/*
 * Emits the items of an observable collection whose chosen property passes a predicate, as a fresh
 * list each time that subset changes. sourceValues holds every item that has a PropertyChanged
 * handler, and flowingValues holds the items currently passing. Collection events add, remove or
 * reset items. A property change on one item, matched by name, moves just that item in or out of
 * the passing set. An empty passing set is sent as a stop rather than as an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;

namespace Solridex.DataFlow.Flows
{
	public class CollectionPropertyFilterFlow<T0, T1, T2> : Flow<ICollection<T1>>, IFlowMeter<T0>
		where T0 : INotifyCollectionChanged, IEnumerable<T1>
		where T1 : INotifyPropertyChanged
    {
		private IFlow<T0> sourceFlow;
		private FlowState state = FlowState.Unknown;

		private bool hasSourceCollection = false;
		private T0 sourceCollection;
		private HashSet<T1> sourceValues;
		private HashSet<T1> flowingValues;
		
		private readonly string propertyName;
		private readonly Func<T1, T2> propertyAccessor;
		private readonly Func<T2, bool> filter;

        public CollectionPropertyFilterFlow(IFlow<T0> sourceFlow, string propertyName, Func<T1, T2> propertyAccessor, Func<T2, bool> filter)
		{
			this.sourceFlow = sourceFlow;
			this.propertyName = propertyName;
			this.propertyAccessor = propertyAccessor;
			this.filter = filter;
			sourceValues = new HashSet<T1>();
			flowingValues = new HashSet<T1>();

			sourceFlow.Attach(this);
		}

		private void DetachCollectionChangedHandler()
		{
			if (hasSourceCollection)
			{
				sourceCollection.CollectionChanged -= sourceValue_CollectionChanged;
				sourceCollection = default(T0);
				hasSourceCollection = false;
			}
		}

		protected override void Disposing()
		{
			DetachCollectionChangedHandler();

			sourceFlow.Detach(this);
			sourceFlow = null;

			base.Disposing();
		}

		/// <summary>
		/// The old collection's items are unhooked and both sets cleared before the new items are
		/// added, so items from two collections never mix. Because the reset runs first, a stop can
		/// precede the new items' output.
		/// </summary>
		void IFlowMeter<T0>.Flowing(T0 value)
		{
			DetachCollectionChangedHandler();
			OnResetItems();
			this.sourceCollection = value;
			value.CollectionChanged += sourceValue_CollectionChanged;
			this.hasSourceCollection = true;

			OnAddedItems(value);
		}

		void IFlowMeter<T0>.Stopped()
		{
			DetachCollectionChangedHandler();

			OnResetItems();
		}

		private void sourceValue_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					OnAddedItems(e.NewItems.OfType<T1>());
					break;
				case NotifyCollectionChangedAction.Remove:
					OnRemovedItems(e.OldItems.OfType<T1>());
					break;
				case NotifyCollectionChangedAction.Replace:
					OnRemovedItems(e.OldItems.OfType<T1>());
					OnAddedItems(e.NewItems.OfType<T1>());
					break;
				case NotifyCollectionChangedAction.Reset:
					OnResetItems();
					break;
				case NotifyCollectionChangedAction.Move:
					// filtration is ordering-independent. don't care about changes to order.
					break;
			}
		}

		private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The direct cast holds because this handler is attached only to T1 items, in
			// OnAddedItems.
			T1 theItem = (T1)sender;

			if (e.PropertyName == this.propertyName)
			{
				if (filter(propertyAccessor(theItem)))
				{
					// Add returning false means the item was already passing, so no duplicate
					// output is sent.
					if (flowingValues.Add(theItem))
					{
						state = FlowState.Flowing;
						OnFlowing(flowingValues.ToList());
					}
				}
				else
				{
					if (flowingValues.Remove(theItem))
					{
						OnRemoval();
					}
				}
			}
		}

		private void OnAddedItems(IEnumerable<T1> items)
		{
			bool tryAdd = false;
			
			foreach (var theItem in items)
			{
				sourceValues.Add(theItem);
				theItem.PropertyChanged += Item_PropertyChanged;

				if (filter(propertyAccessor(theItem)))
				{
					if (flowingValues.Add(theItem))
					{
						tryAdd = true;
					}
				}
			}

			// One output is sent per batch: adding three passing items emits a single list. A
			// batch that adds no passing items sends a stop only while no output has been produced
			// yet, which settles the Unknown state.
			if (tryAdd)
			{
				OnAdded();
			}
			else if (state == FlowState.Unknown)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}

		private void OnRemovedItems(IEnumerable<T1> items)
		{
			bool tryRemove = false;

			foreach (var theItem in items)
			{
				sourceValues.Remove(theItem);
				theItem.PropertyChanged -= Item_PropertyChanged;

				if (filter(propertyAccessor(theItem)))
				{
					if (flowingValues.Remove(theItem))
					{
						tryRemove = true;
					}
				}
			}

			if (tryRemove)
			{
				OnRemoval();
			}
		}

		private void OnResetItems()
		{
			foreach (var theItem in sourceValues)
			{
				theItem.PropertyChanged -= Item_PropertyChanged;
			}

			sourceValues.Clear();
			flowingValues.Clear();

			if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}

		private void OnAdded()
		{
			state = FlowState.Flowing;
			OnFlowing(flowingValues.ToList());
		}

		/// <summary>
		/// Zero remaining items means a stop; otherwise the rest flow, so removing one of two
		/// passing items emits a one-item list.
		/// </summary>
		private void OnRemoval()
		{
			if (flowingValues.Count == 0)
			{
				state = FlowState.Stopped;
				OnStopped();
				return;
			}

			state = FlowState.Flowing;
			OnFlowing(flowingValues.ToList());
		}
    }
}
