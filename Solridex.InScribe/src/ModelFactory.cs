using System;
using Solridex.InScribe.Subsystems.ConnectionSettings.Entities;

namespace Solridex.InScribe
{
    /// <summary>
    /// Builds stored entities from plain values and view models. Partial: the window half adds its
    /// own builders (patients, authenticators, settings entities) in further pieces.
    /// </summary>
    public static partial class ModelFactory
    {
        /// <summary>
        /// A new saved login (with a new Id) for the user of the company on the given server,
        /// last used at lastLogin (local time).
        /// </summary>
        public static LoginCredentials CreateLoginCredential(string userName, string companyCode, DateTime lastLogin, string serverId)
        {
            return new LoginCredentials
            {
                Id = Guid.NewGuid().ToString("B"),
                UserName = userName,
                CompanyCode = companyCode,
                LastLogin = new DateTimeOffset(lastLogin),
                ServerId = serverId,
            };
        }
    }
}
