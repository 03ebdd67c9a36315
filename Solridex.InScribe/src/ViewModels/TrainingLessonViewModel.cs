/*
 * Holds one training lesson's name, topic, number, file path and selection state, and derives
 * DisplayName from the name and topic. OnPropertyChanged first notifies listeners. Then, only for
 * LessonName or LessonTopic changes, it rebuilds DisplayName, whose own setter raises a second
 * notification.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels;

public class TrainingLessonViewModel : INotifyPropertyChanged
{
  private string _LessonName;
  public string LessonName
  {
    get
    {
      return _LessonName;
    }
    set
    {
      if (_LessonName != value)
      {
        _LessonName = value;
        OnPropertyChanged(nameof(LessonName));
      }
    }
  }

  private string _LessonTopic;
  public string LessonTopic
  {
    get
    {
      return _LessonTopic;
    }
    set
    {
      if (_LessonTopic != value)
      {
        _LessonTopic = value;
        OnPropertyChanged(nameof(LessonTopic));
      }
    }
  }

  private int? _Number;
  public int? Number
  {
    get
    {
      return _Number;
    }
    set
    {
      if (_Number != value)
      {
        _Number = value;
        OnPropertyChanged(nameof(Number));
      }
    }
  }

  private string _FilePath;
  public string FilePath
  {
    get
    {
      return _FilePath;
    }
    set
    {
      if (_FilePath != value)
      {
        _FilePath = value;
        OnPropertyChanged(nameof(FilePath));
      }
    }
  }

  private string _DisplayName;
  /// <summary>
  /// DisplayName may be assigned directly, but the next LessonName or LessonTopic change overwrites
  /// it.
  /// </summary>
  public string DisplayName
  {
    get
    {
      return _DisplayName;
    }
    set
    {
      if (_DisplayName != value)
      {
        _DisplayName = value;
        OnPropertyChanged(nameof(DisplayName));
      }
    }
  }

  private bool _IsSelected;
  public bool IsSelected
  {
    get
    {
      return _IsSelected;
    }
    set
    {
      if (_IsSelected != value)
      {
        _IsSelected = value;
        OnPropertyChanged(nameof(IsSelected));
      }
    }
  }

  public event PropertyChangedEventHandler PropertyChanged;

  private void OnPropertyChanged(string propertyName)
  {
    var handler = PropertyChanged;
    if (handler != null)
    {
      handler(this, new PropertyChangedEventArgs(propertyName));
    }

    // Setting DisplayName re-enters this method with a name not matched here, so there is no loop.
    if (propertyName == nameof(LessonName) || propertyName == nameof(LessonTopic))
    {
      // Null parts are dropped. Name Lesson 1 with topic null gives Lesson 1, and topic Verbs with
      // name null gives Verbs. Both null gives null, and both set gives Lesson 1 Verbs.
      if (LessonName == null)
      {
        DisplayName = LessonTopic;
        return;
      }

      if (LessonTopic == null)
      {
        DisplayName = LessonName;
        return;
      }

      DisplayName = string.Format("{0} {1}", LessonName, LessonTopic);
    }
  }
}
