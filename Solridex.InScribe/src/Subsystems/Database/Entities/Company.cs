/*
 * Company record holding a code, a name, a GenAI flag and Uri links to its password rules, QA
 * programs, clients and support details.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class Company
		: IEntity
	{
		public string Code{ get; set; }
		
		public string Name{ get; set; }
		
		public Uri PasswordComplexitySettingsURL{ get; set; }
		
		public Uri QAProgramsURL{ get; set; }
		
		public Uri ClientsURL{ get; set; }
		
		public Uri SupportInformationURL{ get; set; }

		public Uri Id { get; set; }

        public bool? IsGenAIEnabled { get; set; }
    }
}
