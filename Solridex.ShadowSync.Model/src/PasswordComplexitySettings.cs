/*
 * Sets out the password rules: minimum length, history count, pattern length, case sensitivity and
 * four required character classes. Every value is nullable, so a rule that was never set stays
 * null.
 */
namespace Solridex.ShadowSync.Model
{
	public class PasswordComplexitySettings
	{
		public int? MinimumLength { get; set; }
		public int? HistoryCount { get; set; }
		public int? PatternLength { get; set; }
		public bool? IsCaseSensitive { get; set; }
		public bool? RequireUpperCase { get; set; }
		public bool? RequireLowerCase { get; set; }
		public bool? RequireNumerical { get; set; }
		public bool? RequireSpecial { get; set; }
		/// <summary>
		/// Stored apart from PatternLength, so the two pattern limits can differ.
		/// </summary>
		public int? UsernamePatternLength { get; set; }
	}
}
