/*
 * One QA rating within a category, holding a decimal point value, a sort order, an active flag,
 * shortcut text and Uri links to its category and program.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class CompanyQARating
		: IEntity
	{
		public Uri Id{ get; set; }
		
		public Uri Category{ get; set; }
		
		public string Description{ get; set; }
		
		public decimal? Points{ get; set; }
		
		public int? SortOrder{ get; set; }
		
		public bool? IsActive{ get; set; }
		
		public string Shortcut{ get; set; }
		
		public Uri QACategoryURL{ get; set; }

		public Uri QAProgramURL { get; set; }
	}
}
