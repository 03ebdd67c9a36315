/*
 * Returns the Uri held by UriData through the data visitor interface. Every other data kind throws
 * NotImplementedException, naming the visitor and the kind. The private constructor leaves the
 * static Instance as the only object. Visit is implemented explicitly, so calls must go through
 * IDataVisitor<Uri>.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.DataVisitors
{
    /// <summary>
    /// Reads the URI held by URI data, such as a physician or scheduling resource reference.
    /// Other data kinds throw.
    /// </summary>
    public class UriDataVisitor : IDataVisitor<Uri>
    {
        private UriDataVisitor() { }
        Uri IDataVisitor<Uri>.Visit(TextData textData) { throw new NotImplementedException("UriDataVisitor does not implement TextData"); }
        Uri IDataVisitor<Uri>.Visit(IntegerData integerData) { throw new NotImplementedException("UriDataVisitor does not implement IntegerData"); }
        Uri IDataVisitor<Uri>.Visit(DateData dateData) { throw new NotImplementedException("UriDataVisitor does not implement DateData"); }
        Uri IDataVisitor<Uri>.Visit(TimeData timeData) { throw new NotImplementedException("UriDataVisitor does not implement TimeData"); }
        Uri IDataVisitor<Uri>.Visit(MomentData momentData) { throw new NotImplementedException("UriDataVisitor does not implement MomentData"); }
        Uri IDataVisitor<Uri>.Visit(NameData nameData) { throw new NotImplementedException("UriDataVisitor does not implement NameData"); }
        /// <summary>
        /// Hands back the stored Uri reference itself.
        /// </summary>
        Uri IDataVisitor<Uri>.Visit(UriData uriData) => uriData.Data;
        /// <summary>
        /// Being stateless, the single instance can be shared.
        /// </summary>
        public readonly static UriDataVisitor Instance = new UriDataVisitor();
    }
}
