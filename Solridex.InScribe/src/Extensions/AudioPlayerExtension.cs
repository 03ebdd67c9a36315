/*
 * Builds a second audio player subsystem from an existing one. The new instance is initialized
 * against the analytics subsystem the caller passes in, not one taken from the source, and then
 * receives the source's current players and skip intervals.
 */
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AudioPlayer;

namespace Solridex.InScribe.Extensions
{
    public static class AudioPlayerExtension
    {
        public static AudioPlayerSubsystem Clone(
            this AudioPlayerSubsystem audioPlayerSubsystem,
            AnalyticsSubsystem analyticsSubsystem)
        {
            // The copied properties are assigned only after Initialize has run, so any value
            // Initialize might give them is replaced by the source's value.
            AudioPlayerSubsystem audioPlayerSubsystemClone = new AudioPlayerSubsystem();
            audioPlayerSubsystemClone.Initialize(analyticsSubsystem);

            audioPlayerSubsystemClone.CurrentAudioPlayer = audioPlayerSubsystem.CurrentAudioPlayer;
            audioPlayerSubsystemClone.CurrentWavePlayer = audioPlayerSubsystem.CurrentWavePlayer;
            // Rewind and fast-forward intervals are carried over unchanged, so the clone seeks by
            // the same number of seconds as the source.
            audioPlayerSubsystemClone.RewindIntervalInSeconds = audioPlayerSubsystem.RewindIntervalInSeconds;
            audioPlayerSubsystemClone.FastForwardIntervalInSeconds = audioPlayerSubsystem.FastForwardIntervalInSeconds;

            return audioPlayerSubsystemClone;
        }
    }
}
