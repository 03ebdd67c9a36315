using System;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Messages
{
    /// <summary>
    /// Client end of the length-prefixed pipe protocol read by MessageListener. Initialize must run
    /// before SendMessageAsync, which connects to the local machine's pipe and writes the 4-byte
    /// length. It then writes the UTF-8 body in pieces of at most 4096 bytes and flushes.
    /// </summary>
    public class MessageSender : IDisposable
    {
        private readonly UTF8Encoding encoding = new UTF8Encoding();
        private NamedPipeClientStream clientStream;
        private const int MESSAGE_BUFFER_LENGTH = 4096;
        private const int MESSAGELENGTH_BUFFER_LENGTH = 4;

        public void Initialize(string messageId)
        {
            string internalMessageId = Messages.GenerateInScribeMessageId(messageId);

            clientStream = new NamedPipeClientStream(".", internalMessageId, PipeDirection.Out,
                  PipeOptions.Asynchronous);
        }

        public async Task SendMessageAsync(string message, CancellationToken cancellationToken)
        {
            // Waits until the listener's pipe accepts a connection, or until the token is
            // cancelled.
            await clientStream.ConnectAsync(cancellationToken);

            byte[] messageBytes = encoding.GetBytes(message);
            int messageLength = messageBytes.Length;
            // An int converts to exactly 4 bytes, matching MESSAGELENGTH_BUFFER_LENGTH and the
            // listener's length read.
            byte[] lengthBuffer = BitConverter.GetBytes(messageLength);

            await clientStream.WriteAsync(lengthBuffer, 0, MESSAGELENGTH_BUFFER_LENGTH, cancellationToken);

            int currentIndex = 0;

            // A 10000-byte message goes out as writes of 4096, 4096 and 1808. Because the check
            // follows the body, an empty message still makes one zero-length write.
            do
            {
                int sendLength = messageLength - currentIndex;

                if (sendLength > MESSAGE_BUFFER_LENGTH)
                {
                    sendLength = MESSAGE_BUFFER_LENGTH;
                }

                await clientStream.WriteAsync(messageBytes, currentIndex, sendLength, cancellationToken);

                currentIndex += sendLength;

            } while (currentIndex < messageLength);

            await clientStream.FlushAsync();
        }

        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    clientStream?.Dispose();
                    clientStream = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
