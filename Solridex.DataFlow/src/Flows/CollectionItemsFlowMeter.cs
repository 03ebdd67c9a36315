using System;
using System.Collections.Generic;

namespace Solridex.DataFlow.Flows
{
	/// <summary>
	/// For each list value, creates one Source per item, lets forEach build a chain on it, and only
	/// then fills it, so the chain sees the item.
	/// </summary>
	public class CollectionItemsFlowMeter<TList, TItem> : IFlowMeter<TList>
        where TList : IEnumerable<TItem>
	{
		private readonly Action<IFlow<TItem>> splitAction;
		
		private IFlow<TList> sourceFlow;

		private List<Source<TItem>> itemSources;

		public CollectionItemsFlowMeter(IFlow<TList> sourceFlow, Action<IFlow<TItem>> forEach)
		{
			this.splitAction = forEach;
			this.sourceFlow = sourceFlow;
			sourceFlow.Attach(this);
		}

		void IFlowMeter<TList>.Flowing(TList value)
		{
			// A new list empties the old sources before replacing them.
			if (itemSources != null)
			{
				foreach (var s in itemSources)
				{
					s.Empty();
				}
			}
			itemSources = new List<Source<TItem>>();
			
			foreach (TItem i in value)
			{
				Source<TItem> o = new Source<TItem>();
				itemSources.Add(o);
				splitAction(o);
				o.Fill(i);
			}
		}

		void IFlowMeter<TList>.Stopped()
		{
			// Before Flowing runs, itemSources is null and there is nothing to empty.
			if (itemSources == null)
			{
				return;
			}
			foreach (var i in itemSources)
			{
				i.Empty();
			}

			itemSources.Clear();
		}
    }
}
