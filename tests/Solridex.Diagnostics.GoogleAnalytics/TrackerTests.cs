/*
 * Tests the analytics Tracker against a loopback TcpListener on a port the OS chooses.
 * ReceiveOneAsync accepts one POST, answers 200 and decodes its form body. TrackAsync sends a hit
 * while that receive is running. The end-to-end test checks the shared tracker parameters and the
 * parameters of each hit type, and the theory calls GetParameters directly to check omission and
 * formatting rules without any network.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Solridex.Diagnostics.GoogleAnalytics;
using Solridex.Diagnostics.GoogleAnalytics.Hit;
using Xunit;

namespace Solridex.Tests.GoogleAnalytics
{
    public class TrackerTests
    {
        // Accepts one HTTP POST on 127.0.0.1, answers 200 and hands back the form body as pairs.
        static async Task<List<KeyValuePair<string, string>>> ReceiveOneAsync(TcpListener listener)
        {
            using var client = await listener.AcceptTcpClientAsync();
            var stream = client.GetStream();
            var buffer = new List<byte>();
            var chunk = new byte[4096];
            int headerEnd = -1, length = 0;
            // The loop keeps reading until the headers are found and the body is complete, or
            // until the client closes. Content-Length is required here, because First throws if it
            // is missing.
            while (headerEnd < 0 || buffer.Count < headerEnd + length)
            {
                var n = await stream.ReadAsync(chunk);
                if (n == 0) break;
                buffer.AddRange(chunk.AsSpan(0, n).ToArray());
                if (headerEnd < 0)
                {
                    // The whole buffer is decoded again after each chunk until the blank line
                    // appears; after that only bytes are collected.
                    var text = Encoding.ASCII.GetString(buffer.ToArray());
                    var i = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                    if (i >= 0)
                    {
                        // The 4 skips past the CRLFCRLF, so headerEnd is the offset of the first
                        // body byte.
                        headerEnd = i + 4;
                        var line = text[..i].Split("\r\n").First(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
                        length = int.Parse(line["Content-Length:".Length..].Trim());
                    }
                }
            }
            // Connection: close tells the client not to reuse this socket, since each call accepts
            // a new connection.
            await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
            var body = Encoding.ASCII.GetString(buffer.ToArray(), headerEnd, length);
            // UrlDecode turns %XX and "+" back into characters, so a value such as "InScribe+Test"
            // compares as "InScribe Test".
            return body.Split('&').Select(p => p.Split('='))
                .Select(p => new KeyValuePair<string, string>(WebUtility.UrlDecode(p[0]), WebUtility.UrlDecode(p[1]))).ToList();
        }

        static async Task<List<KeyValuePair<string, string>>> TrackAsync(Tracker tracker, TcpListener listener, IHit hit)
        {
            // The receive starts before the hit is sent and is awaited only afterwards;
            // TrackHitAsync waits for the 200 reply, so running the two in sequence would hang.
            var received = ReceiveOneAsync(listener);
            await tracker.TrackHitAsync(hit);
            return await received;
        }

        /// <summary>
        /// Gives null for an absent key, because a default KeyValuePair has a null Value; a key
        /// sent twice makes SingleOrDefault throw.
        /// </summary>
        static string Get(List<KeyValuePair<string, string>> p, string key) => p.SingleOrDefault(i => i.Key == key).Value;

        [Fact]
        public async Task ScreenViewAndEventHitsReachTheCollectAddressWithTrackerParameters()
        {
            // Port 0 lets the OS pick a free port, which is then read back from LocalEndpoint for
            // CollectUri.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var tracker = new Tracker { CollectUri = new Uri($"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/collect") };
                tracker.Initialize("UA-1-2", "TestOS 1.0");
                tracker.SetUser("client-7");
                tracker.SetApplication("InScribe Test");

                var screen = await TrackAsync(tracker, listener, new ScreenView { Name = "Worklist" });
                var evt = await TrackAsync(tracker, listener, new Event { Category = "job", Action = "open", Value = 0 });

                foreach (var p in new[] { screen, evt })
                {
                    Assert.Equal("1", Get(p, "v"));
                    Assert.Equal("UA-1-2", Get(p, "tid"));
                    Assert.Equal("client-7", Get(p, "cid"));
                    Assert.Equal("InScribe Test", Get(p, "an"));
                    // The screen view's name applies to its own hit and to every later hit.
                    Assert.Equal("Worklist", Get(p, "cd"));
                }
                Assert.Equal("screenview", Get(screen, "t"));
                Assert.Equal("event", Get(evt, "t"));
                Assert.Equal("job", Get(evt, "ec"));
                Assert.Equal("open", Get(evt, "ea"));
                // A Value of 0 is still sent as "0" rather than being treated as unset.
                Assert.Equal("0", Get(evt, "ev"));
                Assert.Null(Get(evt, "el"));
                // Session start is sent with the first hit after SetUser only.
                Assert.Equal("start", Get(screen, "sc"));
                Assert.Null(Get(evt, "sc"));
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// 19000 ticks is 1.9 ms and must be sent as "1", so the milliseconds are truncated. An
        /// unset label, an unset IsFatal and an empty event label are left out altogether, while an
        /// IsFatal of false is sent as "0".
        /// </summary>
        public static TheoryData<IHit, string, string> HitParameters => new()
        {
            { new Timing { Category = "c", Variable = "v", Time = TimeSpan.FromTicks(19_000) }, "utt", "1" },
            { new Timing { Category = "c", Variable = "v" }, "utl", null },
            { new Solridex.Diagnostics.GoogleAnalytics.Hit.Exception { Description = "d", IsFatal = false }, "exf", "0" },
            { new Solridex.Diagnostics.GoogleAnalytics.Hit.Exception { Description = "d" }, "exf", null },
            { new Event { Category = "c", Action = "a", Label = "" }, "el", null },
        };

        [Theory]
        [MemberData(nameof(HitParameters))]
        public void HitParametersFollowTheirOmissionAndFormatRules(IHit hit, string key, string expected)
        {
            // A new TrackerState carries no screen name or session, so only the hit's own
            // parameters are checked.
            var parameters = hit.GetParameters(new TrackerState()).ToList();
            Assert.Equal(expected, parameters.SingleOrDefault(i => i.Key == key).Value);
        }
    }
}
