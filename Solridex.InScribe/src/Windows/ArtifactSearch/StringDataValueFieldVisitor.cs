/*
 * Formats each kind of stored data value as display text in the current culture. Missing values
 * stay null. Moments use the general "g" pattern, dates use "d", and times use the short time
 * format. NameData has no text form here and throws NotImplementedException.
 */
using System;
using Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.Windows.ArtifactSearch
{
    public class StringDataValueFieldVisitor : IDataVisitor<string>
    {
        public string Visit(MomentData momentData)
        {
            return momentData.Data?.ToString("g");
        }

        public string Visit(UriData uriData)
        {
            return uriData.Data?.ToString();
        }

        public string Visit(TimeData timeData)
        {
            var daytimeTimeSpan = timeData.Data;
            if (daytimeTimeSpan != null)
            {
                // The time span is placed on day one of year one only so it can be formatted like
                // a clock time. Its days are dropped, so 1.02:30:15 shows as the short time for
                // 02:30:15.
                DateTime daytime = new DateTime(1, 1, 1,
                    daytimeTimeSpan.Value.Hours,
                    daytimeTimeSpan.Value.Minutes,
                    daytimeTimeSpan.Value.Seconds);

                return daytime.ToShortTimeString();
            }

            return null;
        }

        public string Visit(DateData dateData)
        {
            return dateData.Data?.ToString("d");
        }

        public string Visit(IntegerData integerData)
        {
            return integerData.Data?.ToString();
        }

        public string Visit(TextData textData)
        {
            // Text is returned exactly as stored, with no formatting.
            return textData.Data;
        }

        public string Visit(NameData nameData)
        {
            throw new NotImplementedException("StringDataValueFieldVisitor does not implement NameData.");
        }
    }
}
