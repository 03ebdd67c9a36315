/*
 * Describes one template: a Uri identifier, a name, three related URLs, a dismiss flag, and notes
 * with their last update time. It also holds visible and non-visible character counts, both for
 * the content and for the template, and the content text with its format. Each setter raises
 * PropertyChanged only when the value differs, and ToString returns the identifier's text.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels;

public class TemplateViewModel : INotifyPropertyChanged
{
  private Uri _Id;
  public Uri Id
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

  private Uri _EditMediaURL;
  public Uri EditMediaURL
  {
    get { return _EditMediaURL; }
    set
    {
      if (_EditMediaURL != value)
      {
        _EditMediaURL = value;
        OnPropertyChanged(nameof(EditMediaURL));
      }
    }
  }

  private Uri _TemplateURL;
  public Uri TemplateURL
  {
    get { return _TemplateURL; }
    set
    {
      if (_TemplateURL != value)
      {
        _TemplateURL = value;
        OnPropertyChanged(nameof(TemplateURL));
      }
    }
  }

  private Uri _CDAOptionsURL;
  public Uri CDAOptionsURL
  {
    get { return _CDAOptionsURL; }
    set
    {
      if (_CDAOptionsURL != value)
      {
        _CDAOptionsURL = value;
        OnPropertyChanged(nameof(CDAOptionsURL));
      }
    }
  }

  private bool? _CanDismiss;
  public bool? CanDismiss
  {
    get
    {
      return _CanDismiss;
    }
    set
    {
      if (_CanDismiss != value)
      {
        _CanDismiss = value;
        OnPropertyChanged(nameof(CanDismiss));
      }
    }
  }

  private string _MTNotes;
  public string MTNotes
  {
    get
    {
      return _MTNotes;
    }
    set
    {
      // String comparison is ordinal, so changing only letter case, such as note to Note, still
      // counts as a change.
      if (_MTNotes != value)
      {
        _MTNotes = value;
        OnPropertyChanged(nameof(MTNotes));
      }
    }
  }

  private DateTimeOffset? _LastMTNotesUpdate;
  public DateTimeOffset? LastMTNotesUpdate
  {
    get
    {
      return _LastMTNotesUpdate;
    }
    set
    {
      // DateTimeOffset compares the instant, not the offset. Assigning 09:00+01:00 over
      // 08:00+00:00 is no change and keeps the old offset.
      if (_LastMTNotesUpdate != value)
      {
        _LastMTNotesUpdate = value;
        OnPropertyChanged(nameof(LastMTNotesUpdate));
      }
    }
  }

  private int? _VisibleCharacters;
  public int? VisibleCharacters
  {
    get
    {
      return _VisibleCharacters;
    }
    set
    {
      // The four counts are independent nullable ints. Nothing here checks them against Content or
      // against each other, and setting Content does not refresh them.
      if (_VisibleCharacters != value)
      {
        _VisibleCharacters = value;
        OnPropertyChanged(nameof(VisibleCharacters));
      }
    }
  }

  private int? _NonVisibleCharacters;
  public int? NonVisibleCharacters
  {
    get
    {
      return _NonVisibleCharacters;
    }
    set
    {
      if (_NonVisibleCharacters != value)
      {
        _NonVisibleCharacters = value;
        OnPropertyChanged(nameof(NonVisibleCharacters));
      }
    }
  }

  private int? _TemplateVisibleCharacters;
  public int? TemplateVisibleCharacters
  {
    get
    {
      return _TemplateVisibleCharacters;
    }
    set
    {
      if (_TemplateVisibleCharacters != value)
      {
        _TemplateVisibleCharacters = value;
        OnPropertyChanged(nameof(TemplateVisibleCharacters));
      }
    }
  }

  private int? _TemplateNonVisibleCharacters;
  public int? TemplateNonVisibleCharacters
  {
    get
    {
      return _TemplateNonVisibleCharacters;
    }
    set
    {
      if (_TemplateNonVisibleCharacters != value)
      {
        _TemplateNonVisibleCharacters = value;
        OnPropertyChanged(nameof(TemplateNonVisibleCharacters));
      }
    }
  }

  private string _Content;
  /// <summary>The template's text in ContentFormat.</summary>
  public string Content
  {
    get
    {
      return _Content;
    }
    set
    {
      if (_Content != value)
      {
        _Content = value;
        OnPropertyChanged(nameof(Content));
      }
    }
  }

  /// <summary>
  /// Content and ContentFormat are set separately, and each raises its own event. A listener may
  /// therefore briefly see new text paired with the old format between the two assignments.
  /// </summary>
  private Solridex.Editor.Common.ContentFormat _ContentFormat;
  public Solridex.Editor.Common.ContentFormat ContentFormat
  {
    get
    {
      return _ContentFormat;
    }
    set
    {
      if (_ContentFormat != value)
      {
        _ContentFormat = value;
        OnPropertyChanged(nameof(ContentFormat));
      }
    }
  }

  public event PropertyChangedEventHandler PropertyChanged;

  private void OnPropertyChanged(string propertyName)
  {
    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
  }

  public override string ToString()
  {
    // Id must be set. With a null Id this dereference throws NullReferenceException instead of
    // returning text.
    return _Id.ToString();
  }
}
