using System;

namespace Solridex.Audio
{
    /// <summary>
    /// Keeps the left and right peak levels of the last frameLength sample pairs added; the next
    /// Add after a full frame starts a new frame.
    /// </summary>
    public class WaveformAggregator
    {
        private readonly int frameLength;
        private int count;

        public WaveformAggregator(int frameLength)
        {
            this.frameLength = frameLength;
        }

        public float LeftMaxVolume { get; private set; }

        public float RightMaxVolume { get; private set; }

        public void Add(float left, float right)
        {
            if (count >= frameLength)
                Clear();

            LeftMaxVolume = Math.Max(LeftMaxVolume, Math.Abs(left));
            RightMaxVolume = Math.Max(RightMaxVolume, Math.Abs(right));
            count++;
        }

        public void Clear()
        {
            LeftMaxVolume = 0;
            RightMaxVolume = 0;
            count = 0;
        }
    }
}
