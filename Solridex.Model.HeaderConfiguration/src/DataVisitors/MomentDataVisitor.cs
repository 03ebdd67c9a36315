/*
 * Returns the instant held by MomentData through the data visitor interface. Every other data kind
 * throws NotImplementedException, naming the visitor and the kind. The constructor is private, so
 * callers use the shared Instance. The Visit methods are explicit interface members and can be
 * called only through an IDataVisitor<DateTimeOffset?> reference.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.DataVisitors
{
    /// <summary>
    /// Reads the instant held by moment data. Other data kinds throw.
    /// </summary>
    public class MomentDataVisitor : IDataVisitor<DateTimeOffset?>
    {
        private MomentDataVisitor() { }
        DateTimeOffset? IDataVisitor<DateTimeOffset?>.Visit(TextData textData) { throw new NotImplementedException("MomentDataVisitor does not implement TextData"); }
        DateTimeOffset? IDataVisitor<DateTimeOffset?>.Visit(IntegerData integerData) { throw new NotImplementedException("MomentDataVisitor does not implement IntegerData"); }
        DateTimeOffset? IDataVisitor<DateTimeOffset?>.Visit(DateData dateData) { throw new NotImplementedException("MomentDataVisitor does not implement DateData"); }
        DateTimeOffset? IDataVisitor<DateTimeOffset?>.Visit(TimeData timeData) { throw new NotImplementedException("MomentDataVisitor does not implement TimeData"); }
        DateTimeOffset? IDataVisitor<DateTimeOffset?>.Visit(UriData uriData) { throw new NotImplementedException("MomentDataVisitor does not implement UriData"); }
        DateTimeOffset? IDataVisitor<DateTimeOffset?>.Visit(NameData nameData) { throw new NotImplementedException("MomentDataVisitor does not implement NameData"); }
        /// <summary>
        /// The only kind that yields a value; Data is returned as it is.
        /// </summary>
        DateTimeOffset? IDataVisitor<DateTimeOffset?>.Visit(MomentData momentData) => momentData.Data;
        /// <summary>
        /// The visitor has no fields, so one instance can serve every caller.
        /// </summary>
        public readonly static MomentDataVisitor Instance = new MomentDataVisitor();
    }
}
