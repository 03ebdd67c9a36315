/*
 * Holds one authenticator's id and name, both as parts and as ready-made FullName and DisplayName
 * strings that nothing here derives from the parts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A clinician who can authenticate (sign) a transcription.
/// </summary>
public class AuthenticatorViewModel : ObservableViewModel
{
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  private string _FullName;
  public string FullName { get => _FullName; set => Set(ref _FullName, value); }
  private string _FirstName;
  public string FirstName { get => _FirstName; set => Set(ref _FirstName, value); }
  private string _MiddleName;
  public string MiddleName { get => _MiddleName; set => Set(ref _MiddleName, value); }
  private string _LastName;
  public string LastName { get => _LastName; set => Set(ref _LastName, value); }
  private string _Prefix;
  public string Prefix { get => _Prefix; set => Set(ref _Prefix, value); }
  private string _Suffix;
  public string Suffix { get => _Suffix; set => Set(ref _Suffix, value); }
  /// <summary>
  /// Nullable, so unset stays distinct from false.
  /// </summary>
  private bool? _UseCommaBeforeSuffix;
  public bool? UseCommaBeforeSuffix { get => _UseCommaBeforeSuffix; set => Set(ref _UseCommaBeforeSuffix, value); }
  /// <summary>
  /// Unlike AuthorViewModel this type does not override ToString, so where it is shown as plain
  /// text the object's type name appears rather than DisplayName.
  /// </summary>
  private string _DisplayName;
  public string DisplayName { get => _DisplayName; set => Set(ref _DisplayName, value); }
}
