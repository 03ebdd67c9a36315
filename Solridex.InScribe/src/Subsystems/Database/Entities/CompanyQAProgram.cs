/*
 * Named QA program with an active flag and Uri links to itself, its ratings and its categories.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class CompanyQAProgram
		: IEntity
	{
		public Uri Id{ get; set; }
		
		public string Name{ get; set; }
		
		public string Description{ get; set; }
		
		public bool? IsActive{ get; set; }
		
		public Uri QAProgramURL{ get; set; }
		
		public Uri QARatingsURL{ get; set; }
		
		public Uri QACategoriesURL{ get; set; }
	}
}
