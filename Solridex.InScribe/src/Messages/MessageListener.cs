/*
 * Server end of a named-pipe protocol that matches MessageSender. Each message is a 4-byte length
 * followed by that many UTF-8 bytes. Initialize must run before ReceiveMessageAsync, which waits
 * for one client, reads one message, then disconnects so the same stream can serve the next
 * client. Errors and cancellation are logged and reported as a null result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Messages
{
	public class MessageListener : IDisposable
    {
	    private readonly UTF8Encoding encoding = new UTF8Encoding();
		private TraceSource traceSource;
		private NamedPipeServerStream serverStream;
		private const int MESSAGE_BUFFER_LENGTH = 4096;
		private const int MESSAGELENGTH_BUFFER_LENGTH = 4;

		public void Initialize(string messageId)
		{
			string internalMessageId = Messages.GenerateInScribeMessageId(messageId);

			// The pipe name uses the same prefixing as MessageSender, so both ends meet when given
			// the same id. The stream is inbound-only and asynchronous.
			serverStream = new NamedPipeServerStream(internalMessageId,
				  PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances,
				  PipeTransmissionMode.Byte, PipeOptions.Asynchronous);

			traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
		}

		/// <summary>
		/// Reads exactly the requested number of bytes, looping over partial reads. For 10000 bytes
		/// it reads up to 4096, 4096, then asks for 1808. A count below 1, or the stream ending
		/// early, gives null.
		/// </summary>
		private async Task<byte[]> ReadBytesAsync(int totalExpectedBytes, CancellationToken cancellationToken)
		{
			if (totalExpectedBytes < 1)
			{
				return null;
			}

			int totalActualBytes = 0;
			byte[] chunk = new byte[Math.Min(totalExpectedBytes, MESSAGE_BUFFER_LENGTH)];

			using (MemoryStream received = new MemoryStream(chunk.Length))
			{
				do
				{
					// The read size is capped at the bytes still owed, so it never consumes data
					// past this frame.
					int bytesRead = await serverStream.ReadAsync(chunk, 0, Math.Min(chunk.Length, totalExpectedBytes - totalActualBytes), cancellationToken);

					// A zero-byte read means the client closed the pipe before sending the full
					// frame.
					if (bytesRead < 1)
					{
						return null;
					}

					received.Write(chunk, 0, bytesRead);

					totalActualBytes += bytesRead;
					if (totalActualBytes > totalExpectedBytes)
					{
						return null;
					}

				} while (totalActualBytes != totalExpectedBytes);

				return received.ToArray();
			}
		}

		public async Task<string> ReceiveMessageAsync(CancellationToken cancellationToken)
		{
			bool connected = false;
			try
			{
				await serverStream.WaitForConnectionAsync(cancellationToken);
				connected = true;

				byte[] lengthBuffer = await ReadBytesAsync(MESSAGELENGTH_BUFFER_LENGTH, cancellationToken);

				if (lengthBuffer == null)
				{
					return null;
				}

				// Decoded with BitConverter in the same byte order the sender used. A zero or
				// negative length makes ReadBytesAsync return null, so an empty message arrives as
				// null.
				int messageLength = BitConverter.ToInt32(lengthBuffer, 0);

				byte[] messageBytes = await ReadBytesAsync(messageLength, cancellationToken);

				if (messageBytes == null)
				{
					return null;
				}
				
				return encoding.GetString(messageBytes);
			}
			catch (Exception e)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(ReceiveMessageAsync)}: {e}");
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
				// Disconnect is only valid after a connection was made. It frees the server stream
				// to wait for the next client.
				if (connected)
				{
					serverStream.Disconnect();
				}
			}

			return null;
		}

		#region IDisposable Support
		private bool disposedValue = false;

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					serverStream?.Dispose();
					serverStream = null;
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
