namespace Solridex.OAuth2.Errors
{
    /// <summary>
    /// Error codes of the authorization endpoint (RFC 6749, 4.1.2.1).
    /// </summary>
    public enum OAuthAuthorizationError
    {
        ServerError,
    }

    /// <summary>
    /// Error codes of the token endpoint (RFC 6749, 5.2).
    /// </summary>
    public enum OAuthTokenError
    {
        InvalidRequest,
        InvalidScope,
    }

    /// <summary>
    /// Error codes of the OpenID Connect authorization endpoint.
    /// </summary>
    public enum OpenIdAuthorizationError
    {
        InvalidScope,
    }

    /// <summary>
    /// The wire value of each error code, as sent in the "error" parameter.
    /// </summary>
    public static class OAuthErrorExtensions
    {
        public static string GetErrorCode(this OAuthAuthorizationError error) => error switch
        {
            OAuthAuthorizationError.ServerError => "server_error",
            _ => throw new System.ArgumentOutOfRangeException(nameof(error)),
        };

        public static string GetErrorCode(this OAuthTokenError error) => error switch
        {
            OAuthTokenError.InvalidRequest => "invalid_request",
            OAuthTokenError.InvalidScope => "invalid_scope",
            _ => throw new System.ArgumentOutOfRangeException(nameof(error)),
        };

        public static string GetDescription(this OAuthTokenError error) => error switch
        {
            OAuthTokenError.InvalidRequest => "The request is missing a required parameter, includes an unsupported parameter value, repeats a parameter, or is otherwise malformed.",
            OAuthTokenError.InvalidScope => "The requested scope is invalid, unknown, malformed, or exceeds the scope granted by the resource owner.",
            _ => throw new System.ArgumentOutOfRangeException(nameof(error)),
        };

        public static string GetErrorCode(this OpenIdAuthorizationError error) => error switch
        {
            OpenIdAuthorizationError.InvalidScope => "invalid_scope",
            _ => throw new System.ArgumentOutOfRangeException(nameof(error)),
        };
    }
}
