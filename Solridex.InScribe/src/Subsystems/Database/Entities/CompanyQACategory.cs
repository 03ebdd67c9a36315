/*
 * QA scoring category with a name, a cap on error count, a decimal cap on deductions, a sort
 * position and an active flag.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class CompanyQACategory
		: IEntity
	{
		public Uri Id{ get; set; }
		
		public string Name{ get; set; }
		
		public int? MaxErrorCount{ get; set; }
		
		public decimal? MaxErrorDeduction{ get; set; }
		
		public int? SortOrder{ get; set; }
		
		public bool? IsActive{ get; set; }		
	}
}
