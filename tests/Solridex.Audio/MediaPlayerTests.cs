/*
 * Tests MediaPlayer loading and its waveform data, and the tempo handling of SoundTouchReader. Wav
 * builds a 16-bit WAV image in memory, ReadAll drains a reader's output into floats, and
 * ZeroCrossings counts sign changes to estimate pitch. The loading tests work from a temporary
 * file or a stream, and they accept a failed output device, because the waveform is built before
 * the device is opened.
 */
using NAudio.Wave;
using Solridex.Audio;
using Xunit;

namespace Solridex.Tests.Audio
{
    public class MediaPlayerTests
    {
        // A 440 Hz tone, amplitude 0.5 in the first half and 0.2 in the second, as a 16-bit WAV image.
        private static byte[] Wav(double seconds, int sampleRate = 8000, int channels = 2)
        {
            var ms = new MemoryStream();
            using (var writer = new WaveFileWriter(ms, new WaveFormat(sampleRate, 16, channels)))
            {
                // For example, 4 s at 8000 Hz gives 32000 frames; each frame writes one sample per
                // channel, so the data is interleaved, and the amplitude drops at frame 16000.
                int frames = (int)(seconds * sampleRate);
                for (int i = 0; i < frames; i++)
                    for (int c = 0; c < channels; c++)
                        writer.WriteSample((float)((i < frames / 2 ? 0.5 : 0.2) * Math.Sin(2 * Math.PI * 440 * i / sampleRate)));
            }
            // The writer fills in the header lengths when it is disposed, and ToArray still works
            // after the writer has closed the MemoryStream.
            return ms.ToArray();
        }

        /// <summary>
        /// Reinterprets the bytes read as 32-bit IEEE floats, four bytes per sample, which assumes
        /// the reader outputs float samples.
        /// </summary>
        private static float[] ReadAll(WaveStream stream)
        {
            var data = new MemoryStream();
            stream.CopyTo(data);
            var samples = new float[data.Length / 4];
            Buffer.BlockCopy(data.ToArray(), 0, samples, 0, (int)data.Length);
            return samples;
        }

        /// <summary>
        /// A sample of exactly zero counts as non-negative, so only a move across the zero line
        /// adds to the count.
        /// </summary>
        private static int ZeroCrossings(float[] samples)
        {
            int n = 0;
            for (int i = 1; i < samples.Length; i++)
                if ((samples[i - 1] < 0) != (samples[i] < 0))
                    n++;
            return n;
        }

        // Without a sound device (this machine) the output device fails after the source was read,
        // and the load is undone; the waveform taken before the device is kept either way.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Load_reads_the_source_and_builds_the_waveform(bool fromStream)
        {
            var player = new MediaPlayer();
            var settings = new LoadSettings { LoadWaveformData = true, Player = WavePlayer.WaveOut };
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");
            File.WriteAllBytes(path, Wav(4));
            try
            {
                // Record.Exception keeps a device failure from ending the test, so the assertions
                // below can check both outcomes.
                Exception error = Record.Exception(() =>
                {
                    if (fromStream)
                        player.LoadStream(new MemoryStream(File.ReadAllBytes(path)), new LoadSettings { Format = AudioFormat.WAV, LoadWaveformData = true, Player = WavePlayer.WaveOut });
                    else
                        player.LoadFile(path, settings);
                });

                // The duration is 4 s if the load succeeded and zero if the failure undid it.
                Assert.Equal(error == null ? TimeSpan.FromSeconds(4) : TimeSpan.Zero, player.Duration);
                Assert.Equal(MediaPlayerState.Stopped, player.GetPlaybackState());
                // The settings passed to LoadFile had no Format, so it must be filled in from the
                // .wav extension.
                if (!fromStream)
                    Assert.Equal(AudioFormat.WAV, settings.Format);

                float[] waveform = player.GetWaveformData();
                Assert.Equal(2000, waveform.Length);
                // 1000 left/right peak pairs spread over the sound.
                Assert.All(waveform.Take(960), level => Assert.InRange(level, 0.45f, 0.55f));
                Assert.All(waveform.Skip(1040), level => Assert.InRange(level, 0.15f, 0.25f));
                player.UnloadAudio();
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData("notes.txt", typeof(InvalidOperationException))]
        [InlineData("noextension", typeof(InvalidOperationException))]
        [InlineData("notaudio.wav", typeof(FormatException))]
        public void LoadFile_refuses_what_is_not_audio(string name, Type expected)
        {
            // A fresh temp subdirectory lets each case use an exact file name, including one with
            // no extension.
            string dir = Directory.CreateTempSubdirectory().FullName;
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "this is not audio at all, only some text");
            try
            {
                var player = new MediaPlayer();
                // An unknown or missing extension gives InvalidOperationException, and a .wav that
                // does not parse gives FormatException; in both cases no waveform is kept.
                Assert.IsType(expected, Record.Exception(() => player.LoadFile(path, new LoadSettings())));
                Assert.Null(player.GetWaveformData());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LoadStream_needs_a_named_format()
        {
            // A stream carries no file name to take a format from, so LoadSettings without a
            // Format is refused.
            Assert.Throws<InvalidOperationException>(() => new MediaPlayer().LoadStream(new MemoryStream(Wav(0.1)), new LoadSettings()));
        }

        // Position and length are in source time; the audio read out is the source's length / tempo.
        [Theory]
        [InlineData(100, 0.5)]
        [InlineData(-50, 2.0)]
        public void SoundTouchReader_changes_the_output_length_but_not_the_pitch(float tempoChange, double seconds)
        {
            // TempoChange is a percentage: 100 gives tempo 2.0, so 1 s reads out in 0.5 s, and -50
            // gives tempo 0.5, so it reads out in 2 s; the range allows up to 30 ms short.
            using var reader = new SoundTouchReader(new WaveFileReader(new MemoryStream(Wav(1))));
            reader.TempoChange = tempoChange;

            float[] output = ReadAll(reader);
            double outputSeconds = output.Length / 2 / 8000.0;
            Assert.InRange(outputSeconds, seconds - 0.03, seconds);
            // TotalTime stays at the source length, and CurrentTime reaches its end after the
            // read.
            Assert.Equal(TimeSpan.FromSeconds(1), reader.TotalTime);
            Assert.Equal(reader.TotalTime, reader.CurrentTime);
            // A 440 Hz tone crosses zero 880 times a second, whatever the tempo.
            Assert.InRange(ZeroCrossings(output.Where((_, i) => i % 2 == 0).ToArray()) / outputSeconds, 860, 900);
        }

        [Fact]
        public void SoundTouchReader_seeks_and_keeps_its_place_on_a_tempo_change()
        {
            using var reader = new SoundTouchReader(new WaveFileReader(new MemoryStream(Wav(1))));
            reader.CurrentTime = TimeSpan.FromSeconds(0.25);
            // 800 frames × 2 channels × 4 bytes is 6400 bytes, which is 0.1 s at 8000 Hz, so the
            // position moves from 0.25 s to 0.35 s.
            byte[] first = new byte[800 * 2 * sizeof(float)];
            reader.Read(first, 0, first.Length);
            Assert.Equal(TimeSpan.FromSeconds(0.35), reader.CurrentTime);

            reader.TempoChange = 50;
            // Changing the tempo must not move the source position.
            Assert.Equal(TimeSpan.FromSeconds(0.35), reader.CurrentTime);
            float[] rest = ReadAll(reader);
            // The remaining 0.65 s of source at tempo 1.5 reads out in about 0.433 s.
            Assert.InRange(rest.Length / 2 / 8000.0, 0.65 / 1.5 - 0.03, 0.65 / 1.5 + 0.001);
        }
    }
}
