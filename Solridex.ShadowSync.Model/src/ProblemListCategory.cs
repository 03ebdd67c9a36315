/*
 * A named category with a Uri id and an optional display order.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class ProblemListCategory
	{
		public Uri Id { get; set; }
		public string Name { get; set; }
		public int? Order { get; set; }
	}
}
