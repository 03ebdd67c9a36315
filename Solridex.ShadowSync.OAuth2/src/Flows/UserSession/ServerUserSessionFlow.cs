/*
 * Parses incoming user_session token requests on the server side. Query pairs are copied into an
 * extension-parameter collection. Form fields are then mapped onto a
 * MutableUserSessionAccessTokenRequest through a key-to-setter table, and credentials from the
 * channel request are reconciled with the form client_id. The work is synchronous, and each
 * outcome is wrapped with Task.FromResult. GetTokenResponseAsync serializes a token as a success
 * body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solridex.OAuth2;
using Solridex.Core.Json;
using Solridex.ShadowSync.OAuth2.Serializers;

namespace Solridex.ShadowSync.OAuth2.Flows.UserSession;

public class ServerUserSessionFlow : IServerAccessTokenRequestFlow<IUserSessionAccessTokenRequest, ShadowSyncAccessToken>
{
    public static IServerAccessTokenRequestFlow<IUserSessionAccessTokenRequest, ShadowSyncAccessToken> Create() => new ServerUserSessionFlow();

    public Task<ChannelRequestResult<IUserSessionAccessTokenRequest>> GetTokenRequestAsync(ITokenChannelRequest channelRequest)
    {
        var form = channelRequest.Form;
        var parameters = new MutableChannelParameters();

        // Query pairs go in first. The same collection is then passed to the form mapping, so the
        // extension parameters returned on success include the query values.
        foreach (var queryPair in ((IChannelRequest)channelRequest).Query.Flatten())
        {
            parameters.Insert(queryPair.Key, queryPair.Value);
        }

        var mutableRequest = new MutableUserSessionAccessTokenRequest
        {
            Endpoint = ((IChannelRequest)channelRequest).Endpoint
        };

        // grant_type is only checked, never stored, and any other value throws. scope is split on
        // spaces, and a value that cannot be parsed throws.
        var keyToMiddleware = new Dictionary<string, Action<MutableUserSessionAccessTokenRequest, string>>()
        {
            ["client_id"] = (target, value) => target.ClientId = value,
            ["client_secret"] = (target, value) => target.ClientSecret = value,
            ["grant_type"] = (target, value) => { if(value != "user_session") throw new InvalidOperationException("grant_type must be user_session"); },
            ["session_key"] = (target, value) => target.SessionKey = value,
            ["platform"] = (target, value) => target.Platform = value,
            ["application"] = (target, value) => target.Application = value,
            ["application_version"] = (target, value) => target.ApplicationVersion = value,
            ["workstation"] = (target, value) => target.Workstation = value,
            ["workstation_parameters"] = (target, value) => target.WorkstationParameters = value,
            ["scope"] = (target, value) =>
            {
                if(!SpaceDelimitedStringInjection.Instance.TryReverse(value, out var scopes))
                    throw new InvalidOperationException();

                target.Scopes = scopes;
            }
        };

        string printer(KeyValuePair<string, string> parameterItem) => parameterItem.Key + "(" + parameterItem.Value + ")";
        // Form fields that have a setter are applied to mutableRequest. Whatever the mapping
        // reports as invalid is listed in the failure message, each entry formatted as key(value).
        var invalidKeys = form.TryMapSingleValuesToTarget(mutableRequest, keyToMiddleware, parameters);
        if (invalidKeys is not null && invalidKeys.Count != 0)
        {
            return Task.FromResult<ChannelRequestResult<IUserSessionAccessTokenRequest>>(new ChannelRequestResult<IUserSessionAccessTokenRequest>.Failure($"Invalid parameters: {string.Join(", ",invalidKeys.Select(printer))}"));
        }

        // Credentials from the channel request are merged into the request. When they disagree
        // with the form client_id, the call returns false and the request fails.
        if (!mutableRequest.TrySetCredentials(channelRequest.Credentials, out _))
        {
            return Task.FromResult<ChannelRequestResult<IUserSessionAccessTokenRequest>>(new ChannelRequestResult<IUserSessionAccessTokenRequest>.Failure("Form and Authorization header provided different values for client_id"));
        }

        // On success, the request is returned with the parameter collection built above as its
        // extension parameters.
        return Task.FromResult<ChannelRequestResult<IUserSessionAccessTokenRequest>>(new ChannelRequestResult<IUserSessionAccessTokenRequest>.Success(mutableRequest, parameters));
    }

    public async Task<BackChannelResponse> GetTokenResponseAsync(ShadowSyncAccessToken accessToken)
    {
        // Always answers with a Success body holding the serialized token.
        return new BackChannelResponse.Success(await new ShadowSyncAccessTokenSerializer().SerializeDocumentStringAsync(accessToken));
    }
}
