/*
 * Named problem-list category with an optional sort position and a Uri link; Order may be null.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class ClientProblemListCategory
		: IEntity
	{
		public Uri Id{ get; set; }
		
		public string Name{ get; set; }
		
		public int? Order{ get; set; }
		
		public Uri ProblemListCategoryURL{ get; set; }
	}
}
