using Solridex.InScribe.Subsystems.AudioPlayer.Player.EScriptionPlayer;

namespace Solridex.InScribe.Subsystems.AudioPlayer.Players
{
    internal class MediaPlayerFactory
    {
        public static IMediaPlayer GetMediaPlayer(AudioPlayerTypes audioPlayerTypes)
        {
            // Any value other than Advanced, including InScribe and undefined enum values, falls
            // back to SolridexMediaPlayer, so adding an enum member needs its own case here.
            switch (audioPlayerTypes)
            {
                case AudioPlayerTypes.InScribe:
                    return new SolridexMediaPlayer();

                case AudioPlayerTypes.Advanced:
                    return new EScriptionMediaPlayer();

                default:
                    return new SolridexMediaPlayer();
            }
        }
    }
}
