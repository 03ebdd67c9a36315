/*
 * Tracks where one item sits in one observable list and emits its index together with the list's
 * current count. Two flows feed it, one for the list and one for the item, and each is attached
 * with a pair of callbacks whose subscriptions are kept for disposal. Every change from either
 * side, and every CollectionChanged event of the current list, goes to CheckOutput. Output flows
 * only while both are present and the item is found in the list; otherwise a single stop is sent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Solridex.DataFlow.Flows
{
	/// <summary>
	/// Index comes from IList.IndexOf and is zero-based. Count is the list size at that moment, so
	/// the third item in a five-item list gives (2, 5).
	/// </summary>
	public struct CollectionPosition
    {
		public readonly int Index;
		public readonly int Count;

		public CollectionPosition(int index, int count)
		{
			this.Index = index;
			this.Count = count;
		}
	}

	public class CollectionPositionFlow<T0, T1> : Flow<CollectionPosition>
        where T0 : INotifyCollectionChanged, IList<T1>
	{
		private IDisposable collectionFlowMeter;
		private IDisposable itemFlowMeter;

		private bool hasCollection = false;
		private T0 collection;

		/// <summary>
		/// hasItem stays true even when the item value is null or default, so such an item is still
		/// looked up in the list.
		/// </summary>
		private bool hasItem = false;
		private T1 item;

		private FlowState state = FlowState.Unknown;

		public CollectionPositionFlow(IFlow<T0> collectionFlow, IFlow<T1> itemFlow)
		{
			collectionFlowMeter = collectionFlow.Attach(OnCollectionFlowing, OnCollectionStopped);
			itemFlowMeter = itemFlow.Attach(OnItemFlowing, OnItemStopped);
		}

		protected override void Disposing()
		{
			DetachCollectionChangedHandler();
			item = default(T1);
			
			collectionFlowMeter.Dispose();
			collectionFlowMeter = null;

			itemFlowMeter.Dispose();
			itemFlowMeter = null;

			base.Disposing();
		}

		private void collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			CheckOutput();
		}

		private void DetachCollectionChangedHandler()
		{
			if (hasCollection)
			{
				collection.CollectionChanged -= collection_CollectionChanged;
				collection = default(T0);
				hasCollection = false;
			}
		}

		private void OnCollectionFlowing(T0 value)
		{
			DetachCollectionChangedHandler();
			
			this.collection = value;
			value.CollectionChanged += collection_CollectionChanged;
			hasCollection = true;
			
			CheckOutput();
		}

		private void OnCollectionStopped()
		{
			DetachCollectionChangedHandler();
			CheckOutput();
		}

		private void OnItemFlowing(T1 value)
		{
			hasItem = true;
			item = value;
			
			CheckOutput();
		}

		private void OnItemStopped()
		{
			hasItem = false;
			item = default(T1);

			CheckOutput();
		}

		/// <summary>
		/// The position is recomputed from scratch on every trigger. Inserting an element before
		/// the item shifts the output, for example from (2, 5) to (3, 6). An item that is no longer
		/// in the list (IndexOf returns -1) stops the output.
		/// </summary>
		private void CheckOutput()
		{
			if (hasCollection && hasItem)
			{
				int pos = collection.IndexOf(item);
				if (pos != -1)
				{
					state = FlowState.Flowing;
					OnFlowing(new CollectionPosition(pos, collection.Count));
					return;
				}
			}

			if (state != FlowState.Stopped)
			{
				state = FlowState.Stopped;
				OnStopped();
			}
		}

		private class CollectionFlowMeter : IFlowMeter<T0>, IDisposable
		{
			private CollectionPositionFlow<T0, T1> parent;
			private IFlow<T0> collectionFlow;

			public CollectionFlowMeter(CollectionPositionFlow<T0,T1> parent, IFlow<T0> collectionFlow)
			{
				this.parent = parent;
				this.collectionFlow = collectionFlow;
				collectionFlow.Attach(this);
			}

			public void Dispose()
			{
				collectionFlow.Detach(this);
				collectionFlow = null;
				parent = null;
			}

			void IFlowMeter<T0>.Flowing(T0 value)
			{
				parent.OnCollectionFlowing(value);
			}

			void IFlowMeter<T0>.Stopped()
			{
				parent.OnCollectionStopped();
			}
		}

		private class ItemFlowMeter : IFlowMeter<T1>, IDisposable
		{
			private CollectionPositionFlow<T0, T1> parent;
			private IFlow<T1> itemFlow;

			public ItemFlowMeter(CollectionPositionFlow<T0, T1> parent, IFlow<T1> itemFlow)
			{
				this.parent = parent;
				this.itemFlow = itemFlow;
				itemFlow.Attach(this);
			}

			public void Dispose()
			{
				itemFlow.Detach(this);
				itemFlow = null;
				parent = null;
			}

			void IFlowMeter<T1>.Flowing(T1 value)
			{
				parent.OnItemFlowing(value);
			}

			void IFlowMeter<T1>.Stopped()
			{
				parent.OnItemStopped();
			}
		}
	}
}
