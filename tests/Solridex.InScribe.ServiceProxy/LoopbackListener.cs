/*
 * Gives tests a throwaway HTTP server. The constructor finds a free loopback port, starts an
 * HttpListener on it and launches a serve loop without awaiting it. The loop reads, records and
 * answers one request at a time until Dispose closes the listener.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Solridex.Tests.ServiceProxy;

/// <summary>
/// A small HTTP listener on 127.0.0.1 and a free port; each request is recorded as
/// "METHOD path body" and answered by the given responder, which also gets the body's bytes.
/// </summary>
internal sealed class LoopbackListener : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly Func<byte[], HttpListenerResponse, Task> respond;

    public LoopbackListener(Func<byte[], HttpListenerResponse, Task> respond)
    {
        this.respond = respond;
        // Binding port 0 lets the OS pick a free port. The probe is stopped at once so the
        // HttpListener can bind that port instead.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        BaseUri = new Uri($"http://127.0.0.1:{port}/");
        listener.Prefixes.Add(BaseUri.ToString());
        listener.Start();
        _ = ServeAsync();
    }

    public Uri BaseUri { get; }

    public List<string> Requests { get; } = new List<string>();

    private async Task ServeAsync()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            // GetContextAsync throws once the listener is closed, and returning there is how the
            // loop ends.
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            var body = new MemoryStream();
            await context.Request.InputStream.CopyToAsync(body);
            var line = $"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath} {Encoding.UTF8.GetString(body.ToArray())}".TrimEnd();
            // The lock guards additions made by the serve loop, which runs apart from the test's
            // code.
            lock (Requests) Requests.Add(line);
            await respond(body.ToArray(), context.Response);
            // The response is closed after the responder runs, so the client gets its answer even
            // when the responder leaves it open.
            context.Response.Close();
        }
    }

    public void Dispose() => listener.Close();
}
