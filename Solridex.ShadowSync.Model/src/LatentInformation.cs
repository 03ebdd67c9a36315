/*
 * A span set by optional Start and End offsets, with an integer speedup factor.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class LatentInformation
	{
		public int? LatentID { get; set; }
		public TimeSpan? Start { get; set; }
		public TimeSpan? End { get; set; }
		public int? SpeedupFactor { get; set; }
	}
}
