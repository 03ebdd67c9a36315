/*
 * When the pool was last checked, with the count found at that time.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class PoolCounts
	{
		public DateTimeOffset? LastChecked { get; set; }
		public int? PoolCount { get; set; }
	}
}
