/*
 * The person an encounter targets: a Uri id, a code, a structured name, an optional birthdate and
 * a gender string.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class EncounterTarget
	{
		public Uri Id { get; set; }
		public string Code { get; set; }
		public NameConstruct Name { get; set; }
		public DateTimeOffset? Birthdate { get; set; }
		public string Gender { get; set; }
	}
}
