/*
 * Splits a nullable timestamp into its date and its time of day, both taken from the offset's
 * clock time. The time is carried on DateTime.MinValue's date, so 14:30 becomes 0001-01-01 14:30.
 * A null input gives two nulls.
 */
using System;

namespace Solridex.InScribe.Logic
{
    public static class DateSplitter
    {
        public static void Split(DateTimeOffset? dateTime, out DateTime? dateComponent, out DateTime? timeComponent)
        {
            if(dateTime != null)
            {
                dateComponent = dateTime.Value.Date;
                timeComponent = new DateTime().Add(dateTime.Value.TimeOfDay);

                return;
            }

            dateComponent = null;
            timeComponent = null;
        }
    }
}
