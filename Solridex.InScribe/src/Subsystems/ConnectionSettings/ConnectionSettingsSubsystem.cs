/*
 * Keeps one in-memory connection-settings object that holds servers, login credentials and a few
 * flags, loads it from an XML file and writes it back. InitializeAsync must run first: it records
 * the file paths, copies a default file into place on first run and calls LoadAsync. LoadAsync
 * merges server entries from the default file and runs a one-time region migration, which saves at
 * once. Other calls read or change the in-memory object, and nothing reaches disk until SaveAsync.
 * Registered listeners are told when the proxy changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;

// ReSharper disable once CheckNamespace
namespace Solridex.InScribe.Subsystems.ConnectionSettings
{
	using Solridex.InScribe.Subsystems.ConnectionSettings.Entities;

	public class ConnectionSettingsSubsystem
	{
		/// <summary>
		/// A HashSet, so each sink is held at most once. AddListener still checks first, so that it
		/// can log a duplicate add.
		/// </summary>
		private readonly HashSet<IConnectionSettingsSubsystemSink> observers = new HashSet<IConnectionSettingsSubsystemSink>();

		/// <summary>
		/// Set by InitializeAsync and used by LoadAsync and SaveAsync, so those two must not run
		/// before it.
		/// </summary>
		private string settingsFilePath;
		/// <summary>
		/// May be null or blank. Then no default copy or merge happens.
		/// </summary>
		private string defaultSettingsFilePath;

		private TraceSource traceSource;

		/// <summary>
		/// True only when InitializeAsync found no user settings file, even if no default file
		/// existed to copy either.
		/// </summary>
		private bool isFirstRun = false;

		// legacy region settings.
		private const string ANZRegionServerID = "https://transcription.region-one.example/ShadowSync/#anz";
		/// <summary>
		/// These two constants are the source and target server IDs that LoadAsync passes to
		/// MigrateRegionAsync.
		/// </summary>
		private const string AUSRegionServerID = "https://transcription.region-one-au.example/ShadowSync/";

		/// <summary>
		/// The namespace for the root "Settings" element that SaveAsync writes.
		/// </summary>
		private const string NS_CONNECTIONSETTINGS = "http://solridex.com/InScribe/6/ConnectionSettings";


		/// <summary>
		/// Gets or sets whether last used dictations should be downloaded after login
		/// </summary>
		public bool DownloadDictationsOnLogin
		{
			// The stored value is nullable, so an unset value reads as true here, the same default
			// the constructor sets.
			get { return this.connectionSettings.DownloadDictationsOnLogin.GetValueOrDefault(true); }
			set { this.connectionSettings.DownloadDictationsOnLogin = value; }
		}


		/// <summary>
		/// Gets or sets whether this is currently running as a training edition.
		/// </summary>
		public bool IsTrainingMode
		{
			get { return this.connectionSettings.IsTrainingMode.GetValueOrDefault(true); }
			set { this.connectionSettings.IsTrainingMode = value; }
		}


		/// <summary>
		/// Gets whether this edition is hiding download information on new editions.
		/// </summary>
		public bool HideAvailableUpgrades
		{
			get { return this.connectionSettings.HideAvailableUpgrades.GetValueOrDefault(false); }
			set { this.connectionSettings.HideAvailableUpgrades = value; }
		}


		/// <summary>
		/// Gets or sets user settings localization file
		/// </summary>
		public string LocalizedLanguage
		{
			get { return this.connectionSettings.LocalizedLanguage; }
			set { this.connectionSettings.LocalizedLanguage = value; }
		}


		/// <summary>
		/// Gets or sets the tracking identifier of this installation.
		/// </summary>
		public string InstallationTrackingIdentifier
		{
			get { return this.connectionSettings.InstallationTrackingIdentifier; }
			set { this.connectionSettings.InstallationTrackingIdentifier = value; }
		}


		/// <summary>
		/// Gets or sets the name of the workstation
		/// </summary>
		public string WorkstationName
		{
			get { return this.connectionSettings.WorkstationName; }
			set { this.connectionSettings.WorkstationName = value; }
		}


		/// <summary>
		/// Replaced in whole by UpdateSettings. After the constructor or UpdateSettings,
		/// Credentials and Servers are never null, and the accessors below rely on that.
		/// </summary>
		private ConnectionSettings connectionSettings;
		/// <summary>
		/// Only in memory. It is not part of connectionSettings and is never serialized.
		/// </summary>
		private IProxy __privateProxy;


		#region API


		public ConnectionSettingsSubsystem()
		{
			// The constructor's defaults stay in effect if InitializeAsync finds no file to load.
			this.traceSource = InScribeLoggerFactory.GetLogger(this.GetType().FullName);

			this.connectionSettings = new ConnectionSettings()
			{
				IsTrainingMode = true,
				HideAvailableUpgrades = false,
				DownloadDictationsOnLogin = true,
				Servers = new Dictionary<string, Server>(),
				Credentials = new Dictionary<string, LoginCredentials>(),
			};
		}


		private void UpdateSettings(ConnectionSettings updateSettings)
		{
			// Null input gets the same flag defaults as the constructor. The empty dictionaries
			// are filled in below, for null input and for a loaded file that lacks either section.
			this.connectionSettings = updateSettings;
			if (this.connectionSettings == null)
			{
				this.connectionSettings = new ConnectionSettings()
				{
					IsTrainingMode = true,
					HideAvailableUpgrades = false,
					DownloadDictationsOnLogin = true,
				};
			}

			if (this.connectionSettings.Credentials == null)
				this.connectionSettings.Credentials = new Dictionary<string, LoginCredentials>();
			if (this.connectionSettings.Servers == null)
				this.connectionSettings.Servers = new Dictionary<string, Server>();
		}


		/// <summary>
		/// Loads the connection settings from an XML file.
		/// </summary>
		public async Task InitializeAsync(string settingsFilePath, string defaultSettingsFilePath)
		{
			// The Start and Stop trace pair brackets the whole call, including a failure, through
			// the finally block.
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "InitializeAsync: {0}", settingsFilePath);

			try
			{
				// keep our initializing settings around for login
				this.settingsFilePath = settingsFilePath;

				// keep for save as well
				this.defaultSettingsFilePath = defaultSettingsFilePath;

				// create both directories in one call. if it exists, do nothing
				Directory.CreateDirectory(Path.GetDirectoryName(settingsFilePath));

				// copy default file
				if (!File.Exists(this.settingsFilePath))
				{
					// Marked before the copy, so a first run is reported even when the copy is
					// skipped.
					this.isFirstRun = true;

					if (!string.IsNullOrWhiteSpace(defaultSettingsFilePath) && File.Exists(defaultSettingsFilePath))
					{
						File.Copy(defaultSettingsFilePath, settingsFilePath);
					}
				}

				// Checked again because the copy may not have happened. With no file at all,
				// LoadAsync is skipped and the defaults remain.
				if (File.Exists(this.settingsFilePath))
				{
					await LoadAsync();
				}
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		private async Task LoadAsync()
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "LoadAsync");

			try
			{
				// read from data store.
				var currentSettings = await DeserializeConnectionSettings(this.settingsFilePath);

				// A file without a Servers section would make the merge below throw.
				if (currentSettings.Servers == null)
					currentSettings.Servers = new Dictionary<string, Server>();


				if (!string.IsNullOrWhiteSpace(this.defaultSettingsFilePath) && File.Exists(this.defaultSettingsFilePath))
				{
					var defaultSettings = await DeserializeConnectionSettings(this.defaultSettingsFilePath);

					// synchronize connection settings with default server addresses
					if (defaultSettings.Servers != null)
					{
						// update all servers, but do not overwrite "UserAdded" and "LastConnection" information
						foreach (KeyValuePair<string, Server> item in defaultSettings.Servers)
						{
							var id = item.Key;

							// Example: the default file has A and B, and the user file has B, with
							// its own LastConnection, and a user-added C. Afterwards A is added, B
							// takes the default Address, Name and SortPriority but keeps its
							// LastConnection, and C is left alone.
							if (!currentSettings.Servers.ContainsKey(id))
							{
								currentSettings.Servers.Add(id, item.Value);
							}
							else
							{
								currentSettings.Servers[id].Address = item.Value.Address;
								currentSettings.Servers[id].Name = item.Value.Name;
								currentSettings.Servers[id].SortPriority = item.Value.SortPriority;
							}
						}
					}
				}

				// -----------------------------
				// New regions intermediatry update. Phasing this out in favor of the sort-priority approach.
				currentSettings = await this.MigrateRegionAsync(ANZRegionServerID,
																AUSRegionServerID,
																currentSettings);

				// Installs the merged result and fills any null Credentials dictionary before
				// other methods use it.
				UpdateSettings(currentSettings);
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		[Obsolete("Remove region and update last connection. This migration will be phased out in a future update.")]
		private async Task<ConnectionSettings> MigrateRegionAsync(string regionServerId,
																  string replacementRegionServerId,
																  ConnectionSettings connectionSettings)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "MigrateRegionAsync");

			try
			{
				// The dictionary key and Server.Id can differ, so the match is on Id, ignoring
				// case. The key found is what gets removed.
				var regionServerRootId = connectionSettings.Servers.Where(i => i.Value.Id.Equals(regionServerId, StringComparison.InvariantCultureIgnoreCase))
																   .Select(i => i.Key)
																   .FirstOrDefault();

				// The usual path after the first migration: the saved file no longer holds the
				// region, so settings come back unchanged and nothing is saved.
				if (string.IsNullOrEmpty(regionServerRootId))
				{
					return connectionSettings;
				}


				// May be empty if the replacement server is absent. The old region is still
				// removed, but no LastConnection moves across.
				var replacementRegionServerRootId = connectionSettings.Servers.Where(i => i.Value.Id.Equals(replacementRegionServerId, StringComparison.InvariantCultureIgnoreCase))
																			  .Select(i => i.Key)
																			  .FirstOrDefault();

				// if the last connection was to a region, update the new replacement server root to the last connection kept on the now deprecated region
				var mostRecentServerUsed = connectionSettings.Servers.OrderByDescending(i => i.Value.LastConnection)
																	 .First();

				// First() above cannot throw, because the region was found, so Servers has at
				// least one entry. The LastConnection moves across only when the region was the
				// most recently used server.
				if (!string.IsNullOrEmpty(replacementRegionServerRootId) && mostRecentServerUsed.Key == regionServerRootId)
				{
					connectionSettings.Servers[replacementRegionServerRootId].LastConnection = mostRecentServerUsed.Value.LastConnection;
				}

				// remove region
				connectionSettings.Servers.Remove(regionServerRootId);

				// update login credentials
				var loginCredentials = new Dictionary<string, LoginCredentials>();
				// Rebuilt into a new dictionary with the same keys. Credentials for other servers
				// are carried over as the same objects.
				foreach (KeyValuePair<string, LoginCredentials> credential in connectionSettings.Credentials)
				{
					if (string.Equals(credential.Value.ServerId, regionServerId, StringComparison.InvariantCultureIgnoreCase))
					{
						// The login moves to the replacement server id. Its user name,
						// company code and last-login time carry over.
						if (credential.Value.LastLogin.HasValue)
						{
							// Credentials with a LastLogin are rebuilt through ModelFactory, which
							// is given only the DateTime part of LastLogin along with the new
							// server ID.
							loginCredentials[credential.Key] = ModelFactory.CreateLoginCredential(credential.Value.UserName,
																								  credential.Value.CompanyCode,
																								  credential.Value.LastLogin.Value.DateTime,
																								  replacementRegionServerId);
						}
						else
						{
							// Without a LastLogin, the existing object is changed in place and
							// kept.
							credential.Value.ServerId = replacementRegionServerId;
							loginCredentials[credential.Key] = credential.Value;
						}
					}
					else
					{
						loginCredentials[credential.Key] = credential.Value;
					}
				}
				// Credentials is replaced as a whole after the loop, not edited while it is being
				// enumerated.
				connectionSettings.Credentials = loginCredentials;

				// save settings
				UpdateSettings(connectionSettings);
				// SaveAsync writes this.connectionSettings, so UpdateSettings must run first, or
				// the old state would be saved.
				await SaveAsync();

				return connectionSettings;
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		private async Task<ConnectionSettings> DeserializeConnectionSettings(string filepath)
		{
			// FileShare.None opens the file exclusively, so another open handle on the same file
			// makes this throw.
			using (var loadStream = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.None))
			using (var xmlReader = XmlReader.Create(loadStream, new XmlReaderSettings { Async = true }))
			{
				// IsStartElement skips to the first content node and checks its name. Any other
				// root throws instead of giving a partly filled object.
				if (!xmlReader.IsStartElement("Settings"))
				{
					throw new InvalidOperationException("Unable to read settings.");
				}

				Solridex.Core.IXmlSerializer<ConnectionSettings> serializer = new ConnectionSettingsXmlObjectSerializer();

				return await serializer.DeserializeAsync(xmlReader);
			}
		}


		public async Task SaveAsync()
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "SaveAsync");

			try
			{
				using (var dataStream = new MemoryStream())
				{
					// The writer is disposed before the disk write, so its buffered output,
					// including the closing of the open "Settings" element, is in dataStream by
					// then.
					using (var xmlWriter = XmlWriter.Create(dataStream, new XmlWriterSettings { Indent = true, Async = true }))
					{
						Solridex.Core.IXmlSerializer<ConnectionSettings> serializer = new ConnectionSettingsXmlObjectSerializer();
						// The root element is written here and the serializer writes only its
						// contents, which matches the reader side, where IsStartElement checks the
						// root before deserializing.
						xmlWriter.WriteStartElement("Settings", NS_CONNECTIONSETTINGS);
						await serializer.SerializeAsync(this.connectionSettings, xmlWriter);
					}

					await this.settingsFilePath.SaveToDiskWithVerificationAsync(null, null, null, dataStream);
				}
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		#region Event framework


		public void AddListener(IConnectionSettingsSubsystemSink sink)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "AddListener");

			try
			{
				// A repeat add is logged as a warning and ignored, not treated as an error.
				if (this.observers.Contains(sink))
				{
					this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot add listener. It is already in queue.");
					return;
				}
				this.observers.Add(sink);
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		public void RemoveListener(IConnectionSettingsSubsystemSink sink)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveListener");

			try
			{
				// HashSet.Remove returns false for an absent sink, so a repeat remove only logs a
				// warning.
				if (!this.observers.Remove(sink))
				{
					this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot remove listener. It does not exist in queue.");
				}
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		#endregion


		public bool RemoveLoginCredential(string id)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveLoginCredential: " + id);

			try
			{
				// Returns false when the ID is absent. The removal reaches disk only on a later
				// SaveAsync.
				return this.connectionSettings.Credentials.Remove(id);
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		public int GetPasswordExpireDaysPrompt()
		{
			// A fixed value that does not depend on any loaded setting.
			return 15;
		}


		public IEnumerable<LoginCredentials> GetLoginCredentials()
		{
			// Lazy: the query reads the live dictionary when the caller enumerates it, not when
			// this returns.
			return this.connectionSettings.Credentials.Select(i => i.Value);
		}


		public IEnumerable<LoginCredentials> GetLoginCredentials(string serverId)
		{
			// Compares with == (ordinal, case-sensitive), while MigrateRegionAsync ignores case
			// when it matches server IDs.
			return this.connectionSettings.Credentials.Select(i => i.Value).Where(i => i.ServerId == serverId);
		}


		public LoginCredentials GetLoginCredential(string id)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetLoginCredential: {0}", id);

			try
			{
				// Get-or-create: an unknown ID adds an empty entry with only Id set, so a lookup
				// changes the settings that the next SaveAsync writes.
				if (!this.connectionSettings.Credentials.TryGetValue(id, out var loginCredential))
				{
					loginCredential = new LoginCredentials { Id = id, };
					this.connectionSettings.Credentials[id] = loginCredential;
				}

				return loginCredential;
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		public Server GetServer(string id)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetServer: {0}", id);

			try
			{
				// Same get-or-create rule as GetLoginCredential: an unknown ID adds a Server
				// holding only its Id.
				if (!this.connectionSettings.Servers.TryGetValue(id, out var server))
				{
					server = new Server { Id = id, };
					this.connectionSettings.Servers[id] = server;
				}
				return server;
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		public IEnumerable<Server> GetServers()
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetServers");

			try
			{
				// ToList runs the query inside the trace bracket and returns a snapshot. Example:
				// priorities and names (1,"B"), (1,"A"), (0,"Z") sort as Z, A, B.
				return this.connectionSettings.Servers.Select(i => i.Value)
													   .OrderBy(s => s.SortPriority)
													   .ThenBy(s => s.Name).ToList();
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}

		}


		public LoginWindowSettings GetLoginWindowSettings()
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetLoginWindowSettings");

			try
			{
				// May be null if the file had none and Update(LoginWindowSettings) was never
				// called.
				return this.connectionSettings.LoginWindowSettings;
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		public bool IsFirstRun()
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "IsFirstRun");
			try
			{
				return this.isFirstRun;
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		public bool HasLoggedIn()
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "HasLoggedIn");

			try
			{
				// True once any stored credential has a LastLogin, whatever server it belongs to.
				return this.connectionSettings.Credentials.Any(i => i.Value.LastLogin.HasValue);
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		public IProxy GetProxy()
		{
			return this.__privateProxy;
		}


		public void SetProxy(IProxy proxy)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "SetProxy");

			try
			{
				this.__privateProxy = proxy;

				// Each observer runs inside its own try, so an exception is logged and the
				// remaining observers are still notified. The proxy is stored before any callback
				// runs.
				foreach (var observer in this.observers)
				{
					try
					{
						observer.ProxyChanged(proxy);
					}
					catch (Exception ex)
					{
						this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception via ProxyChanged callback: {0}", ex);
					}
				}
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		public LoginCredentials Update(LoginCredentials item)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update LoginCredentials: {0}", item.Id);

			try
			{
				// retrieve or create login.
				var loginCredential = GetLoginCredential(item.Id);

				// update fields
				loginCredential.CompanyCode = item.CompanyCode;
				loginCredential.UserName = item.UserName;
				loginCredential.LastLogin = item.LastLogin;
				loginCredential.ServerId = item.ServerId;

				return loginCredential;
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		public Server Update(Server item)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update Server: {0}", item.Id);

			try
			{
				// Unlike the default-file merge in LoadAsync, this also overwrites LastConnection.
				var server = GetServer(item.Id);
				server.Address = item.Address;
				server.Name = item.Name;
				server.LastConnection = item.LastConnection;
				server.SortPriority = item.SortPriority;

				return server;
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		public void Update(LoginWindowSettings item)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update: LoginWindowSettings");

			try
			{
				// Stores the reference itself rather than copying fields, so later changes to item
				// show up in the settings.
				this.connectionSettings.LoginWindowSettings = item;
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}


		#endregion
	}
}
