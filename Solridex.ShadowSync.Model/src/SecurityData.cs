/*
 * Names a security item and its type, with optional up-to-date and enabled flags.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class SecurityData
	{
		public string Name { get; set; }
		public SecurityDataType Type { get; set; }
		public bool? UpToDate { get; set; }
        public bool? Enabled { get; set; }
    }
}
