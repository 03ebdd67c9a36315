/*
 * Collects the folders where training content is installed and hands them to a training proxy,
 * which loads programs from them when a training-mode session starts. The folder list is rebuilt
 * from the legacy folder given to Initialize plus the InstallLocation values found in the
 * registry. Only folders that exist are kept, and a repeat of an earlier entry that differs just
 * in letter case is dropped. The proxy arrives through ProxyChanged and the session through
 * StartingSessionAsync, and both arrive only after Initialize has registered this object with both
 * subsystems.
 */
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.TrainingProxy;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Training
{
  public class TrainingSubsystem : IConnectionSettingsSubsystemSink, ISessionSubsystemSink
  {
    /// <summary>
    /// Reflects the list as of the last Initialize or RefreshProgramsAsync call, not the current
    /// disk state; true once at least one existing folder survived that rebuild.
    /// </summary>
    public bool IsInstalled
    {
      get
      {
        return this.trainingDirectories.Count > 0;
      }
    }

    /// <summary>
    /// Subkey names appended to each root below; every root and key pair is probed, which gives
    /// sixteen registry lookups per rebuild.
    /// </summary>
    private static readonly string[] TRAINING_INSTALL_PATH_REGISTRY_KEYS =
    {
      "PracticeDraftsStructured",
      "InScribe6Training",
      "PracticeDraftsUnstructured",
      "ShadowScribeUnstructured"
    };

    /// <summary>
    /// Current-user roots come before local-machine roots, so their locations come first in the
    /// rebuilt list.
    /// </summary>
    private static readonly string[] TRAINING_INSTALL_PATH_REGISTRY_ROOTS =
    {
      "HKEY_CURRENT_USER\\Software\\Solridex\\InScribe 6\\Training",
      "HKEY_CURRENT_USER\\Software\\WOW6432Node\\Solridex\\InScribe 6\\Training",
      "HKEY_LOCAL_MACHINE\\Software\\Solridex\\InScribe 6\\Training",
      "HKEY_LOCAL_MACHINE\\Software\\WOW6432Node\\Solridex\\InScribe 6\\Training",
    };

    private string legacyTrainingDirectory;
    private List<string> trainingDirectories = new List<string>();
    private TraceSource traceSource;
    private SessionSubsystem sessionSubsystem;
    private Session.Session session;
    private ConnectionSettingsSubsystem connectionSettingsSubsystem;
    /// <summary>
    /// Set only through SetProxy from ProxyChanged, so it stays null until the connection settings
    /// subsystem reports a TrainingProxy.
    /// </summary>
    private TrainingProxy.TrainingProxy __privateProxy; // GetProxy()

    public TrainingSubsystem()
    {
      this.traceSource = InScribeLoggerFactory.GetLogger(this.GetType().FullName);
    }

    public void Initialize(string legacyTrainingDirectory,
                           SessionSubsystem sessionSubsystem,
                           ConnectionSettingsSubsystem connectionSettingsSubsystem)
    {
      this.traceSource.TraceEvent(TraceEventType.Start,
                                  0,
                                  "Initialize: {0}",
                                  new object[] { this.trainingDirectories });

      try
      {
        // Stored before the rebuild because UpdateTrainingDirectories always puts this folder
        // first; a null or missing path fails Directory.Exists and is skipped.
        this.legacyTrainingDirectory = legacyTrainingDirectory;

        this.UpdateTrainingDirectories();

        this.sessionSubsystem = sessionSubsystem;
        this.sessionSubsystem.AddListener(this);

        this.connectionSettingsSubsystem = connectionSettingsSubsystem;
        this.connectionSettingsSubsystem.AddListener(this);
      }
      finally
      {
        this.traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    public async Task RefreshProgramsAsync()
    {
      this.traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshProgramsAsync");

      try
      {
        // The list is rebuilt even when no proxy is set, so IsInstalled is current in that case;
        // only the program load is skipped.
        this.UpdateTrainingDirectories();

        TrainingProxy.TrainingProxy proxy = this.GetProxy();

        if (proxy == null)
        {
          return;
        }

        await proxy.LoadProgramsAsync(this.trainingDirectories);
      }
      finally
      {
        this.traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Candidates are tried in order, legacy folder first and then registry locations by root and
    /// key, and the first spelling of a path is kept. Example: legacy C:\Train, registry c:\train
    /// and D:\X where D:\X is absent gives [C:\Train].
    /// </summary>
    private void UpdateTrainingDirectories()
    {
      this.trainingDirectories.Clear();

      List<string> trainingDirectories = new List<string>
      {
        this.legacyTrainingDirectory
      };

      trainingDirectories.AddRange(this.GetTrainingDirectories());

      foreach (string trainingDirectory in trainingDirectories)
      {
        if (!Directory.Exists(trainingDirectory))
        {
          continue;
        }

        bool directoryAlreadyExists = this.trainingDirectories
          .Any(d => string.Equals(d,
                                  trainingDirectory,
                                  StringComparison.InvariantCultureIgnoreCase));

        if (directoryAlreadyExists)
        {
          continue;
        }

        this.trainingDirectories.Add(trainingDirectory);
      }
    }

    private IEnumerable<string> GetTrainingDirectories()
    {
      List<string> directories = new List<string>();

      // The install locations are kept in the Windows registry; elsewhere (the tests) there are none.
      if (!OperatingSystem.IsWindows())
      {
        return directories;
      }

      foreach (string registryRoot in TRAINING_INSTALL_PATH_REGISTRY_ROOTS)
      {
        foreach (string registryKey in TRAINING_INSTALL_PATH_REGISTRY_KEYS)
        {
          string registryItem = Path.Combine(registryRoot, registryKey);
          // Registry.GetValue gives null when the key is missing, and the as-cast also turns a
          // non-string value into null, so both are skipped below.
          string location = Registry.GetValue(registryItem, "InstallLocation", null) as string;

          if (!string.IsNullOrWhiteSpace(location))
          {
            directories.Add(location);
          }
        }
      }

      return directories;
    }

    public TrainingProxy.TrainingProxy GetProxy()
    {
      return this.__privateProxy;
    }

    private void SetProxy(TrainingProxy.TrainingProxy proxy)
    {
      this.__privateProxy = proxy;
    }

    void IConnectionSettingsSubsystemSink.ProxyChanged(ServiceProxy.IProxy proxy)
    {
      // A proxy of any other type becomes null through the cast, which clears the stored training
      // proxy.
      TrainingProxy.TrainingProxy trainingProxy = proxy as TrainingProxy.TrainingProxy;
      this.SetProxy(trainingProxy);
    }

    public Task CloseSessionAsync(SessionSubsystem subsystem, Session.Session session)
    {
      this.session = null;
      return Task.FromResult(0);
    }

    public async Task StartingSessionAsync(SessionSubsystem subsystem, Session.Session session)
    {
      this.session = session;

      // Sessions outside training mode are stored but trigger no proxy setup or program load.
      if (!this.session.IsTrainingMode)
      {
        return;
      }

      // Session details go to the proxy before the refresh so the program load runs with them.
      this.GetProxy().SetSessionSettings(session.Identity,
                                         session.UserName,
                                         session.UserId,
                                         session.Token.UserURL,
                                         session.CompanyCode);

      await this.RefreshProgramsAsync();
    }

    public Task StartedSessionAsync(SessionSubsystem subsystem, Session.Session session)
    {
      return Task.FromResult(0);
    }
  }
}
