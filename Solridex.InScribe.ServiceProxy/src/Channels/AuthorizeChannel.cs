using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

using Solridex.OAuth2;

namespace Solridex.InScribe.ServiceProxy.Channels
{
  /// <summary>
  /// Implements a authorize endpoint channel.
  /// </summary>
  /// <remarks>
  /// The purpose of this channel is to send the authorize REST request and return
  /// the response as a URI.
  /// </remarks>
  class AuthorizeChannel : IAuthorizationChannel
  {
    private IAuthorizeChannelWorker authorizerChannelWorker;
    private CancellationToken cancellationToken;

    private Uri authorizeResponse;
    private string authorizationId;

    /// <summary>
    /// Initializes a new instance of the <see cref="AuthorizeChannel"/> class.
    /// </summary>
    /// <param name="authorizerChannelWorker">The authorize channel worker.</param>
    /// <param name="authorizationId">The authorization identifier.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public AuthorizeChannel(IAuthorizeChannelWorker authorizerChannelWorker,
      string authorizationId,
      CancellationToken cancellationToken)
    {
      this.authorizerChannelWorker = authorizerChannelWorker;
      this.authorizationId = authorizationId;
      this.cancellationToken = cancellationToken;
    }

    /// <summary>
    /// Receives the response asynchronously.
    /// </summary>
    /// <returns></returns>
    public Task<IChannelRequest> ReceiveAsync()
    {
      // Returns whatever the last SendAsync stored, so it must follow a completed send; before
      // that it wraps a null URI.
      return Task.FromResult(ChannelRequestFactory.Uri(authorizeResponse));
    }

    /// <summary>
    /// Sends the specified request asynchronously.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    public async Task SendAsync(IChannelRequest request)
    {
      // Only query-string requests are accepted, because the authorize step is a browser-style
      // redirect that cannot carry a form body.
      if (request.Form?.Count > 0)
      {
        throw new InvalidOperationException("Invalid request channel");
      }

      var uri = GetUri(request.Endpoint, request.Query);
      this.authorizeResponse = await this.authorizerChannelWorker.AuthorizeAsync(uri,
        this.authorizationId,
        this.cancellationToken);
    }

    private Uri GetUri(Uri endpoint, ChannelParameters query)
    {
      var sb = new StringBuilder();

      if (query != null)
      {
        foreach (var q in query.Flatten())
        {
          // Pairs with a null key or value are dropped rather than written as empty parameters.
          if (q.Key != null && q.Value != null)
          {
            // EscapeDataString escapes spaces as %20 and also escapes reserved characters,
            // so an "&" or "=" inside a value is escaped.
            var key = Uri.EscapeDataString(q.Key);
            var value = Uri.EscapeDataString(q.Value);
            var s = sb.Length > 0 ? "&" : "";
            sb.Append($"{s}{key}={value}");
          }
        }
      }

      // With no usable pairs the query is cleared, so any query already on the endpoint is dropped
      // rather than kept.
      var builder = new UriBuilder(endpoint)
      {
        Query = sb.Length > 0 ? sb.ToString() : null
      };

      return builder.Uri;
    }
  }
}
