using Solridex.Audio;

using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AudioPlayer.Players;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Session;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.AudioPlayer
{
    /// <summary>
    /// Plays one dictation through the player chosen by CurrentAudioPlayer (on the device chosen
    /// by CurrentWavePlayer) and tells every listener how loading went and where playback is.
    /// Without audio loaded the controls do nothing and the state is Stopped.
    /// </summary>
    public class AudioPlayerSubsystem : INotifyPropertyChanged, ISessionSubsystemSink
    {
        private readonly TraceSource traceSource = InScribeLoggerFactory.GetLogger(typeof(AudioPlayerSubsystem).FullName);
        private readonly List<IAudioPlayerSubsystemSink> sinks = new List<IAudioPlayerSubsystemSink>();
        private AnalyticsSubsystem analyticsSubsystem;
        private IMediaPlayer mediaPlayer;
        private bool canUseMediaControls;
        private double volume = 1.0;
        private double playbackRate = 1.0;

        public AudioPlayerTypes CurrentAudioPlayer { get; set; }

        public WavePlayerTypes CurrentWavePlayer { get; set; }

        /// <summary>True while audio is loaded and can be played.</summary>
        public bool CanUseMediaControls
        {
            get => canUseMediaControls;
            private set
            {
                if (canUseMediaControls != value)
                {
                    canUseMediaControls = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanUseMediaControls)));
                }
            }
        }

        /// <summary>The loudness (0 to 1) of the player, kept for every dictation loaded after.</summary>
        public double Volume
        {
            get => volume;
            set
            {
                volume = value;
                if (mediaPlayer != null)
                    mediaPlayer.Volume = value;
            }
        }

        /// <summary>The playback speed (1 is as dictated), kept for every dictation loaded after.</summary>
        public double PlaybackRate
        {
            get => playbackRate;
            set
            {
                playbackRate = value;
                if (mediaPlayer != null)
                    mediaPlayer.PlaybackRate = value;
            }
        }

        /// <summary>The step of a rewind, the user's RewindIntervalInSeconds (as PlaybackSettings, 5 until told).</summary>
        public int RewindIntervalInSeconds { get; set; } = 5;

        /// <summary>The step of a fast forward, the user's FastForwardIntervalInSeconds.</summary>
        public int FastForwardIntervalInSeconds { get; set; } = 5;

        public TimeSpan Position
        {
            get => mediaPlayer?.Position ?? TimeSpan.Zero;
            set
            {
                if (mediaPlayer != null)
                    mediaPlayer.Position = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void Initialize(AnalyticsSubsystem analyticsSubsystem)
        {
            this.analyticsSubsystem = analyticsSubsystem;
        }

        public void AddListener(IAudioPlayerSubsystemSink sink)
        {
            if (!sinks.Contains(sink))
                sinks.Add(sink);
        }

        public void RemoveListener(IAudioPlayerSubsystemSink sink)
        {
            if (!sinks.Remove(sink))
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Listener was not present");
        }

        /// <summary>
        /// Loads a dictation of the given media type (audio/mpeg or audio/x-wav). Listeners hear
        /// AudioPlayerAudioEmpty for an empty stream, AudioPlayerFormatInvalid for another media
        /// type or content that is not of it, AudioPlayerLoadFailed when the player cannot open
        /// it, and AudioPlayerLoaded otherwise. The latent stretches are kept for the
        /// player, which skips them once told to.
        /// </summary>
        public async Task LoadAsync(Stream stream, string mediaType, List<DictationLatentInfo> latentInformation)
        {
            await UnloadAsync();

            if (stream == null || stream.Length == 0)
            {
                await NotifyAsync(i => i.AudioPlayerAudioEmpty());
                return;
            }

            AudioFormat format;
            switch (mediaType?.ToUpperInvariant())
            {
                case "AUDIO/MPEG": format = AudioFormat.MP3; break;
                case "AUDIO/X-WAV": format = AudioFormat.WAV; break;
                default:
                    await NotifyAsync(i => i.AudioPlayerFormatInvalid());
                    return;
            }

            var player = MediaPlayerFactory.GetMediaPlayer(CurrentAudioPlayer);
            player.Volume = volume;
            player.PlaybackRate = playbackRate;
            try
            {
                player.LoadStream(stream, new LoadSettings { Format = format, Player = CurrentWavePlayer.ToSolridexAudioWavePlayer() }, latentInformation);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Loading the dictation failed: {0}", ex);
                if (ex is FormatException)
                {
                    await NotifyAsync(i => i.AudioPlayerFormatInvalid());
                    return;
                }
                analyticsSubsystem?.TrackException(ex);
                await NotifyAsync(i => i.AudioPlayerLoadFailed());
                return;
            }

            mediaPlayer = player;
            mediaPlayer.PropertyChanged += OnMediaPlayerPropertyChanged;
            CanUseMediaControls = true;
            await NotifyAsync(i => i.AudioPlayerLoaded(true, mediaPlayer.Duration));
        }

        /// <summary>Stops and releases the loaded audio, if any, and tells the listeners.</summary>
        public async Task UnloadAsync()
        {
            if (mediaPlayer == null)
                return;

            mediaPlayer.PropertyChanged -= OnMediaPlayerPropertyChanged;
            mediaPlayer.UnloadAudio();
            mediaPlayer = null;
            CanUseMediaControls = false;
            await NotifyAsync(i => i.AudioPlayerUnloadedAsync());
        }

        public MediaPlayerState GetPlaybackState() => mediaPlayer?.GetPlaybackState() ?? MediaPlayerState.Stopped;

        public void Play() => mediaPlayer?.Play();

        public void Pause() => mediaPlayer?.Pause();

        public void Stop() => mediaPlayer?.Stop();

        public void SkipSilences(bool skipSilences) => mediaPlayer?.SkipSilences(skipSilences);

        /// <summary>Plays from the beginning.</summary>
        public void StartInternal()
        {
            Position = TimeSpan.Zero;
            Play();
        }

        public void OnPlayerPlayCurrentInternal() => Play();

        public void OnPlayerPauseInternal() => Pause();

        /// <summary>Steps back by the rewind interval, stopping at the start.</summary>
        public Task OnFastReverseAsyncInternal()
        {
            var position = Position - TimeSpan.FromSeconds(RewindIntervalInSeconds);
            Position = position < TimeSpan.Zero ? TimeSpan.Zero : position;
            return Task.CompletedTask;
        }

        public Task OnFastForwardAsyncInternal()
        {
            if (mediaPlayer != null)
            {
                var position = Position + TimeSpan.FromSeconds(FastForwardIntervalInSeconds);
                Position = position > mediaPlayer.Duration ? mediaPlayer.Duration : position;
            }
            return Task.CompletedTask;
        }

        /// <summary>Progress of the dictation download that precedes a load.</summary>
        public void OnProgressReport(int completed, int total)
        {
            traceSource.TraceEvent(TraceEventType.Verbose, 0, "Dictation download: {0} of {1}", completed, total);
        }

        #region ISessionSubsystemSink
        public Task StartingSessionAsync(SessionSubsystem subsystem, Session.Session session) => Task.CompletedTask;

        public Task StartedSessionAsync(SessionSubsystem subsystem, Session.Session session) => Task.CompletedTask;

        /// <summary>A closed session leaves nothing playing.</summary>
        public Task CloseSessionAsync(SessionSubsystem subsystem, Session.Session session) => UnloadAsync();
        #endregion ISessionSubsystemSink

        private void OnMediaPlayerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var player = (IMediaPlayer)sender;
            if (e.PropertyName == nameof(IMediaPlayer.Position))
                _ = NotifyAsync(i => i.AudioPlayerPositionChangedAsync(player.Position));
            else if (e.PropertyName == nameof(IMediaPlayer.Duration))
                _ = NotifyAsync(i => i.AudioPlayerDurationChangedAsync(player.Duration));
        }

        private async Task NotifyAsync(Func<IAudioPlayerSubsystemSink, Task> call)
        {
            foreach (var sink in sinks.ToList())
                await call(sink);
        }
    }
}
