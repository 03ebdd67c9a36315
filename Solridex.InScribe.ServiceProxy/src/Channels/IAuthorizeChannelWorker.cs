using System;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.ServiceProxy.Channels
{
    /// <summary>
    /// Defines an asynchronous worker abstraction for handling authorization browser flows within a channel context.
    /// </summary>
    /// <remarks>Implementations of <see cref="IAuthorizeChannelWorker"/> are responsible for coordinating
    /// the authorization process, typically involving opening a browser and monitoring for redirect callbacks. This
    /// interface is suitable for scenarios where desktop or mobile applications need to authorize with OAuth providers
    /// and handle callback URIs securely.</remarks>
    public interface IAuthorizeChannelWorker
    {
        /// <summary>
        /// Asynchronously authorizes the specified URI and returns the resulting redirect URI after completing the
        /// authorization process. Between the authorization process and redirect, the interface will use the provided
        /// authorizationId to retrieve the authorization response from the service.
        /// </summary>
        /// <remarks>This method is typically used to handle the browser-based part of an OAuth 2.0
        /// authorization flow. The caller is responsible for processing the returned redirect URI to extract the
        /// authorization code or access token, depending on the specific requirements of the application and the
        /// service being used. The method may throw an exception if the authorization process is canceled, if the URI
        /// is invalid, or if an error occurs during authorization.
        /// The callback URI is a trusted path from the Inscribe service which will contain the authorizationId in the query string.</remarks>
        /// <param name="authorizeUri">The URI to be authorized. This is typically the endpoint used to initiate the authorization process.</param>
        /// <param name="authorizationId">The authorization ID is used to send, and receive, the responses for the authorization grant process.</param>
        /// <param name="cancellationToken">A token that can be used to request cancellation of the authorization operation.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains the URI to which the user is
        /// redirected after authorization is complete. The URI typically includes authorization tokens or parameters.</returns>
        Task<Uri> AuthorizeAsync(Uri authorizeUri, string authorizationId, CancellationToken cancellationToken);
    }
}
