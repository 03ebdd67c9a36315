/*
 * Extends token request client data with a list of scope strings.
 */
using Solridex.OAuth2.Validation;
using System.Collections.Generic;

namespace Solridex.ShadowSync.OAuth2.Validation.UserSession
{
    public interface IUserSessionTokenRequestClientData : ITokenRequestClientData
    {
        List<string> Scopes { get; }
    }
}
