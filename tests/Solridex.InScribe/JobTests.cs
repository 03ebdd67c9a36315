/*
 * Checks two things about Job. First, writing a Job to its XML document and reading it back keeps
 * its plain fields, its patient and its list of dictation latents. Second, a split clone carries
 * the author, workflow override and dictation audio over to the new job but drops the comments,
 * the transcription ID and the loaded document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Storage;
using Xunit;

namespace Solridex.Tests.InScribe
{
    public class JobTests
    {
        [Fact]
        public async Task JobFileKeepsFieldsListsAndRecords()
        {
            // The serializer is typed as IXmlSerializer<Job>, so the round trip goes through the
            // interface's document methods.
            IXmlSerializer<Job> serializer = new JobXmlObjectSerializer();
            var job = new Job
            {
                RemoteId = new Uri("http://127.0.0.1/jobs/5"),
                TranscriptionID = 12,
                Comments = "stat",
                IsDone = true,
                DictationLength = TimeSpan.FromSeconds(90),
                Patient = new Patient { LastName = "Doe" },
                DictationLatents = new List<DictationLatentInfo> { new DictationLatentInfo { LatentId = 1, Start = TimeSpan.FromSeconds(2), End = TimeSpan.FromSeconds(4) } },
            };

            // The serialized output is fed straight into DeserializeDocumentAsync with root name
            // "Job", so nothing outside the serializer touches the data in between.
            var back = await serializer.DeserializeDocumentAsync(await serializer.SerializeDocumentAsync(job, "Job", false));

            // LocalId is never set in the initializer, so this checks that the value the new Job
            // already holds survives the round trip.
            Assert.Equal(job.LocalId, back.LocalId);
            // Each .Value unwraps a nullable, so a field lost in the round trip throws here
            // instead of comparing equal to null.
            Assert.Equal((job.RemoteId, 12, "stat", true, TimeSpan.FromSeconds(90)), (back.RemoteId, back.TranscriptionID.Value, back.Comments, back.IsDone, back.DictationLength.Value));
            Assert.Equal("Doe", back.Patient.LastName);
            // Assert.Single fails if the latent list comes back empty or with more than one entry,
            // and otherwise returns the one latent whose End (4 s) is compared.
            Assert.Equal(TimeSpan.FromSeconds(4), Assert.Single(back.DictationLatents).End);
        }

        [Fact]
        public async Task SplitCloneTakesClassificationAndAudioButNotTheTranscription()
        {
            // TranscriptionID 12 and Comments "c" are set here so the split's assertions can show
            // they are not copied.
            var job = new Job { Author = new Uri("http://127.0.0.1/users/3"), TranscriptionID = 12, Comments = "c", WorkflowOverride = new Uri("http://127.0.0.1/wf/1") };
            await job.LoadDocumentAsync(new MemoryStream(new byte[] { 1, 2 }));
            await job.LoadDictationAsync(new MemoryStream(new byte[] { 3 }));

            // Builds the split clone from the job.
            var split = await job.CloneAsync(CloneOptions.Split);

            Assert.NotEqual(job.LocalId, split.LocalId);
            Assert.Equal(job.LocalId, split.ParentLocalId);
            // The split gets a new LocalId while ParentLocalId points at the source. The source's
            // 12 moves to OriginalTranscriptionID, and Comments and TranscriptionID come out null.
            // The casts give the expected tuple the nullable element types of the properties.
            Assert.Equal((job.Author, job.WorkflowOverride, (int?)12, (string)null, (int?)null), (split.Author, split.WorkflowOverride, split.OriginalTranscriptionID, split.Comments, split.TranscriptionID));
            // The two-byte document loaded into the source is not carried over to the split.
            Assert.False(split.HasDocument);
            var audio = new MemoryStream();
            await split.SaveDictationAsync(audio);
            // The one dictation byte {3} loaded into the source comes back from the split
            // unchanged.
            Assert.Equal(new byte[] { 3 }, audio.ToArray());
        }
    }
}
