/*
 * Holds one pool entry as settable properties, each kept in a backing field and written through
 * the base class's Set. No property here is computed from another, so values such as DueDate and
 * TurnAroundTime are only what the caller assigns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A work item offered in the pool, with its client, author, location and document type resolved.
/// </summary>
public class PoolItemViewModel : ObservableViewModel
{
  private ClientViewModel _Client;
  public ClientViewModel Client { get => _Client; set => Set(ref _Client, value); }
  private AuthorViewModel _Author;
  public AuthorViewModel Author { get => _Author; set => Set(ref _Author, value); }
  private DocumentTypeViewModel _DocumentType;
  public DocumentTypeViewModel DocumentType { get => _DocumentType; set => Set(ref _DocumentType, value); }
  private LocationViewModel _Location;
  public LocationViewModel Location { get => _Location; set => Set(ref _Location, value); }
  /// <summary>
  /// Nullable, so a missing received date stays null instead of defaulting to DateTimeOffset's
  /// minimum value.
  /// </summary>
  private DateTimeOffset? _DateDictationReceived;
  public DateTimeOffset? DateDictationReceived { get => _DateDictationReceived; set => Set(ref _DateDictationReceived, value); }
  private TimeSpan? _Length;
  public TimeSpan? Length { get => _Length; set => Set(ref _Length, value); }
  /// <summary>
  /// Null means no priority was given, which stays distinct from any number, including 0.
  /// </summary>
  private int? _Priority;
  public int? Priority { get => _Priority; set => Set(ref _Priority, value); }
  private string _ReceiptCode;
  public string ReceiptCode { get => _ReceiptCode; set => Set(ref _ReceiptCode, value); }
  /// <summary>
  /// An int? so an entry without a transcription number holds null rather than 0.
  /// </summary>
  private int? _TranscriptionId;
  public int? TranscriptionId { get => _TranscriptionId; set => Set(ref _TranscriptionId, value); }
  /// <summary>
  /// DueDate and TurnAroundTime are stored independently, and nothing here keeps them consistent
  /// with each other or with DateDictationReceived.
  /// </summary>
  private DateTimeOffset? _DueDate;
  public DateTimeOffset? DueDate { get => _DueDate; set => Set(ref _DueDate, value); }
  private TimeSpan? _TurnAroundTime;
  public TimeSpan? TurnAroundTime { get => _TurnAroundTime; set => Set(ref _TurnAroundTime, value); }
}
