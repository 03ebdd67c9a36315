/*
 * Holds one saved login record: its id, company code, user name, display name, last login time and
 * server id, each written through Set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A remembered login (user name and company code) for a server.
/// </summary>
public class LoginCredentialsViewModel : ObservableViewModel
{
  private string _Id;
  public string Id { get => _Id; set => Set(ref _Id, value); }
  private string _CompanyCode;
  public string CompanyCode { get => _CompanyCode; set => Set(ref _CompanyCode, value); }
  private string _UserName;
  public string UserName { get => _UserName; set => Set(ref _UserName, value); }
  private string _DisplayName;
  public string DisplayName { get => _DisplayName; set => Set(ref _DisplayName, value); }
  /// <summary>
  /// Nullable, so a record can exist with no last login time; null is the starting value.
  /// </summary>
  private DateTimeOffset? _LastLogin;
  public DateTimeOffset? LastLogin { get => _LastLogin; set => Set(ref _LastLogin, value); }
  private string _ServerId;
  public string ServerId { get => _ServerId; set => Set(ref _ServerId, value); }
}
