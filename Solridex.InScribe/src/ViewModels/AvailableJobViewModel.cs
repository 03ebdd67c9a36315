/*
 * Holds one row of the available-jobs list as bindable properties. These cover when the job was
 * dictated and how long it runs, two identifiers and a transcription number, priority and dates,
 * progress flags, and display strings for client, author, document type, location and lesson. Most
 * value-typed members are nullable, so an unset date, length, number or priority stays null rather
 * than taking a default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A job in the available-jobs list: the loaded job's dates, ids and state, with client, author, document type and location shown as text.
/// </summary>
public class AvailableJobViewModel : ObservableViewModel
{
  private DateTime? _DateDictated;
  public DateTime? DateDictated { get => _DateDictated; set => Set(ref _DateDictated, value); }
  private TimeSpan? _DictationLength;
  public TimeSpan? DictationLength { get => _DictationLength; set => Set(ref _DictationLength, value); }
  /// <summary>
  /// LocalId is a non-nullable Guid, so a job whose id was never assigned holds Guid.Empty here.
  /// RemoteId, a Uri, and TranscriptionID, an int?, instead stay null until set.
  /// </summary>
  private Guid _LocalId;
  public Guid LocalId { get => _LocalId; set => Set(ref _LocalId, value); }
  private Uri _RemoteId;
  public Uri RemoteId { get => _RemoteId; set => Set(ref _RemoteId, value); }
  private int? _TranscriptionID;
  public int? TranscriptionID { get => _TranscriptionID; set => Set(ref _TranscriptionID, value); }
  private int? _Priority;
  public int? Priority { get => _Priority; set => Set(ref _Priority, value); }
  /// <summary>
  /// DueDate and DateQueued are DateTimeOffset? and so carry an offset, while DateDictated is a
  /// plain DateTime? with none. Comparing them means converting one kind to the other.
  /// </summary>
  private DateTimeOffset? _DueDate;
  public DateTimeOffset? DueDate { get => _DueDate; set => Set(ref _DueDate, value); }
  /// <summary>
  /// IsDone, IsUpload and IsUploading are three independent booleans with no link between them in
  /// this type, so each must be set by its caller.
  /// </summary>
  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
  private bool _IsUpload;
  public bool IsUpload { get => _IsUpload; set => Set(ref _IsUpload, value); }
  private bool _IsUploading;
  public bool IsUploading { get => _IsUploading; set => Set(ref _IsUploading, value); }
  private DateTimeOffset? _DateQueued;
  public DateTimeOffset? DateQueued { get => _DateQueued; set => Set(ref _DateQueued, value); }
  private string _TranscriptionInfo;
  public string TranscriptionInfo { get => _TranscriptionInfo; set => Set(ref _TranscriptionInfo, value); }
  private string _Client;
  public string Client { get => _Client; set => Set(ref _Client, value); }
  private string _Author;
  public string Author { get => _Author; set => Set(ref _Author, value); }
  private string _DocumentType;
  public string DocumentType { get => _DocumentType; set => Set(ref _DocumentType, value); }
  private string _Location;
  public string Location { get => _Location; set => Set(ref _Location, value); }
  private string _LessonName;
  public string LessonName { get => _LessonName; set => Set(ref _LessonName, value); }
  private string _LessonTopic;
  public string LessonTopic { get => _LessonTopic; set => Set(ref _LessonTopic, value); }
}
