namespace Solridex.OAuth2
{
    /// <summary>
    /// Common base of the authorization requests the flows send and parse.
    /// </summary>
    public interface IAuthorizationRequest
    {
    }

    /// <summary>
    /// Common base of the authorization responses the flows send and parse.
    /// </summary>
    public interface IAuthorizationResponse
    {
    }
}
