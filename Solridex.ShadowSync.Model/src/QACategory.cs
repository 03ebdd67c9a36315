/*
 * Describes a QA category: its name, error limit, maximum deduction, sort position and active
 * flag.
 */
namespace Solridex.ShadowSync.Model
{
	public class QACategory
	{
		public string Name { get; set; }
		public int? MaxErrorCount { get; set; }
		/// <summary>
		/// A decimal, so fractional deductions are stored exactly.
		/// </summary>
		public decimal? MaxErrorDeduction { get; set; }
		public int? SortOrder { get; set; }
		public bool? IsActive { get; set; }
    }
}
