/*
 * Holds the state of a pool window for data binding: the pool's item list, a status message,
 * update flags and two commands supplied from outside. Every setter stores a new value only when
 * it differs and then raises PropertyChanged. Replacing the PoolItems collection also stamps
 * LastUpdate with the current time and recounts ItemsInPool, and each of those raises its own
 * notification. TotalLength is recomputed on every read and raises no notification.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Pool;

public class PoolViewModel : INotifyPropertyChanged, ICanBeDone
{
	private ObservableCollection<PoolItemViewModel> _PoolItems;
	private bool _IsDone;
	private bool? _IsUpdating;
	private string _StatusMessage;
	private int? _ItemsInPool;
	private DateTimeOffset? _LastUpdate;
	private ICommand _RefreshPoolCommand;
	private ICommand _PrintPoolCommand;

	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// After notifying listeners, a PoolItems change also sets LastUpdate and ItemsInPool, whose
	/// setters come back here under their own names, so this goes only one level deep. Adding or
	/// removing items inside the existing collection does not pass through here.
	/// </summary>
	private void OnPropertyChanged(string propertyName)
	{
		this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		if (propertyName == "PoolItems")
		{
			LastUpdate = DateTimeOffset.Now;
			if (PoolItems == null)
			{
				ItemsInPool = 0;
			}
			else
			{
				ItemsInPool = PoolItems.Count();
			}
		}
	}

	public ObservableCollection<PoolItemViewModel> PoolItems
	{
		get
		{
			return _PoolItems;
		}
		set
		{
			if (_PoolItems != value)
			{
				_PoolItems = value;
				OnPropertyChanged("PoolItems");
			}
		}
	}

	public bool IsDone
	{
		get
		{
			return _IsDone;
		}
		set
		{
			if (_IsDone != value)
			{
				_IsDone = value;
				OnPropertyChanged("IsDone");
			}
		}
	}

	public bool? IsUpdating
	{
		get
		{
			return _IsUpdating;
		}
		set
		{
			
			if(_IsUpdating != value)
			{
				_IsUpdating = value;
				OnPropertyChanged("IsUpdating");
			}
		}
	}

	public string StatusMessage
	{
		get
		{
			return _StatusMessage;
		}
		set
		{
			if (_StatusMessage != value)
			{
				_StatusMessage = value;
				OnPropertyChanged("StatusMessage");
			}
		}
	}

	public int? ItemsInPool
	{
		get
		{
			return _ItemsInPool;
		}
		set
		{
			if (_ItemsInPool != value)
			{
				_ItemsInPool = value;
				OnPropertyChanged("ItemsInPool");
			}
		}
	}

	/// <summary>
	/// Sums only the items that have a length; for example, items of 2 min, none and 3 min give 5
	/// min. PoolItems must be set first, because iterating a null collection throws.
	/// </summary>
	public TimeSpan TotalLength
	{
		get
		{
			TimeSpan result = default(TimeSpan);
			foreach (PoolItemViewModel poolItem in _PoolItems)
			{
				if (poolItem.Length.HasValue)
				{
					result += poolItem.Length.Value;
				}
			}
			return result;
		}
	}

	public DateTimeOffset? LastUpdate
	{
		get
		{
			return _LastUpdate;
		}
		set
		{
			if (_LastUpdate != value)
			{
				_LastUpdate = value;
				OnPropertyChanged("LastUpdate");
			}
		}
	}

	public ICommand RefreshPoolCommand
	{
		get
		{
			return _RefreshPoolCommand;
		}
		set
		{
			if (_RefreshPoolCommand != value)
			{
				_RefreshPoolCommand = value;
				OnPropertyChanged("RefreshPoolCommand");
			}
		}
	}

	public ICommand PrintPoolCommand
	{
		get
		{
			return _PrintPoolCommand;
		}
		set
		{
			if (_PrintPoolCommand != value)
			{
				_PrintPoolCommand = value;
				OnPropertyChanged("PrintPoolCommand");
			}
		}
	}
}
