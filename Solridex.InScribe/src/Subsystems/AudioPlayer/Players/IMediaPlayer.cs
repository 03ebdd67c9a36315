/*
 * An internal playback contract: load audio from a file or stream, control play, pause and stop,
 * and adjust position, rate, volume and silence skipping.
 */
using Solridex.Audio;

using Solridex.InScribe.Subsystems.Job;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Solridex.InScribe.Subsystems.AudioPlayer.Players
{
    internal interface IMediaPlayer
    {
        TimeSpan Position { get; set; }

        TimeSpan Duration { get; }

        double PlaybackRate { get; set; }

        double Volume { get; set; }

        bool CanSkipSilences { get; }

        MediaPlayerState GetPlaybackState();

        void LoadFile(string filePath, LoadSettings settings);

        void LoadStream(Stream stream, LoadSettings settings);

        /// <summary>
        /// This overload also passes a list of DictationLatentInfo along with the stream.
        /// </summary>
        void LoadStream(Stream stream, LoadSettings settings, List<DictationLatentInfo> latentInformation);

        void Pause();

        void Play();

        void Stop();

        void SkipSilences(bool canSkipSilences);

        void UnloadAudio();

        /// <summary>
        /// PropertyChanged is declared directly instead of by extending INotifyPropertyChanged, so
        /// implementers still raise it, but the interface cannot be used as that type.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
    }
}
