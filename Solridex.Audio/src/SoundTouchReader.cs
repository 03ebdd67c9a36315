using NAudio.Wave;
using System;

namespace Solridex.Audio
{
    /// <summary>
    /// A WaveStream that plays its source faster or slower without changing the pitch. TempoChange
    /// is in percent: +50 plays at 1.5 times, -50 at half speed. The output is 32-bit IEEE float at
    /// the source's rate and channel count. Position, Length and CurrentTime are in source time, so
    /// they stay put when the tempo changes; reading to the end gives Length / tempo of audio.
    /// The stretch is a plain WSOLA: Hann-windowed frames taken from the source every hop × tempo
    /// frames (moved a little to the spot that best continues the previous frame) are overlap-added
    /// every hop frames. A seek or a tempo change restarts the stretch at the matching source frame.
    /// </summary>
    public class SoundTouchReader : WaveStream
    {
        private readonly object sync = new object();
        private readonly WaveStream source;
        private readonly ISampleProvider samples;
        private readonly WaveFormat waveFormat;
        private readonly int channels;
        private readonly int hop;
        private readonly int tolerance;
        private readonly float[] window;

        private float tempoChange;
        private double tempo = 1;

        // Stretch state, set again by Restart.
        private long segmentStart;
        private long segmentOut;
        private long synthesisCount;
        private long previousStart;
        private float[] input = new float[0];
        private long inputStart;
        private int inputFrames;
        private bool sourceEnded;
        private readonly float[] tail;
        private readonly float[] pending;
        private int pendingOffset;
        private int pendingCount;

        public SoundTouchReader(WaveStream source)
        {
            this.source = source;
            samples = source.ToSampleProvider();
            channels = source.WaveFormat.Channels;
            waveFormat = WaveFormat.CreateIeeeFloatWaveFormat(source.WaveFormat.SampleRate, channels);

            // 20 ms hops, 40 ms frames and a search of half a hop either way.
            hop = Math.Max(1, source.WaveFormat.SampleRate / 50);
            tolerance = hop / 2;
            window = new float[hop * 2];
            for (int i = 0; i < window.Length; i++)
                window[i] = (float)(0.5 - 0.5 * Math.Cos(2 * Math.PI * i / window.Length));

            tail = new float[hop * channels];
            pending = new float[hop * channels];
            Restart(0);
        }

        public override WaveFormat WaveFormat => waveFormat;

        private long SourceFrames => source.Length / source.WaveFormat.BlockAlign;

        public override long Length => SourceFrames * waveFormat.BlockAlign;

        public override long Position
        {
            get { lock (sync) return Math.Min(SourceFrames, segmentStart + (long)Math.Round(segmentOut * tempo)) * waveFormat.BlockAlign; }
            set { lock (sync) Restart(value / waveFormat.BlockAlign); }
        }

        public float TempoChange
        {
            get { return tempoChange; }
            set
            {
                lock (sync)
                {
                    long sourceFrame = Position / waveFormat.BlockAlign;
                    tempoChange = value;
                    tempo = 1 + value / 100.0;
                    Restart(sourceFrame);
                }
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (sync)
            {
                // Output frames left until the source end at this tempo.
                long limit = (long)Math.Ceiling((SourceFrames - segmentStart) / tempo);
                count = (int)Math.Min(count / waveFormat.BlockAlign, Math.Max(0, limit - segmentOut)) * waveFormat.BlockAlign;

                int written = 0;
                bool ended = false;
                while (written < count)
                {
                    if (pendingCount == 0 && !Produce())
                    {
                        ended = true;
                        break;
                    }
                    int n = Math.Min(pendingCount, (count - written) / sizeof(float));
                    Buffer.BlockCopy(pending, pendingOffset * sizeof(float), buffer, offset + written, n * sizeof(float));
                    pendingOffset += n;
                    pendingCount -= n;
                    written += n * sizeof(float);
                }
                segmentOut += written / waveFormat.BlockAlign;
                // A stretch that runs out a little early still leaves Position at the end.
                if (ended)
                    segmentOut = limit;
                return written;
            }
        }

        private void Restart(long sourceFrame)
        {
            source.Position = Math.Min(sourceFrame, SourceFrames) * source.WaveFormat.BlockAlign;
            segmentStart = previousStart = inputStart = sourceFrame;
            segmentOut = synthesisCount = 0;
            inputFrames = 0;
            sourceEnded = false;
            pendingOffset = pendingCount = 0;
            Array.Clear(tail);
        }

        /// <summary>
        /// Puts the next hop of output in pending; false once the source is used up.
        /// </summary>
        private bool Produce()
        {
            pendingOffset = 0;
            if (tempo == 1)
            {
                pendingCount = samples.Read(pending.AsSpan());
                return pendingCount > 0;
            }

            long ideal = segmentStart + (long)Math.Round(synthesisCount * hop * tempo);

            // Source frames before both the search range and the previous frame's continuation are
            // not needed again.
            long keep = Math.Min(ideal - tolerance, previousStart + hop);
            int drop = (int)Math.Clamp(keep - inputStart, 0, inputFrames);
            if (drop > 0)
            {
                Array.Copy(input, drop * channels, input, 0, (inputFrames - drop) * channels);
                inputFrames -= drop;
                inputStart += drop;
            }

            Fill(ideal + tolerance + window.Length - inputStart);
            if (ideal - inputStart >= inputFrames)
                return false;

            long start = synthesisCount == 0 ? ideal : BestStart(ideal);
            for (int j = 0; j < hop; j++)
            {
                for (int c = 0; c < channels; c++)
                {
                    pending[j * channels + c] = tail[j * channels + c] + Input(start + j, c) * window[j];
                    tail[j * channels + c] = Input(start + hop + j, c) * window[hop + j];
                }
            }
            pendingCount = pending.Length;
            previousStart = start;
            synthesisCount++;
            return true;
        }

        /// <summary>
        /// The start within tolerance of ideal whose first hop correlates best with the natural
        /// continuation of the previous frame (every fourth frame is compared).
        /// </summary>
        private long BestStart(long ideal)
        {
            long natural = previousStart + hop;
            long best = ideal;
            double bestScore = double.MinValue;
            for (long s = ideal - tolerance; s <= ideal + tolerance; s++)
            {
                double score = 0;
                for (int j = 0; j < hop; j += 4)
                    for (int c = 0; c < channels; c++)
                        score += Input(s + j, c) * Input(natural + j, c);
                if (score > bestScore)
                {
                    bestScore = score;
                    best = s;
                }
            }
            return best;
        }

        private float Input(long frame, int channel)
        {
            long i = frame - inputStart;
            return i < 0 || i >= inputFrames ? 0 : input[i * channels + channel];
        }

        private void Fill(long frames)
        {
            if (frames * channels > input.Length)
                Array.Resize(ref input, (int)frames * channels);
            while (!sourceEnded && inputFrames < frames)
            {
                int read = samples.Read(input.AsSpan(inputFrames * channels, (int)(frames - inputFrames) * channels));
                if (read <= 0)
                    sourceEnded = true;
                else
                    inputFrames += read / channels;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                source.Dispose();
            base.Dispose(disposing);
        }
    }
}
