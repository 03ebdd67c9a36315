/*
 * Produces a string from text or integer data through the shared Instance; every other data kind
 * throws NotImplementedException.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.DataVisitors
{
    public class StringDataVisitor : IDataVisitor<string>
    {
        private StringDataVisitor() { }
        public string Visit(DateData dateData) { throw new NotImplementedException("StringDataVisitor does not implement DateData"); }
        public string Visit(MomentData momentData) { throw new NotImplementedException("StringDataVisitor does not implement MomentData"); }
        public string Visit(NameData nameData) { throw new NotImplementedException("StringDataVisitor does not implement NameData"); }
        public string Visit(UriData uriData) { throw new NotImplementedException("StringDataVisitor does not implement UriData"); }
        public string Visit(TimeData timeData) { throw new NotImplementedException("StringDataVisitor does not implement TimeData"); }
        /// <summary>
        /// A null Data yields null rather than an empty string; 42 becomes "42", formatted with the
        /// current culture.
        /// </summary>
        public string Visit(IntegerData integerData) => integerData.Data?.ToString();
        /// <summary>
        /// Returns the stored reference unchanged, so null text stays null.
        /// </summary>
        public string Visit(TextData textData) => textData.Data;
        public readonly static StringDataVisitor Instance = new StringDataVisitor();
    }
}
