using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	/// <summary>
	/// Holds a header configuration and, once loaded, its parsed Model, which the lookup below
	/// reads.
	/// </summary>
	public class HeaderConfigurationContainer
		: IEntity
	{
		public Uri Id { get; set; }
		public Uri ConfigurationURL { get; set; }
		public Configuration Model { get; set; }

        /// <summary>
        /// Looks up the user field with the given id among the demographic fields of the cached model
        /// (the Model property). Returns false when there is no model, no demographics, no fields or no match.
        /// </summary>
        /// <param name="userFieldId"></param>
        /// <returns></returns>
        public bool TryGetUserField(Uri userFieldId, out UserField userField)
        {
			if (this.Model == null)
			{
				userField = null;
				return false;
			}

			if (this.Model.Demographics == null) 
			{ 
				userField = null; 
				return false; 
			}

			if(this.Model.Demographics.Fields == null) 
			{ 
				userField = null;
                return false;
			}

			// Fields holds several kinds of field, so only UserField entries are compared.
			foreach (var field in this.Model.Demographics.Fields)
			{
				// Uri equality compares the parsed address rather than object identity. The first
				// match wins, so a duplicate id later in the list is never returned.
				if (field is UserField && (field as UserField).Id == userFieldId)
				{
					userField = field as UserField;
					return true;
				}
			}

			userField = null;
			return false;
        }
    }
}
