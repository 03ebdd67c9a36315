using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	/// <summary>
	/// Client user (dictator) as the database serializer writes it and DatabaseSubsystem.Update(ClientUserContainer) fills it.
	/// </summary>
	public class ClientUser
		: IEntity
	{
		public Uri Id{ get; set; }

		public string FullName{ get; set; }

		public string FirstName{ get; set; }

		public string MiddleName{ get; set; }

		public string LastName{ get; set; }

		public string Prefix{ get; set; }

		public string Suffix{ get; set; }

		public bool? UseCommaBeforeSuffix{ get; set; }

		public Uri DictationTemplatesURL{ get; set; }

		public Uri ClientUserSettingsURL{ get; set; }

		public Uri AuthenticatorsURL{ get; set; }

		public Uri AssociatesURL{ get; set; }

		public Uri UserURL{ get; set; }
	}
}
