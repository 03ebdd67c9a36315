/*
 * Holds the terms one company has with one client as bindable properties. These are an optional
 * automatic check-in interval, permission and QA flags, a count of status levels, and whether this
 * is the client's primary company.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// What the company may do for a client.
/// </summary>
public class CompanyClientRelationshipViewModel : ObservableViewModel
{
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  /// <summary>
  /// Every setting here is nullable, so null marks a term left unset, distinct from false or zero;
  /// readers decide how to treat it.
  /// </summary>
  private TimeSpan? _AutomaticDictationCheckIn;
  public TimeSpan? AutomaticDictationCheckIn { get => _AutomaticDictationCheckIn; set => Set(ref _AutomaticDictationCheckIn, value); }
  private bool? _CanAddAssociates;
  public bool? CanAddAssociates { get => _CanAddAssociates; set => Set(ref _CanAddAssociates, value); }
  private bool? _CanKeepWorkLocal;
  public bool? CanKeepWorkLocal { get => _CanKeepWorkLocal; set => Set(ref _CanKeepWorkLocal, value); }
  private bool? _EnableClientFeedback;
  public bool? EnableClientFeedback { get => _EnableClientFeedback; set => Set(ref _EnableClientFeedback, value); }
  private bool? _EnableRetrieveAndCorrect;
  public bool? EnableRetrieveAndCorrect { get => _EnableRetrieveAndCorrect; set => Set(ref _EnableRetrieveAndCorrect, value); }
  private bool? _MarkTextFromPriorTranscriptionAsQT;
  public bool? MarkTextFromPriorTranscriptionAsQT { get => _MarkTextFromPriorTranscriptionAsQT; set => Set(ref _MarkTextFromPriorTranscriptionAsQT, value); }
  private bool? _QABeforeRelease;
  public bool? QABeforeRelease { get => _QABeforeRelease; set => Set(ref _QABeforeRelease, value); }
  private bool? _QAIsOptional;
  public bool? QAIsOptional { get => _QAIsOptional; set => Set(ref _QAIsOptional, value); }
  /// <summary>
  /// StatusLevels is an int? with no range check here, so zero or a negative number is accepted as
  /// readily as a positive one.
  /// </summary>
  private int? _StatusLevels;
  public int? StatusLevels { get => _StatusLevels; set => Set(ref _StatusLevels, value); }
  private bool? _IsClientPrimaryCompany;
  public bool? IsClientPrimaryCompany { get => _IsClientPrimaryCompany; set => Set(ref _IsClientPrimaryCompany, value); }
}
