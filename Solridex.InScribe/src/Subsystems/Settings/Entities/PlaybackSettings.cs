/*
 * Holds audio playback preferences as nullable values, and the constructor gives each one a
 * default. Flags are off except voice cursor attach on play and on jump to index. Rewind and
 * fast-forward steps are 5 seconds and the pause interval is 2 seconds. Rate and volume are 1.0,
 * the player is InScribe with automatic wave player selection, and the voice cursor is gray.
 */
using System.Windows.Media;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class PlaybackSettings
    {
        public PlaybackSettings()
        {
            ContinuePlaybackAfterRewindOrForward = false;
            SeparatePlayAndPause = false;
            RememberVolumeAndRateByAuthor = false;
            RewindIntervalInSeconds = 5;
            FastForwardIntervalInSeconds = 5;
            PauseIntervalInSeconds = 2;
            Rate = 1.0m;
            Volume = 1.0m;
            AudioPlayerType = AudioPlayerTypes.InScribe;
            WavePlayerType = WavePlayerTypes.Automatic;
            AttachVoiceCursorOnPlay = true;
            AttachVoiceCursorOnRewindAndFastForward = false;
            AttachVoiceCursorOnJumpToIndex = true;
            VoiceCursorColor = Colors.Gray;
        }

        public bool? ContinuePlaybackAfterRewindOrForward { get; set; }

        public bool? SeparatePlayAndPause { get; set; }

        public bool? RememberVolumeAndRateByAuthor { get; set; }

        public int? RewindIntervalInSeconds { get; set; }

        public int? FastForwardIntervalInSeconds { get; set; }

        public int? PauseIntervalInSeconds { get; set; }

        /// <summary>
        /// Rate and Volume are decimals, so their 1.0 defaults are held exactly rather than as
        /// binary floating point values.
        /// </summary>
        public decimal? Rate { get; set; }

        public decimal? Volume { get; set; }

        public AudioPlayerTypes? AudioPlayerType { get; set; }

        public WavePlayerTypes? WavePlayerType { get; set; }

        public bool? AttachVoiceCursorOnPlay { get; set; }

        public bool? AttachVoiceCursorOnRewindAndFastForward { get; set; }

        public bool? AttachVoiceCursorOnJumpToIndex { get; set; }

        public Color? VoiceCursorColor { get; set; }
    }
}
