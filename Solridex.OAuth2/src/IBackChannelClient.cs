/*
 * Defines the three outcomes of a back-channel token POST and the client interface that produces
 * them. Success and Error both hold JSON text, read through a Newtonsoft-based reader, while
 * Failure holds only a reason.
 */
namespace Solridex.OAuth2
{
    using Solridex.Core;
    using System.Threading.Tasks;

    public abstract class BackChannelResponse
    {
        public class Success : BackChannelResponse
        {
            public Success(string jsonString)
            {
                // Success creates its reader once, so every JsonReader access returns the same
                // reader.
                JsonReader = new Core.Json.NewtonsoftJsonReader(new System.IO.StringReader(jsonString));
            }

            public IJsonReader JsonReader { get; }
        }

        public class Error : BackChannelResponse
        {
            private readonly string json;

            public Error(string json)
            {
                this.json = json;
            }

            /// <summary>
            /// A new reader is built on each access, so the error JSON can be read again from the
            /// start.
            /// </summary>
            public IJsonReader JsonReader
            {
                get
                {
                    return new Core.Json.NewtonsoftJsonReader(new System.IO.StringReader(json));
                }
            }
        }

        public class Failure : BackChannelResponse
        {
            private readonly string reason;

            public Failure(string reason)
            {
                this.reason = reason;
            }

            public string Reason => reason;
        }
    }

    public interface ITokenChannelClient
    {
        Task<BackChannelResponse> PostAsync(ITokenChannelRequest channelRequest);
    }
}
