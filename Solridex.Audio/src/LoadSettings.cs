namespace Solridex.Audio
{
    /// <summary>
    /// How MediaPlayer reads a source and which output device it plays it on.
    /// </summary>
    public class LoadSettings
    {
        /// <summary>
        /// Automatic lets LoadFile pick the reader from the file extension; LoadStream needs MP3 or WAV.
        /// </summary>
        public AudioFormat Format { get; set; }

        public WavePlayer Player { get; set; }

        /// <summary>
        /// When true, the whole source is kept in memory for GetWaveformData.
        /// </summary>
        public bool LoadWaveformData { get; set; }
    }

    public enum AudioFormat
    {
        Automatic,
        MP3,
        WAV,
    }

    public enum WavePlayer
    {
        None,
        Automatic,
        WaveOut,
        WASAPI,
    }

    public enum MediaPlayerState
    {
        Stopped,
        Playing,
        Paused,
    }
}
