/*
 * Company password rules: minimum length, history count, pattern lengths and required character
 * classes. Each rule is nullable, and this class enforces none of them.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class CompanyPasswordComplexitySettings
		: IEntity
	{
		public Uri Id{ get; set; }
		
		public int? MinimumLength{ get; set; }
		
		public int? HistoryCount{ get; set; }
		
		public int? PatternLength{ get; set; }
		
		public bool? IsCaseSensitive{ get; set; }
		
		public bool? RequireUpperCase{ get; set; }
		
		public bool? RequireLowerCase{ get; set; }
		
		public bool? RequireNumerical{ get; set; }
		
		public bool? RequireSpecial{ get; set; }
		
		public int? UsernamePatternLength { get; set; }
	}
}
