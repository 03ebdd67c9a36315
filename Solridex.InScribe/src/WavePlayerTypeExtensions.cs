using Solridex.Audio;

namespace Solridex.InScribe
{
    public static class WavePlayerTypeExtensions
    {
        /// <summary>
        /// Converts a <see cref="WavePlayerTypes"/> value to a <see cref="Solridex.Audio.WavePlayer"/> value.
        /// </summary>
        /// <param name="wavePlayerType">The wave player type to convert.</param>
        /// <returns>The resulting wave player; if <paramref name="wavePlayerType"/> value could not be interpreted, the returned value is <see cref="WavePlayer.None"/>.</returns>
        public static WavePlayer ToSolridexAudioWavePlayer(this WavePlayerTypes wavePlayerType)
        {
            // Any value without a matching player, including values outside the enum, maps to
            // WavePlayer.None instead of throwing. A new player type therefore needs its own case
            // here.
            switch (wavePlayerType)
            {
                case WavePlayerTypes.WASAPI:
                    return WavePlayer.WASAPI;

                case WavePlayerTypes.WaveOut:
                    return WavePlayer.WaveOut;

                default:
                    return WavePlayer.None;
            }
        }
    }
}
