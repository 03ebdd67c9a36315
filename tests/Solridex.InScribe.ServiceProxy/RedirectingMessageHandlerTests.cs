/*
 * Checks RedirectingMessageHandler by chaining LoopbackListeners. One listener answers with a
 * redirect and the other writes "landed", and the recorded request lines show which verb and body
 * each hop carried. Other tests cover a relative Location and a listener that redirects to itself
 * without end.
 */
using System.Net;
using System.Text;
using Solridex.InScribe.ServiceProxy;
using Xunit;

namespace Solridex.Tests.ServiceProxy;

public class RedirectingMessageHandlerTests
{
    /// <summary>
    /// The target is a delegate so the address is read when a request arrives. The endless test
    /// redirects to its own listener, whose BaseUri exists only after construction.
    /// </summary>
    private static Func<byte[], HttpListenerResponse, Task> RedirectTo(Func<Uri> target, int status) => (body, response) =>
    {
        response.StatusCode = status;
        response.RedirectLocation = new Uri(target(), "landing").ToString();
        return Task.CompletedTask;
    };

    private static async Task Answer(byte[] body, HttpListenerResponse response)
    {
        await response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes("landed"));
    }

    /// <summary>
    /// 302 is followed to the other listener as a GET (303 takes the same branch); 307 keeps the
    /// verb and body; 301 is handed back to the caller without being followed.
    /// </summary>
    [Theory]
    [InlineData(302, "GET /landing", HttpStatusCode.OK)]
    [InlineData(307, "POST /landing dictation", HttpStatusCode.OK)]
    [InlineData(301, null, HttpStatusCode.MovedPermanently)]
    public async Task Redirect_IsFollowedToTheOtherListenerAsItsCodeSays(int status, string landed, HttpStatusCode result)
    {
        using var target = new LoopbackListener(Answer);
        using var source = new LoopbackListener(RedirectTo(() => target.BaseUri, status));
        using var client = new HttpClient(new RedirectingMessageHandler());

        // A POST with a body is sent so the test can see whether the redirected request keeps the
        // verb and body.
        using var response = await client.PostAsync(new Uri(source.BaseUri, "start"), new StringContent("dictation"));

        Assert.Equal(result, response.StatusCode);
        // The source gets exactly one request in every case; only the target's requests vary with
        // the status code.
        Assert.Equal(new[] { "POST /start dictation" }, source.Requests);
        Assert.Equal(landed is null ? Array.Empty<string>() : new[] { landed }, target.Requests);
        if (landed != null)
        {
            Assert.Equal("landed", await response.Content.ReadAsStringAsync());
        }
    }

    /// <summary>
    /// A relative Location is taken against the address that answered with it.
    /// </summary>
    [Fact]
    public async Task RelativeRedirect_IsFollowedOnTheSameListener()
    {
        // The flag flips on the first request, so the second request to the same listener is
        // answered rather than redirected again.
        var redirected = false;
        using var listener = new LoopbackListener((body, response) =>
        {
            if (redirected)
            {
                return Answer(body, response);
            }
            redirected = true;
            response.StatusCode = 302;
            response.RedirectLocation = "landing";
            return Task.CompletedTask;
        });
        using var client = new HttpClient(new RedirectingMessageHandler());

        using var response = await client.GetAsync(new Uri(listener.BaseUri, "start"));

        Assert.Equal(new[] { "GET /start", "GET /landing" }, listener.Requests);
        Assert.Equal("landed", await response.Content.ReadAsStringAsync());
    }

    /// <summary>
    /// A listener that keeps redirecting gets the first send plus MaxAutomaticRedirections more,
    /// then the handler gives up.
    /// </summary>
    [Fact]
    public async Task EndlessRedirects_StopAfterTheMaximum()
    {
        // The variable is declared first so the lambda can capture it and read BaseUri once it has
        // been assigned.
        LoopbackListener loop = null;
        using (loop = new LoopbackListener(RedirectTo(() => loop.BaseUri, 307)))
        using (var client = new HttpClient(new RedirectingMessageHandler { MaxAutomaticRedirections = 2 }))
        {
            await Assert.ThrowsAsync<InvalidOperationException>(() => client.GetAsync(loop.BaseUri));
            // With 2 allowed redirections, 1 + 2 = 3 requests reach the listener before the throw.
            Assert.Equal(3, loop.Requests.Count);
        }
    }
}
