/*
 * Plays an audio file or stream through NAudio with adjustable tempo and volume, and exposes
 * Position, Duration, PlaybackRate and Volume as change-notifying properties. A load builds a
 * chain: a format reader feeds SoundTouchReader for tempo, which feeds WaveChannel32 for volume,
 * and a WaveOut or WASAPI output plays the result. Each load first tears down the previous chain
 * through UnloadAudio. While playing, a timer polls the reader's current time and posts position
 * updates to the synchronization context captured in the constructor, stopping playback once
 * Position reaches Duration. When a load asks for it, the decoded bytes are kept in memory so
 * GetWaveformData can later reduce them to 2000 floats of alternating left and right peak levels.
 */
using NAudio.CoreAudioApi;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Timers;
using TimersTimer = System.Timers.Timer;

namespace Solridex.Audio
{
    /// <summary>
    /// Create it on the thread that should receive timer-driven Position updates, because the
    /// constructor captures that thread's SynchronizationContext and every timer tick is posted
    /// back to it.
    /// </summary>
    public class MediaPlayer : INotifyPropertyChanged
    {
        #region Fields

        // Positional fields
        private TimeSpan _Position;
        /// <summary>
        /// Set from the reader's TotalTime after a load and reset to zero on unload, so the timer's
        /// end check compares against it.
        /// </summary>
        private TimeSpan _Duration;
        /// <summary>
        /// A rate of 1 means normal speed, and it is turned into a SoundTouch tempo percentage by
        /// RefreshSoundTouchReader.
        /// </summary>
        private double _PlaybackRate;

        /// <summary>
        /// Kept even when nothing is loaded, so a volume set before loading is applied to the
        /// WaveChannel32 that the next load creates.
        /// </summary>
        private double _Volume;

        // Internal state
        private TraceSource traceSource;

        // Thread context of the thread we were instanced on
        private SynchronizationContext synchronizationContext;

        // Position update timer for audio playback
        private TimersTimer timer;

        // Low level management of Audio packet processing
        private IWavePlayer wavePlayer;

        // This represends a WaveStream (the audio soruce stream of finished packets) with Channel mixer coercion (8 bit -> 32 bit)
        private WaveChannel32 waveChannel32;

        // Intermediate processor/buffer for a WaveStream that allows variable speed audio playback
        private SoundTouchReader soundTouchReader;

        // Waveform data
        private byte[] _waveData;
        /// <summary>
        /// Describes the bytes in _waveData, so both are set together and only when waveform data
        /// was requested at load.
        /// </summary>
        private WaveFormat _waveFormat;
        /// <summary>
        /// Number of bytes read from the float stream per step when building waveform data.
        /// </summary>
        private const int _frameLength = 256;

        #endregion

        public MediaPlayer()
        {
            // The trace source is named after the runtime type, so a subclass traces under its own
            // name.
            traceSource = new TraceSource(GetType().FullName!);
            synchronizationContext = SynchronizationContext.Current!;

            // The timer only drives Position polling; it is started by Play and stopped by Pause,
            // Stop, the end-of-media check and the player's PlaybackStopped event.
            timer = new TimersTimer(0.15);
            timer.Elapsed += timer_Elapsed;

            _PlaybackRate = 1;
            _Volume = 1;
        }

        #region Methods

        /// <summary>
        /// Stops playback, then disposes the output, the volume stage and the tempo reader, nulling
        /// each so later calls see no audio loaded.
        /// </summary>
        public void UnloadAudio()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(UnloadAudio));
            try
            {
                Stop();

                if (wavePlayer != null)
                {
                    wavePlayer.Dispose();
                    wavePlayer = null;
                }
                if (waveChannel32 != null)
                {
                    waveChannel32.Dispose();
                    waveChannel32 = null;
                }
                if (soundTouchReader != null)
                {
                    soundTouchReader.Dispose();
                    soundTouchReader = null;
                }

                // Goes through UpdatePosition rather than the setter so that no seek is attempted
                // on the reader just disposed, and the change is still announced.
                UpdatePosition(TimeSpan.Zero);
                Duration = TimeSpan.Zero;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Tries Media Foundation first and, if it throws for any reason, falls back to the
        /// extension-based MP3 or WAV readers in LoadStream.
        /// </summary>
        public void LoadFile(string filePath, LoadSettings settings)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "LoadFile: {0}", filePath);
            try
            {
                // Attempt to load the file with MediaFoundationReader which supports a wide range of audio formats and handles
                // MP3 extensions more gracefully.
                //
                try
                {
                    MediaFoundationReader reader = new MediaFoundationReader(filePath);
                    OpenWaveStream(reader, settings);
                    return;
                }
                catch
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "MediaFoundationReader failed");
                }

                // Also try to load the file with a custom loader based on extension. There is not currently any support for
                // loading audio files based on their content.
                //
                if (settings.Format == AudioFormat.Automatic)
                {
                    // Upper-casing lets ".mp3" and ".Mp3" match the same way; an explicit Format
                    // in settings skips this check entirely.
                    string extension = Path.GetExtension(filePath).ToUpperInvariant();
                    if (string.IsNullOrEmpty(extension))
                        throw new InvalidOperationException("Unable to determine audio type from file extension");

                    if (extension == ".MP3")
                        settings.Format = AudioFormat.MP3;
                    else if (extension == ".WAV")
                        settings.Format = AudioFormat.WAV;
                    else
                        throw new InvalidOperationException("Invalid file extension for audio file: " + extension);
                }

                // On success the stream stays open because the reader created in LoadStream reads
                // from it; it is disposed here only if loading fails.
                FileStream stream = File.OpenRead(filePath);
                try
                {
                    LoadStream(stream, settings);
                }
                catch
                {
                    if (stream != null)
                        stream.Dispose();
                    throw;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The format must already be MP3 or WAV here: Automatic is resolved only by LoadFile, so a
        /// caller passing Automatic directly reaches the default case and gets an exception.
        /// </summary>
        public void LoadStream(Stream stream, LoadSettings settings)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(LoadStream));
            try
            {
                switch (settings.Format)
                {
                    case AudioFormat.MP3:
                        Mp3FileReader mp3Reader = new Mp3FileReader(stream);
                        try
                        {
                            OpenWaveStream(mp3Reader, settings);
                        }
                        catch
                        {
                            // If building the pipeline fails the reader is disposed here; on
                            // success it becomes the source of the tempo reader and is released by
                            // the next UnloadAudio.
                            if (mp3Reader != null)
                            {
                                mp3Reader.Dispose();
                                mp3Reader = null;
                            }
                            throw;
                        }
                        break;

                    case AudioFormat.WAV:
                        WaveFileReader wavReader = new WaveFileReader(stream);
                        try
                        {
                            OpenWaveStream(wavReader, settings);
                        }
                        catch
                        {
                            if (wavReader != null)
                            {
                                wavReader.Dispose();
                                wavReader = null;
                            }
                            throw;
                        }
                        break;

                    default:
                        throw new InvalidOperationException("Format was not specified for audio stream.");
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Does nothing when no audio is loaded, so the timer never runs without a player.
        /// </summary>
        public void Play()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(Play));
            try
            {
                if (wavePlayer != null)
                {
                    wavePlayer.Play();
                    timer.Start();
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void Pause()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(Pause));
            try
            {
                // The timer is stopped before the player so no further position updates are posted
                // after the call; Position keeps its last polled value.
                timer.Stop();

                if (wavePlayer != null)
                    wavePlayer.Pause();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void Stop()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(Stop));
            try
            {
                timer.Stop();

                if (wavePlayer != null)
                    wavePlayer.Stop();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Maps NAudio's playback state onto MediaPlayerState, reporting Stopped whenever no player
        /// exists.
        /// </summary>
        public MediaPlayerState GetPlaybackState()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(GetPlaybackState));
            try
            {
                if (wavePlayer != null)
                {
                    switch (wavePlayer.PlaybackState)
                    {
                        case PlaybackState.Playing:
                            return MediaPlayerState.Playing;
                        case PlaybackState.Paused:
                            return MediaPlayerState.Paused;
                        case PlaybackState.Stopped:
                        default:
                            return MediaPlayerState.Stopped;
                    }
                }
                else
                {
                    return MediaPlayerState.Stopped;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Properties

        public TimeSpan Position
        {
            get { return _Position; }
            // With audio loaded this is a seek: the value stored is whatever the reader reports
            // after the seek, not necessarily the requested time. Without audio only the field
            // changes.
            set
            {
                if (_Position != value)
                {
                    if (soundTouchReader != null)
                    {
                        soundTouchReader.CurrentTime = value;
                        _Position = soundTouchReader.CurrentTime;
                    }
                    else
                    {
                        _Position = value;
                    }

                    OnPropertyChanged("Position");
                }
            }
        }

        public TimeSpan Duration
        {
            get { return _Duration; }
            // Private, so only loading and unloading change it.
            private set
            {
                if (_Duration != value)
                {
                    _Duration = value;
                    OnPropertyChanged("Duration");
                }
            }
        }

        public double PlaybackRate
        {
            get { return _PlaybackRate; }
            // A new rate takes effect immediately on loaded audio and is otherwise applied by the
            // next load.
            set
            {
                if (_PlaybackRate != value)
                {
                    _PlaybackRate = value;
                    if (soundTouchReader != null)
                    {
                        RefreshSoundTouchReader();
                    }
                    OnPropertyChanged("PlaybackRate");
                }
            }
        }

        public double Volume
        {
            get { return _Volume; }
            set
            {
                // The float cast applies the value to the live volume stage, and the field keeps
                // it for later loads.
                if (_Volume != value)
                {
                    if (waveChannel32 != null)
                    {
                        waveChannel32.Volume = (float)value; // 0.0 -> 1.0
                    }
                    _Volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// The handler is copied to a local so a subscriber removed on another thread between the
        /// check and the call does not cause a null invocation.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Private eventing

        /// <summary>
        /// Runs on a timer thread; the work is posted to the captured context so Position changes
        /// and any Stop happen on that thread. With nothing loaded Position and Duration are both
        /// zero, so the check calls Stop.
        /// </summary>
        private void timer_Elapsed(object? sender, ElapsedEventArgs e)
        {
            synchronizationContext.Post(i =>
            {
                if (soundTouchReader != null)
                {
                    UpdatePosition(soundTouchReader.CurrentTime);
                }

                if (Position >= Duration)
                    Stop();

            }, null);
        }

        /// <summary>
        /// Replaces any loaded audio, builds the tempo, volume and output chain around waveStream,
        /// and on any failure unloads everything again before rethrowing.
        /// </summary>
        private void OpenWaveStream(WaveStream waveStream, LoadSettings loadStreamSettings)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(OpenWaveStream));
            try
            {
                UnloadAudio();

                if (loadStreamSettings.LoadWaveformData == true)
                {
                    using (var ms = new MemoryStream())
                    {
                        // CopyTo reads waveStream to its end, so the whole decoded source is held
                        // in memory for GetWaveformData.
                        waveStream.CopyTo(ms);
                        _waveData = ms.ToArray();

                        _waveFormat = waveStream.WaveFormat;
                    }
                }

                soundTouchReader = new SoundTouchReader(waveStream);
                waveChannel32 = new WaveChannel32(soundTouchReader);
                // Applies the stored volume and, on the next lines, the stored rate, so settings
                // made before loading carry over to the new audio.
                waveChannel32.Volume = (float)_Volume;

                RefreshSoundTouchReader();
                // The reader is set back to the start before the output is initialised.
                soundTouchReader.CurrentTime = TimeSpan.Zero;

                switch (loadStreamSettings.Player)

                {
                    case WavePlayer.WaveOut:
                        traceSource.TraceEvent(TraceEventType.Information, 0, "Using WaveOut");
                        wavePlayer = new WaveOut();
                        break;

                    case WavePlayer.WASAPI:
                    case WavePlayer.Automatic:
                    default:
                        traceSource.TraceEvent(TraceEventType.Information, 0, "Using WASAPI");
                        // Shared mode with no event sync and a 40 ms latency; Automatic and any
                        // unrecognised value use this path.
                        wavePlayer = new WasapiOut(AudioClientShareMode.Shared, false, 40);

                        break;
                }
                // Lets the timer stop when the output stops, including when playback reaches the
                // end on its own.
                wavePlayer.PlaybackStopped += wavePlayer_PlaybackStopped;

                wavePlayer.Init(waveChannel32);

                // Duration comes from the tempo reader rather than waveStream.
                Duration = soundTouchReader.TotalTime;
            }
            catch
            {
                UnloadAudio();
                throw;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Raised by the output whenever playback stops, so polling ends whether Stop was called or
        /// the device stopped by itself.
        /// </summary>
        private void wavePlayer_PlaybackStopped(object? sender, StoppedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(wavePlayer_PlaybackStopped));
            try
            {
                timer.Stop();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Bypasses the Position setter so the reader is not seeked, and raises PropertyChanged
        /// even when the value is unchanged.
        /// </summary>
        private void UpdatePosition(TimeSpan value)
        {
            _Position = value;

            OnPropertyChanged("Position");
        }

        private void RefreshSoundTouchReader()
        {
            // For a PlaybackRate of 1.25 this is (1.25 - 1) * 100 = 25, and 0.5 gives -50.
            float tempoChange = ((float)_PlaybackRate - 1) * 100; // -1.0 -> 1.0 to -100 -> 100
            soundTouchReader.TempoChange = tempoChange;
        }

        #endregion

        #region Waveform data

        /// <summary>
        /// Returns null unless the last load set LoadWaveformData; otherwise replays the stored
        /// bytes through a float stream and collects per-channel peaks.
        /// </summary>
        public float[] GetWaveformData()
        {
            if (_waveData == null)
                return null;

            using (var ms = new MemoryStream(_waveData))
            {
                // Force 32-bit IEEE float. This lets WaveChannel32 coerce the source data to standard IEEE path.
                //
                using (var rawSourceWaveStream = new RawSourceWaveStream(ms, _waveFormat))
                {
                    using (var pcmStream = new WaveChannel32(rawSourceWaveStream))
                    {
                        // Length is divided by the frame length before the cast and then doubled:
                        // a 1,024,000-byte stream gives 4000 * 2 = 8000.
                        int data_length = (int)(pcmStream.Length / _frameLength) * 2;

                        byte[] data = new byte[_frameLength];

                        WaveformAggregator waveformAggregator = new WaveformAggregator(_frameLength);
                        // WaveChannel32 raises Sample for each sample it reads, so each Read below
                        // passes its left and right values to the aggregator.
                        EventHandler<SampleEventArgs> onSample = (s, e) => waveformAggregator.Add(e.Left, e.Right);
                        pcmStream.Sample += onSample;

                        try
                        {
                            // This is our loop management

                            float leftMaxVolume = float.MinValue;
                            float rightMaxVolume = float.MinValue;

                            int loop = 0;
                            float[] waveFloatTemp = new float[2000];

                            List<float> allLeftData = new List<float>();
                            List<int> fraction = new List<int>();

                            // Builds 2000 rising thresholds, round(data_length * i / 2000); for
                            // data_length 8000 they are 4, 8, 12 and so on up to 8000.
                            for (int i = 1; i <= waveFloatTemp.Length; i++)
                                fraction.Add((int)Math.Round(data_length * ((double)i / waveFloatTemp.Length), 0));

                            int fractionCounter = 0;

                            // The loop runs until 1000 left/right pairs fill the 2000 floats, so
                            // only the first 1000 thresholds are consulted.
                            while (loop * 2 < waveFloatTemp.Length)
                            {
                                // Each pass reads one 256-byte frame, and the running maxima track
                                // the highest levels the aggregator reports since the last stored
                                // pair.
                                pcmStream.Read(data, 0, data.Length);
                                allLeftData.Add(waveformAggregator.LeftMaxVolume);
                                allLeftData.Add(waveformAggregator.RightMaxVolume);

                                if (waveformAggregator.LeftMaxVolume > leftMaxVolume)
                                    leftMaxVolume = waveformAggregator.LeftMaxVolume;

                                if (waveformAggregator.RightMaxVolume > rightMaxVolume)
                                    rightMaxVolume = waveformAggregator.RightMaxVolume;

                                // A pair is stored once the read count passes the current
                                // threshold: with thresholds of 4 and 8, the first pair is written
                                // on the fifth pass and the second on the ninth.
                                if (fractionCounter > fraction[(loop)])
                                {
                                    // store two floats per entry, one per channel level
                                    waveFloatTemp[(loop * 2)] = leftMaxVolume;
                                    waveFloatTemp[(loop * 2) + 1] = rightMaxVolume;
                                    leftMaxVolume = float.MinValue;
                                    rightMaxVolume = float.MinValue;
                                    loop++;
                                }

                                fractionCounter++;
                            }

                            return waveFloatTemp;
                        }
                        finally
                        {
                            // Detaching the handler and clearing the aggregator happen whether the
                            // loop finishes or throws.
                            pcmStream.Sample -= onSample;
                            waveformAggregator.Clear();
                        }
                    }
                }
            }
        }

        #endregion
    }
}
