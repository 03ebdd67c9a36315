/*
 * Holds five nullable show/hide flags for the editor, demographics, ratings, lists and the status
 * bar. It raises PropertyChanged with the property name whenever one of them changes value.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels;

public class ToolBarConfigurationViewModel : INotifyPropertyChanged
{
  private bool? _ShowEditor;
  private bool? _ShowDemographics;
  private bool? _ShowRatings;
  private bool? _ShowLists;
  private bool? _ShowStatusBar;

  public event PropertyChangedEventHandler PropertyChanged;

  private void OnPropertyChanged(string propertyName)
  {
    // Copying the delegate to a local keeps the null check and the call on the same handler list,
    // even if subscribers change in between.
    var handler = PropertyChanged;
    if (handler != null)
    {
      handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }

  public bool? ShowEditor
  {
    get
    {
      return _ShowEditor;
    }
    set
    {
      // Null, true and false are three distinct states. Moving between any two of them raises the
      // event, while reassigning the same one does not.
      if (_ShowEditor != value)
      {
        _ShowEditor = value;
        OnPropertyChanged(nameof(ShowEditor));
      }
    }
  }

  public bool? ShowDemographics
  {
    get
    {
      return _ShowDemographics;
    }
    set
    {
      if (_ShowDemographics != value)
      {
        _ShowDemographics = value;
        OnPropertyChanged(nameof(ShowDemographics));
      }
    }
  }

  public bool? ShowRatings
  {
    get
    {
      return _ShowRatings;
    }
    set
    {
      if (_ShowRatings != value)
      {
        _ShowRatings = value;
        OnPropertyChanged(nameof(ShowRatings));
      }
    }
  }

  public bool? ShowLists
  {
    get
    {
      return _ShowLists;
    }
    set
    {
      if (_ShowLists != value)
      {
        _ShowLists = value;
        OnPropertyChanged(nameof(ShowLists));
      }
    }
  }

  public bool? ShowStatusBar
  {
    get
    {
      return _ShowStatusBar;
    }
    set
    {
      if (_ShowStatusBar != value)
      {
        _ShowStatusBar = value;
        OnPropertyChanged(nameof(ShowStatusBar));
      }
    }
  }
}
