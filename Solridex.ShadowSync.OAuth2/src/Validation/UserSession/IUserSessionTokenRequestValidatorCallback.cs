using System.Threading.Tasks;

namespace Solridex.ShadowSync.OAuth2.Validation.UserSession
{
    /// <summary>
    /// Asynchronous callback that loads client data by client id and session data by an
    /// authorization string.
    /// </summary>
    public interface IUserSessionTokenRequestValidatorCallback<TClientData, TSessionData>
    {
        Task<TClientData> GetClientAsync(string tokenRequestClientId);
        Task<TSessionData> GetSessionAsync(string authorizationString);
    }
}
