/*
 * Holds one server entry: its identifier, display name, address, last connection time and sort
 * priority. Each setter raises PropertyChanged only when the new value differs from the stored
 * one, so bound views refresh only on real changes.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels;

public class ServerViewModel : INotifyPropertyChanged
{
  private string _Id;
  public string Id
  {
    get
    {
      return _Id;
    }
    set
    {
      if (_Id != value)
      {
        _Id = value;
        OnPropertyChanged(nameof(Id));
      }
    }
  }

  private string _Name;
  public string Name
  {
    get
    {
      return _Name;
    }
    set
    {
      if (_Name != value)
      {
        _Name = value;
        OnPropertyChanged(nameof(Name));
      }
    }
  }

  private Uri _Address;
  public Uri Address
  {
    get
    {
      return _Address;
    }
    set
    {
      // Uri overloads !=, so addresses are compared by value. Assigning a new Uri with the same
      // text raises nothing.
      if (_Address != value)
      {
        _Address = value;
        OnPropertyChanged(nameof(Address));
      }
    }
  }

  private DateTimeOffset? _LastConnection;
  public DateTimeOffset? LastConnection
  {
    get
    {
      return _LastConnection;
    }
    set
    {
      // DateTimeOffset equality compares only the instant, so 14:00+02:00 equals 12:00+00:00.
      // Assigning the second over the first keeps the old offset and raises nothing.
      if (_LastConnection != value)
      {
        _LastConnection = value;
        OnPropertyChanged(nameof(LastConnection));
      }
    }
  }

  private int _SortPriority;
  public int SortPriority
  {
    get
    {
      return _SortPriority;
    }
    set
    {
      if (_SortPriority != value)
      {
        _SortPriority = value;
        OnPropertyChanged(nameof(SortPriority));
      }
    }
  }

  public event PropertyChangedEventHandler PropertyChanged;

  private void OnPropertyChanged(string propertyName)
  {
    // Copying the delegate first keeps a subscriber that detaches between the check and the call
    // from causing a null invocation.
    var handler = PropertyChanged;
    if (handler != null)
    {
      handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
