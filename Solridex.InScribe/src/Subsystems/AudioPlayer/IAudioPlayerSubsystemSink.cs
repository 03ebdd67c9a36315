/*
 * Audio player callbacks: a successful load with media-control availability and an optional
 * duration, three failure kinds, unload, and position or duration changes, each returning a Task.
 */
using System;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.AudioPlayer
{
    public interface IAudioPlayerSubsystemSink
    {
        Task AudioPlayerLoaded(bool canUseMediaControls, TimeSpan? duration);

        Task AudioPlayerLoadFailed();

        Task AudioPlayerAudioEmpty();

        Task AudioPlayerFormatInvalid();

        Task AudioPlayerUnloadedAsync();

        Task AudioPlayerPositionChangedAsync(TimeSpan position);

        Task AudioPlayerDurationChangedAsync(TimeSpan duration);
    }
}
