/*
 * Adds an optional user endpoint URI to the library's mutable access token.
 */
using System;

namespace Solridex.ShadowSync.OAuth2;

public class ShadowSyncAccessToken : Solridex.OAuth2.MutableAccessToken
{

    public Uri? UserEndpoint { get; set; }

}
