/*
 * Holds the identity and settings of one signed-in user and raises PropertyChanged whenever a
 * property's value changes. Each setter compares the new value with its backing field and notifies
 * only on a difference, so assigning the same value raises nothing. The session also owns an
 * optional exclusive file handle, which SessionSubsystem.TryExclusiveLock sets and which is closed
 * when the session is disposed.
 */
using System;
using System.ComponentModel;
using System.IO;
using Solridex.InScribe.ServiceProxy.Data;

namespace Solridex.InScribe.Subsystems.Session;

public class Session : IDisposable, INotifyPropertyChanged {
    /// <summary>
    /// Set once Dispose has run, so later Dispose calls return without touching the handle again.
    /// </summary>
    bool disposed = false;

    ISessionToken _Token;
    Uri _Identity;
    string _CompanyCode;
    string _UserName;
    int _UserId;
    bool _IsTrainingMode;
    string _SystemName;

    /// <summary>
    /// Values go straight into the backing fields, so construction raises no PropertyChanged
    /// events.
    /// </summary>
    public Session (ISessionToken token, Uri identity, string companyCode, string userName, int userId, bool isTrainingMode, string systemName)
    {
        _Token = token;
        _Identity = identity;
        _CompanyCode = companyCode;
        _UserName = userName;
        _UserId = userId;
        _IsTrainingMode = isTrainingMode;
        _SystemName = systemName;
    }

    public ISessionToken Token {
        get { return _Token; }
        set {
            // The token is typed as an interface, so this is a reference comparison: a different
            // object with equal content still counts as a change.
            if (_Token != value) {
                _Token = value;
                OnPropertyChanged (nameof (Token));
            }
        }
    }

    public Uri Identity {
        get { return _Identity; }
        set {
            if (_Identity != value) {
                _Identity = value;
                OnPropertyChanged (nameof (Identity));
            }
        }
    }

    public string CompanyCode {
        get { return _CompanyCode; }
        set {
            // String inequality is by value, so assigning an equal string from another source
            // raises no event.
            if (_CompanyCode != value) {
                _CompanyCode = value;
                OnPropertyChanged (nameof (CompanyCode));
            }
        }
    }

    public string UserName {
        get { return _UserName; }
        set {
            if (_UserName != value) {
                _UserName = value;
                OnPropertyChanged (nameof (UserName));
            }
        }
    }

    public int UserId {
        get { return _UserId; }
        set {
            if (_UserId != value) {
                _UserId = value;
                OnPropertyChanged (nameof (UserId));
            }
        }
    }

    public bool IsTrainingMode {
        get { return _IsTrainingMode; }
        set {
            if (_IsTrainingMode != value) {
                _IsTrainingMode = value;
                OnPropertyChanged (nameof (IsTrainingMode));
            }
        }
    }

    public string SystemName {
        get { return _SystemName; }
        set {
            if (_SystemName != value) {
                _SystemName = value;
                OnPropertyChanged (nameof (SystemName));
            }
        }
    }

    /// <summary>
    /// The sub folder that keeps this user's files (database, jobs) apart from other users of the
    /// same workstation: the company code, then the user name, e.g. "ACME\jsmith".
    /// </summary>
    public string GetUserFolderSuffix ()
    {
        return Path.Combine (CompanyCode, UserName);
    }

    /// <summary>
    /// The user's company user settings (permissions), loaded from the service as the session starts.
    /// </summary>
    public Database.Entities.CompanyUserSettings UserSettings { get; set; }

    /// <summary>
    /// Holds the stream whose open handle keeps the per-user lock file locked; closing it releases
    /// the lock for the next session of the same user and company.
    /// </summary>
    internal FileStream? ExclusiveFileHandle { get; set; }

    protected virtual void Dispose (bool disposing)
    {
        if (disposed)
            return;

        // The handle is only closed on an explicit Dispose, when disposing is true, and is then
        // set to null so a repeated close is not attempted.
        if (disposing && ExclusiveFileHandle != null) {
            ExclusiveFileHandle.Close ();
            ExclusiveFileHandle = null;
        }

        disposed = true;
    }

    public void Dispose ()
    {
        Dispose (true);
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    void OnPropertyChanged (string propertyName)
    {
        PropertyChanged?.Invoke (this, new PropertyChangedEventArgs (propertyName));
    }
}
