/*
 * Checks two subsystems against in-memory inputs. The audio theory loads a generated WAV, a text
 * stream or an empty stream into the audio player with a given media type, and expects exactly one
 * load outcome from a listener. The caching test writes a training program file into a per-test
 * temporary folder and loads it into a training proxy. It then joins connection settings, session,
 * database and analytics to the caching subsystem and starts a session. Client users are fetched
 * twice with the proxy swapped between fetches, so the second answer can only come from what the
 * first one stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NAudio.Wave;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Session;
using Xunit;
using TrainingProxy = Solridex.InScribe.TrainingProxy.TrainingProxy;

namespace Solridex.Tests.InScribe
{
    public class AudioAndCachingTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, which
        /// Dispose deletes recursively.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("inscribe-caching-").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// Records only the load outcome callbacks, by name. Position and duration changes are
        /// ignored so that Heard holds nothing but outcomes.
        /// </summary>
        private class Listener : IAudioPlayerSubsystemSink
        {
            public List<string> Heard { get; } = new List<string>();
            public Task AudioPlayerLoaded(bool canUseMediaControls, TimeSpan? duration) { Heard.Add("Loaded"); return Task.CompletedTask; }
            public Task AudioPlayerLoadFailed() { Heard.Add("LoadFailed"); return Task.CompletedTask; }
            public Task AudioPlayerAudioEmpty() { Heard.Add("AudioEmpty"); return Task.CompletedTask; }
            public Task AudioPlayerFormatInvalid() { Heard.Add("FormatInvalid"); return Task.CompletedTask; }
            public Task AudioPlayerUnloadedAsync() { Heard.Add("Unloaded"); return Task.CompletedTask; }
            public Task AudioPlayerPositionChangedAsync(TimeSpan position) => Task.CompletedTask;
            public Task AudioPlayerDurationChangedAsync(TimeSpan duration) => Task.CompletedTask;
        }

        /// <summary>
        /// 8000 Hz, 16-bit mono: 16000 zero bytes are 8000 two-byte samples, one second of silence.
        /// The writer is disposed before ToArray so the header sizes are written; ToArray still
        /// works on the closed MemoryStream.
        /// </summary>
        private static byte[] Wav()
        {
            var stream = new MemoryStream();
            using (var writer = new WaveFileWriter(stream, new WaveFormat(8000, 16, 1)))
                writer.Write(new byte[16000], 0, 16000);
            return stream.ToArray();
        }

        // A sound reaches the output device (which this machine lacks: LoadFailed; with one: Loaded);
        // what is not a sound of a known type is told apart before it.
        [Theory]
        [InlineData("wav", "audio/x-wav", "Loaded|LoadFailed")]
        [InlineData("wav", "Audio/X-Wav", "Loaded|LoadFailed")]
        [InlineData("wav", "audio/ogg", "FormatInvalid")]
        [InlineData("text", "audio/x-wav", "FormatInvalid")]
        [InlineData("", "audio/mpeg", "AudioEmpty")]
        public async Task AudioPlayerTellsItsListenersHowTheDictationLoaded(string content, string mediaType, string expected)
        {
            // WaveOut needs an output device, which is why a valid WAV may end in either Loaded or
            // LoadFailed.
            var subsystem = new AudioPlayerSubsystem { CurrentWavePlayer = Solridex.InScribe.WavePlayerTypes.WaveOut };
            var listener = new Listener();
            subsystem.AddListener(listener);
            var bytes = content == "wav" ? Wav() : System.Text.Encoding.ASCII.GetBytes(content + " is not a sound at all");
            // Without this, empty content would still become the ASCII sentence built above.
            if (content == "")
                bytes = Array.Empty<byte>();

            await subsystem.LoadAsync(new MemoryStream(bytes), mediaType, null);

            // Exactly one outcome per load; two notifications, or none, fail here.
            var heard = Assert.Single(listener.Heard);
            Assert.Contains(heard, expected.Split('|'));
            // Media controls count as usable only when the load succeeded.
            Assert.Equal(heard == "Loaded", subsystem.CanUseMediaControls);
            Assert.Equal(Solridex.Audio.MediaPlayerState.Stopped, subsystem.GetPlaybackState());
        }

        [Fact]
        public async Task CachingAsksTheProxyOnceAndStoresTheAnswerForTheSession()
        {
            const string R = "http://127.0.0.1/Training/";
            File.WriteAllText(Path.Combine(folder, "Program.xml"), $"""
                <?xml version="1.0" encoding="utf-8"?>
                <TrainingProgram Id="{R}Program/1" xmlns="http://solridex.com/InScribe/6/Training">
                  <Name>Test Program</Name>
                  <Lessons><Lesson><Id>{R}Lesson/1</Id><Name>First</Name><Number>1</Number><FileName>lesson1.wav</FileName></Lesson></Lessons>
                  <Clients><Client><Id>{R}Client/1</Id><Code>C1</Code><Name>Clinic One</Name><ClientURL>{R}Client/1</ClientURL><UsersURL>{R}Client/1/Users</UsersURL></Client></Clients>
                  <Authors><Author><Id>{R}Client/1/Author/5</Id><Name>Dr. Ann Smith</Name><FirstName>Ann</FirstName><LastName>Smith</LastName><Client>{R}Client/1</Client></Author></Authors>
                </TrainingProgram>
                """);
            // One URI serves as both the session identity and the company user URL passed to
            // SetSessionSettings.
            var userURL = new Uri(R + "CompanyUser/7");
            var training = new TrainingProxy();
            training.SetSessionSettings(userURL, "trainee", 7, userURL, "TRAIN");
            await training.LoadProgramsAsync(new[] { folder });

            var connection = new ConnectionSettingsSubsystem();
            connection.SetProxy(training);
            var sessions = new SessionSubsystem();
            var database = new DatabaseSubsystem();
            var analytics = new AnalyticsSubsystem();
            await analytics.InitializeAsync("test");
            var caching = new CachingSubsystem();
            // The subsystems are joined before the session starts, since the database check after
            // SetSessionAsync relies on that order.
            caching.Initialize(connection, sessions, database, analytics);

            // Starting the session puts the company user in the database before the session counts as started.
            Assert.True(await sessions.SetSessionAsync(new Session(new SolridexSessionToken(userURL, "t"), userURL, "TRAIN", "trainee", 7, true, "ws")));
            Assert.True(database.TryGetCompanyUser(userURL, out _));

            // The client's id and its URL are the same URI here.
            var client = await caching.GetClientAsync(new Uri(R + "Client/1"), new Uri(R + "Client/1"), CancellationToken.None);
            var first = (await caching.GetClientUsersAsync(client, CancellationToken.None)).ToList();

            // A proxy without the program would answer with no authors: the second answer is the stored one.
            connection.SetProxy(new TrainingProxy());
            // If this fetch went to the new proxy, the list would be empty and the equality below
            // would fail.
            var second = (await caching.GetClientUsersAsync(client, CancellationToken.None)).ToList();

            Assert.Equal("Clinic One", client.Name);
            Assert.Equal("Smith", Assert.Single(first).LastName);
            // Assert.Equal compares the two lists element by element, so order and count must
            // match too.
            Assert.Equal(first, second);
        }
    }
}
