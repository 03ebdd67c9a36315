/*
 * Formats a TimeSpan as mm:ss under one hour, otherwise as whole hours that don't wrap at days,
 * then minutes and seconds; 1 day 2 min 5 s gives 24:02:05.
 */
using System;

namespace Solridex.ShadowSync.Model.Serializers
{
    internal static class TimeSpanExtensions
    {
        public static string ToAtomString(this TimeSpan timeSpan)
        {
            var totalHours = (int)timeSpan.TotalHours;
            var minutes = timeSpan.Minutes;
            var seconds = timeSpan.Seconds;
            if (totalHours == 0)
            {
                return string.Format("{0:00}:{1:00}", minutes, seconds);
            }
            return string.Format("{0:00}:{1:00}:{2:00}", totalHours, minutes, seconds);
        }
    }
}
