using Solridex.Audio;

using Solridex.InScribe.Subsystems.Job;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Solridex.InScribe.Subsystems.AudioPlayer.Players
{
    /// <summary>
    /// Plays through Solridex.Audio.MediaPlayer. A stream loaded with latent information (the
    /// silences found in the dictation) can skip them: while skipping is on, a position that falls
    /// inside a silence moves on to its end.
    /// </summary>
    internal class SolridexMediaPlayer : IMediaPlayer
    {
        private readonly MediaPlayer mediaPlayer = new MediaPlayer();
        private List<DictationLatentInfo> silences = new List<DictationLatentInfo>();
        private bool skipSilences;

        public SolridexMediaPlayer()
        {
            this.mediaPlayer.PropertyChanged += this.OnMediaPlayerPropertyChanged;
        }

        public TimeSpan Position
        {
            get => this.mediaPlayer.Position;
            set => this.mediaPlayer.Position = value;
        }

        public TimeSpan Duration => this.mediaPlayer.Duration;

        public double PlaybackRate
        {
            get => this.mediaPlayer.PlaybackRate;
            set => this.mediaPlayer.PlaybackRate = value;
        }

        public double Volume
        {
            get => this.mediaPlayer.Volume;
            set => this.mediaPlayer.Volume = value;
        }

        public bool CanSkipSilences => this.silences.Count > 0;

        public MediaPlayerState GetPlaybackState() => this.mediaPlayer.GetPlaybackState();

        public void LoadFile(string filePath, LoadSettings settings)
        {
            this.silences = new List<DictationLatentInfo>();
            this.mediaPlayer.LoadFile(filePath, settings);
        }

        public void LoadStream(Stream stream, LoadSettings settings)
        {
            this.LoadStream(stream, settings, null);
        }

        public void LoadStream(Stream stream, LoadSettings settings, List<DictationLatentInfo> latentInformation)
        {
            // Only complete intervals can be skipped.
            this.silences = latentInformation?.Where(i => i.Start.HasValue && i.End > i.Start).OrderBy(i => i.Start).ToList()
                            ?? new List<DictationLatentInfo>();
            this.mediaPlayer.LoadStream(stream, settings);
        }

        public void Pause() => this.mediaPlayer.Pause();

        public void Play() => this.mediaPlayer.Play();

        public void Stop() => this.mediaPlayer.Stop();

        public void SkipSilences(bool canSkipSilences)
        {
            this.skipSilences = canSkipSilences;
        }

        public void UnloadAudio()
        {
            this.silences = new List<DictationLatentInfo>();
            this.mediaPlayer.UnloadAudio();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnMediaPlayerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Position) && this.skipSilences
                && this.mediaPlayer.GetPlaybackState() == MediaPlayerState.Playing)
            {
                var position = this.mediaPlayer.Position;
                var silence = this.silences.FirstOrDefault(i => i.Start <= position && position < i.End);
                if (silence != null)
                {
                    // Setting the position raises Position again, from the silence's end.
                    this.mediaPlayer.Position = silence.End.Value;
                    return;
                }
            }

            this.PropertyChanged?.Invoke(this, e);
        }
    }
}
