/*
 * Represents the result of building a channel request: either a success holding the request and
 * its extension parameters, or a failure holding a reason. A null extension set becomes the shared
 * empty set, so ExtensionParameters is never null.
 */
namespace Solridex.OAuth2
{
    public abstract class ChannelRequestResult<TRequest>
    {
        public class Success : ChannelRequestResult<TRequest>
        {
            public Success(TRequest request, ChannelParameters? extensionParameters)
            {
                Request = request;
                ExtensionParameters = extensionParameters ?? ChannelParameters.Empty;
            }

            public TRequest Request { get; }

            public ChannelParameters ExtensionParameters { get; }
        }

        public class Failure : ChannelRequestResult<TRequest>
        {
            public Failure(string reason)
            {
                Reason = reason;
            }

            public string Reason { get; }
        }
    }
}
