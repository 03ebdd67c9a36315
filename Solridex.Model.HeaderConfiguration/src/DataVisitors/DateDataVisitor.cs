/*
 * Converts date-bearing data into a nullable DateTime that holds only the calendar date, and is
 * reached through the shared Instance passed to a data object's ApplyVisitor. The Visit methods
 * are explicit interface members, so callers can reach them only through IDataVisitor<DateTime?>.
 * Every other data kind throws NotImplementedException.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.DataVisitors
{
    public class DateDataVisitor : IDataVisitor<DateTime?>
    {
        private DateDataVisitor() { }
        DateTime? IDataVisitor<DateTime?>.Visit(TextData textData) { throw new NotImplementedException("DateDataVisitor does not implement TextData"); }
        DateTime? IDataVisitor<DateTime?>.Visit(IntegerData integerData) { throw new NotImplementedException("DateDataVisitor does not implement IntegerData"); }
        DateTime? IDataVisitor<DateTime?>.Visit(NameData nameData) { throw new NotImplementedException("DateDataVisitor does not implement NameData"); }
        DateTime? IDataVisitor<DateTime?>.Visit(UriData uriData) { throw new NotImplementedException("DateDataVisitor does not implement UriData"); }
        DateTime? IDataVisitor<DateTime?>.Visit(TimeData timeData) { throw new NotImplementedException("DateDataVisitor does not implement TimeData"); }
        DateTime? IDataVisitor<DateTime?>.Visit(DateData dateData) => dateData.Data?.Date;
        /// <summary>
        /// ToLocalTime moves the moment to this machine's offset before the time is cut off, so
        /// 23:30 at UTC seen from UTC+2 yields the following day; a null Data yields null.
        /// </summary>
        DateTime? IDataVisitor<DateTime?>.Visit(MomentData momentData) => momentData.Data?.ToLocalTime().Date;
        public readonly static DateDataVisitor Instance = new DateDataVisitor();
    }
}
