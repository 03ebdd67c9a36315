/*
 * Turns integer data, or text holding an integer, into a nullable int through the shared Instance;
 * every other data kind throws NotImplementedException.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.DataVisitors
{
    public class IntegerDataVisitor : IDataVisitor<int?>
    {
        private IntegerDataVisitor() { }
        public int? Visit(DateData dateData) { throw new NotImplementedException("IntegerDataVisitor does not implement DateData"); }
        public int? Visit(MomentData momentData) { throw new NotImplementedException("IntegerDataVisitor does not implement MomentData"); }
        public int? Visit(NameData nameData) { throw new NotImplementedException("IntegerDataVisitor does not implement NameData"); }
        public int? Visit(UriData uriData) { throw new NotImplementedException("IntegerDataVisitor does not implement UriData"); }
        public int? Visit(TimeData timeData) { throw new NotImplementedException("IntegerDataVisitor does not implement TimeData"); }
        public int? Visit(IntegerData integerData) => integerData.Data;
        /// <summary>
        /// int.TryParse uses the current culture and accepts surrounding spaces and a sign, so " -7
        /// " gives -7, while "4.2", null text or "3000000000" (beyond int range) give null instead
        /// of throwing.
        /// </summary>
        public int? Visit(TextData textData) => int.TryParse(textData.Data, out int result) ? result : (int?)null;
        public readonly static IntegerDataVisitor Instance = new IntegerDataVisitor();
    }
}
