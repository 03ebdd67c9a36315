using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.Extensions.Configuration;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Subsystems.Settings
{
    /// <summary>
    /// Holds the user's settings file (InScribeUser, configured foot pedals, feedback views), loads
    /// and saves it through SettingsXmlObjectSerializer and tells the listeners after each.
    /// The product addresses and ids are read from the "InScribe" section of appsettings.json.
    /// </summary>
    public partial class SettingsSubsystem
    {
        private const string NS_SETTINGS = SettingsXmlObjectSerializer.NAMESPACE_Settings;

        private readonly HashSet<ISettingsSubsystemSink> observers = new HashSet<ISettingsSubsystemSink>();
        private readonly TraceSource traceSource;
        private static IConfiguration configuration;
        private string settingsFilePath;
        private Entities.Settings settings = new Entities.Settings();

        public SettingsSubsystem()
        {
            this.traceSource = InScribeLoggerFactory.GetLogger(this.GetType().FullName);
        }

        /// <summary>
        /// Loads the settings file; a missing or unreadable file leaves empty settings, which the
        /// next save writes over.
        /// </summary>
        public async Task InitializeAsync(string settingsFilePath)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "InitializeAsync: {0}", settingsFilePath);
            try
            {
                this.settingsFilePath = settingsFilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(settingsFilePath));

                if (File.Exists(settingsFilePath))
                {
                    try
                    {
                        using var loadStream = new FileStream(settingsFilePath, FileMode.Open, FileAccess.Read, FileShare.None);
                        using var xmlReader = XmlReader.Create(loadStream, new XmlReaderSettings { Async = true });
                        if (!xmlReader.IsStartElement("Settings", NS_SETTINGS))
                        {
                            throw new InvalidOperationException("Unable to read settings.");
                        }
                        Solridex.Core.IXmlSerializer<Entities.Settings> serializer = new SettingsXmlObjectSerializer();
                        this.settings = await serializer.DeserializeAsync(xmlReader);
                    }
                    catch (Exception exception)
                    {
                        this.traceSource.TraceEvent(TraceEventType.Error, 0, $"Unable to load settings: {exception}");
                        this.settings = new Entities.Settings();
                    }
                }

                foreach (var observer in this.observers.ToList())
                {
                    await observer.SettingsLoadedAsync(this, this.settings);
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task SaveAsync()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SaveAsync");
            try
            {
                using (var dataStream = new MemoryStream())
                {
                    using (var xmlWriter = XmlWriter.Create(dataStream, new XmlWriterSettings { Indent = true, Async = true }))
                    {
                        Solridex.Core.IXmlSerializer<Entities.Settings> serializer = new SettingsXmlObjectSerializer();
                        // The serializer writes the content and closes the root opened here.
                        xmlWriter.WriteStartElement("Settings", NS_SETTINGS);
                        await serializer.SerializeAsync(this.settings, xmlWriter);
                    }

                    await this.settingsFilePath.SaveToDiskWithVerificationAsync(null, null, null, dataStream);
                }

                foreach (var observer in this.observers.ToList())
                {
                    await observer.SettingsSavedAsync(this, this.settings);
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void AddListener(ISettingsSubsystemSink sink)
        {
            if (!this.observers.Add(sink))
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot add listener. It is already in queue.");
            }
        }

        public void RemoveListener(ISettingsSubsystemSink sink)
        {
            if (!this.observers.Remove(sink))
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot remove listener. It does not exist in queue.");
            }
        }

        /// <summary>
        /// The stored user, created with the User defaults when the file had none. The nested
        /// settings the program reads without a null check (layout, panels, shortcuts, function
        /// keys, playback, prompts, spellcheck, auto-text, problem list, search, associates, MT
        /// notes and the search and template windows' placement) get their defaults as well.
        /// </summary>
        public User GetInScribeUserSettingsWithDefaults()
        {
            var user = this.settings.InScribeUser ??= new User();
            user.WindowConfiguration ??= new WindowConfiguration();
            user.ToolBarConfiguration ??= new ToolBarConfiguration();
            user.ShortcutSettings ??= new ShortcutSettings();
            user.FunctionKeyAssignments ??= new FunctionKeyAssignments();
            user.PlaybackSettings ??= new PlaybackSettings();
            user.PromptSettings ??= new PromptSettings();
            user.SpellcheckSettings ??= new SpellcheckSettings();
            user.AutoTextSettings ??= new AutoTextSettings();
            user.ProblemListSettings ??= new ProblemListSettings();
            user.SearchSettings ??= new SearchSettings();
            user.AssociateSettings ??= new AssociateSettings();
            user.MTNotesSettings ??= new List<MTNoteSettings>();
            user.AssociateSearchSettings ??= new AssociateSearchSettings();
            user.ArtifactSearchSettings ??= new ArtifactSearchSettings();
            user.DicationTemplateSettings ??= new DictationTemplateSettings();
            return user;
        }

        public void UpdateInScribeUserSettings(User user)
        {
            this.settings.InScribeUser = user;
        }

        public void Update(ShortcutSettings item) => GetInScribeUserSettingsWithDefaults().ShortcutSettings = item;

        public void Update(DictationTemplateSettings item) => GetInScribeUserSettingsWithDefaults().DicationTemplateSettings = item;

        public void Update(ArtifactSearchSettings item) => GetInScribeUserSettingsWithDefaults().ArtifactSearchSettings = item;

        public void Update(AssociateSearchSettings item) => GetInScribeUserSettingsWithDefaults().AssociateSearchSettings = item;

        public void Update(TranscriptionistFeedbackView item)
        {
            this.settings.TranscriptionistFeedbackViews ??= new Dictionary<Uri, TranscriptionistFeedbackView>();
            this.settings.TranscriptionistFeedbackViews[item.Transcriptionist] = item;
        }

        /// <summary>
        /// The stored view for this transcriptionist, or a new one (never viewed) when none is stored.
        /// </summary>
        public TranscriptionistFeedbackView GetTranscriptionistFeedbackView(Uri transcriptionist)
        {
            if (this.settings.TranscriptionistFeedbackViews != null
                && this.settings.TranscriptionistFeedbackViews.TryGetValue(transcriptionist, out var view))
            {
                return view;
            }
            return new TranscriptionistFeedbackView { Transcriptionist = transcriptionist };
        }

        /// <summary>
        /// The pedal's settings, added with no button mappings when the device is new.
        /// </summary>
        public FootPedalSettings GetConfiguredFootPedal(string deviceId)
        {
            this.settings.ConfiguredFootPedals ??= new Dictionary<string, FootPedalSettings>();
            if (!this.settings.ConfiguredFootPedals.TryGetValue(deviceId, out var footPedal))
            {
                footPedal = new FootPedalSettings { Id = deviceId };
                this.settings.ConfiguredFootPedals[deviceId] = footPedal;
            }
            return footPedal;
        }

        public FootPedalAction? GetConfiguredFootPedalAction(string deviceId, string buttonId)
        {
            return GetConfiguredFootPedal(deviceId).DeviceButtonMappings?.FirstOrDefault(i => i.ButtonId == buttonId)?.Action;
        }

        /// <summary>
        /// The ids of every configured pedal.
        /// </summary>
        public List<string> FootPedalDevices => this.settings.ConfiguredFootPedals?.Keys.ToList() ?? new List<string>();

        /// <summary>
        /// Drops the pedal's button mappings, so it is offered for configuration when it connects next.
        /// </summary>
        public void ResetFootPedalActions(string deviceId)
        {
            GetConfiguredFootPedal(deviceId).DeviceButtonMappings = null;
        }

        public string OAuthClientId => GetSetting(nameof(OAuthClientId));

        /// <summary>The address the web sign-in redirects back to, sent with OAuthClientId.</summary>
        public Uri OAuthRedirectAddress => GetAddress(nameof(OAuthRedirectAddress));

        public Uri GetBenchmarkEndpointAddress() => GetAddress("BenchmarkEndpointAddress");

        public string GetBenchmarkKBIntegratorID() => GetSetting("BenchmarkKBIntegratorID");

        public System.Security.SecureString GetBenchmarkKBIntegratorPassword() => new System.Net.NetworkCredential(string.Empty, GetSetting("BenchmarkKBIntegratorPassword")).SecurePassword;

        public string GetSupportPhoneNumber() => GetSetting("SupportPhoneNumber");

        public Uri GetInScribeWebsiteAddress() => GetAddress("InScribeWebsiteAddress");

        public Uri GetQAFeedbackAddress() => GetAddress("QAFeedbackAddress");

        /// <summary>Read without an instance too: App.Main reads the sign-in redirect before any subsystem is made.</summary>
        internal static Uri GetAddress(string name)
        {
            var value = GetSetting(name);
            return string.IsNullOrWhiteSpace(value) ? null : new Uri(value);
        }

        private static string GetSetting(string name)
        {
            configuration ??= new ConfigurationBuilder()
                .SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json", optional: true)
                .Build();
            return configuration.GetSection("InScribe")[name];
        }
    }
}
