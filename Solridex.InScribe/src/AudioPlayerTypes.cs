/*
 * Two enums with explicit values starting at zero: audio player kinds and wave output choices.
 */
namespace Solridex.InScribe
{
    public enum AudioPlayerTypes
    {
        InScribe = 0,
        Advanced = 1
    }

    public enum WavePlayerTypes
    {
        Automatic = 0,
        WaveOut = 1,
        WASAPI = 2,
    }
}
