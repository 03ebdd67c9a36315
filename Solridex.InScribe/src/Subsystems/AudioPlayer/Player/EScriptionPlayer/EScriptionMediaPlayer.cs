// Stands for the "Advanced" audio player, an outside playback engine that is not available here:
// it plays through the same engine as SolridexMediaPlayer, silence skipping included.
using Solridex.InScribe.Subsystems.AudioPlayer.Players;

namespace Solridex.InScribe.Subsystems.AudioPlayer.Player.EScriptionPlayer
{
    internal class EScriptionMediaPlayer : SolridexMediaPlayer
    {
    }
}
