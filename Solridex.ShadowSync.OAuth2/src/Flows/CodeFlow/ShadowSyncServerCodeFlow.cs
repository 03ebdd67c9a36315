/*
 * Server side of the ShadowSync code flow. The generic server flow parses the incoming
 * authorization or token request, and any non-success result becomes a Failure. On success the
 * standard fields are copied into the ShadowSync type, and recognised extension parameters are
 * mapped onto its extra properties. Rejected values fail the whole request, while the set filled
 * during mapping is returned with the success. Building the authorization response is passed to
 * the base flow, and the token response is the serialized token.
 */
using Solridex.Core.Json;
using Solridex.OAuth2;
using Solridex.OAuth2.Flows;
using Solridex.ShadowSync.OAuth2.Serializers;

namespace Solridex.ShadowSync.OAuth2.Flows.CodeFlow;

public class ShadowSyncServerCodeFlow : IServerCodeAuthorizationFlow<
    ShadowSyncCodeFlowAuthorizationRequest,
    ICodeFlowAuthorizationResponse,
    ShadowSyncCodeFlowTokenRequest,
    ShadowSyncAccessToken>
{
    /// <summary>
    /// A single static base flow is shared by every instance.
    /// </summary>
    private static readonly IServerCodeAuthorizationFlow<ICodeFlowAuthorizationRequest, ICodeFlowAuthorizationResponse, ICodeFlowAccessTokenRequest, IAccessToken> codeFlow
        = ServerCodeFlow.CreateAuthorizationFlow();

    public static IServerCodeAuthorizationFlow<ShadowSyncCodeFlowAuthorizationRequest, ICodeFlowAuthorizationResponse, ShadowSyncCodeFlowTokenRequest, ShadowSyncAccessToken> Create()
    {
        return new ShadowSyncServerCodeFlow();
    }

    public async Task<ChannelRequestResult<ShadowSyncCodeFlowAuthorizationRequest>> GetAuthorizationRequestAsync(IChannelRequest channelRequest)
    {
        var flowResult = await codeFlow.GetAuthorizationRequestAsync(channelRequest);
        // A Failure from the base flow keeps its reason. Any other non-success result gets a
        // generic message.
        if (flowResult is not ChannelRequestResult<ICodeFlowAuthorizationRequest>.Success flowSuccess)
        {
            if (flowResult is ChannelRequestResult<ICodeFlowAuthorizationRequest>.Failure flowFailure)
                return new ChannelRequestResult<ShadowSyncCodeFlowAuthorizationRequest>.Failure("Failure result when parsing code flow authorization request: " + flowFailure.Reason);

            return new ChannelRequestResult<ShadowSyncCodeFlowAuthorizationRequest>.Failure("Unexpected result when parsing code flow authorization request");
        }

        var authorizationRequest = flowSuccess.Request;
        var extensionParameters = flowSuccess.ExtensionParameters;

        // Any response_type other than "code" is rejected, even after the base flow parsed the
        // request.
        if (authorizationRequest.ResponseType != "code")
        {
            return new ChannelRequestResult<ShadowSyncCodeFlowAuthorizationRequest>.Failure("ShadowSync Authorization request must use response_type=code");
        }

        // The extra properties start as null and are set only through the mapper below.
        var request = new ShadowSyncCodeFlowAuthorizationRequest
        {
            ClientId = authorizationRequest.ClientId,
            CodeChallenge = authorizationRequest.CodeChallenge,
            CodeChallengeMethod = authorizationRequest.CodeChallengeMethod,
            Endpoint = authorizationRequest.Endpoint,
            RedirectUri = authorizationRequest.RedirectUri,
            Scopes = authorizationRequest.Scopes,
            State = authorizationRequest.State,

            LoginHint = null,
            UserType = null,
            Platform = null,
            Application = null,
            ApplicationVersion = null,
            Workstation = null,
            Display = null,
        };

        // The keys match the query names `ShadowSyncClientCodeFlow` writes, so a value sent by the
        // client lands on the same property here.
        var targetMapper = new Dictionary<string, Action<ShadowSyncCodeFlowAuthorizationRequest, string>>()
        {
            ["solridex-usertype"] = (target, value) => target.UserType = value,
            ["login_hint"] = (target, value) => target.LoginHint = value,
            ["display"] = (target, value) => target.Display = value,

            ["platform"] = (target, value) => target.Platform = value,
            ["application"] = (target, value) => target.Application = value,
            ["application_version"] = (target, value) => target.ApplicationVersion = value,
            ["workstation"] = (target, value) => target.Workstation = value,
        };
        var invalidMappings = new MutableChannelParameters();

        // A non-empty return value fails the request. The set filled into `invalidMappings` by the
        // same call is passed on with the success.
        var invalidAuthorizationMappings = extensionParameters.TryMapSingleValuesToTarget(request, targetMapper, invalidMappings);
        if (invalidAuthorizationMappings != null && invalidAuthorizationMappings.Count > 0)
        {
            // Each rejected entry is shown as key(value); for example, key display with value X
            // gives "Invalid parameters: display(X)".
            return new ChannelRequestResult<ShadowSyncCodeFlowAuthorizationRequest>.Failure("Invalid parameters: " + string.Join(", ", invalidAuthorizationMappings.Select(i => i.Key + "(" + i.Value + ")")));
        }

        return new ChannelRequestResult<ShadowSyncCodeFlowAuthorizationRequest>.Success(request, invalidMappings);
    }

    public async Task<IChannelRequest> GetAuthorizationResponseAsync(ICodeFlowAuthorizationResponse authorizationGrant)
    {
        // Passed through unchanged to the base flow.
        return await codeFlow.GetAuthorizationResponseAsync(authorizationGrant);
    }

    public async Task<ChannelRequestResult<ShadowSyncCodeFlowTokenRequest>> GetTokenRequestAsync(ITokenChannelRequest tokenChannelRequest)
    {
        var flowResult = await codeFlow.GetTokenRequestAsync(tokenChannelRequest);
        // Same handling of non-success results as in the authorization step.
        if (flowResult is not ChannelRequestResult<ICodeFlowAccessTokenRequest>.Success flowSuccess)
        {
            if (flowResult is ChannelRequestResult<ICodeFlowAccessTokenRequest>.Failure flowFailure)
                return new ChannelRequestResult<ShadowSyncCodeFlowTokenRequest>.Failure("Failure result when parsing code flow token request: " + flowFailure.Reason);

            return new ChannelRequestResult<ShadowSyncCodeFlowTokenRequest>.Failure("Unexpected result when parsing code flow token request");
        }

        var tokenRequest = flowSuccess.Request;
        var extensionParameters = flowSuccess.ExtensionParameters;

        var request = new ShadowSyncCodeFlowTokenRequest
        {
            ClientId = tokenRequest.ClientId,
            ClientSecret = tokenRequest.ClientSecret,
            Code = tokenRequest.Code,
            CodeVerifier = tokenRequest.CodeVerifier,
            Endpoint = tokenRequest.Endpoint,
            RedirectUri = tokenRequest.RedirectUri,
            GrantType = tokenRequest.GrantType,

            Platform = null,
            ApplicationVersion = null,
            Workstation = null,
            WorkstationParameters = null,
        };

        // The token step maps `workstation_parameters` but not the user type, login hint or
        // display, matching the form fields the client flow sends.
        var targetMapper = new Dictionary<string, Action<ShadowSyncCodeFlowTokenRequest, string>>()
        {
            ["platform"] = (target, value) => target.Platform = value,
            ["application"] = (target, value) => target.Application = value,
            ["application_version"] = (target, value) => target.ApplicationVersion = value,
            ["workstation"] = (target, value) => target.Workstation = value,
            ["workstation_parameters"] = (target, value) => target.WorkstationParameters = value,
        };
        var invalidMappings = new MutableChannelParameters();

        var invalidAuthorizationMappings = extensionParameters.TryMapSingleValuesToTarget(request, targetMapper, invalidMappings);
        if (invalidAuthorizationMappings != null && invalidAuthorizationMappings.Count > 0)
        {
            return new ChannelRequestResult<ShadowSyncCodeFlowTokenRequest>.Failure("Invalid parameters: " + string.Join(", ", invalidAuthorizationMappings.Select(i => i.Key + "(" + i.Value + ")")));
        }

        return new ChannelRequestResult<ShadowSyncCodeFlowTokenRequest>.Success(request, invalidMappings);
    }

    /// <summary>
    /// Always answers with Success; the body is the token serialized to a JSON string.
    /// </summary>
    public async Task<BackChannelResponse> GetTokenResponseAsync(ShadowSyncAccessToken accessToken)
    {
        return new BackChannelResponse.Success(
            await new ShadowSyncAccessTokenSerializer().SerializeDocumentStringAsync(accessToken));
    }
}
