/*
 * One QA rating in a category, with its points as a decimal, a sort order, an active flag and a
 * shortcut string.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class QARating
	{
		public Uri Category { get; set; }
		public string Description { get; set; }
		public decimal? Points { get; set; }
		public int? SortOrder { get; set; }
		public bool? IsActive { get; set; }
		public string Shortcut { get; set; }
    }
}
