/*
 * Covers three kinds of local storage. StorageSubsystem saves a job encrypted under a company and
 * user folder and reads it back with its document and dictation. BackupSubsystem packs AutoText
 * and dictionary files into one backup file and restores them into separate folders. ModelFactory
 * turns a checked-out WorkItemContainer into a Job and back into an upload WorkItem. Each test
 * works under its own temporary folder, which Dispose removes; xUnit builds a new instance for
 * every test and disposes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Backup;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Storage;
using Xunit;

namespace Solridex.Tests.InScribe
{
    public class StorageTests : IDisposable
    {
        /// <summary>
        /// A Guid in "N" format is 32 hex digits with no hyphens, so each test instance gets its
        /// own folder name.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "inscribe-storage-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The work-item test never creates the folder, and Directory.Delete throws
            // DirectoryNotFoundException on a missing path, so the check is needed.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public async Task JobIsSavedEncryptedAsAJobArchiveAndLoadedBackWithItsDocumentAndDictation()
        {
            var session = new Session(null, new Uri("http://127.0.0.1/users/1"), "ACME", "mt", 1, false, "ws");
            var storage = new StorageSubsystem();
            // Storage is rooted at the test's temporary folder before any save.
            storage.Initialize(folder);
            var job = new Job { TranscriptionID = 7, Comments = "stat", DictationMediaType = "audio/wav" };
            await job.LoadDocumentAsync(new MemoryStream(Encoding.UTF8.GetBytes("<p>North Clinic</p>")));
            await job.LoadDictationAsync(new MemoryStream(new byte[] { 1, 2, 3 }));

            await storage.SaveJobForSessionAsync(job, session);

            // For a job id {x}, the expected file is folder/ACME/mt/Jobs/{x}.enc. The "B" format
            // writes the Guid in braces with hyphens.
            string file = Path.Combine(folder, "ACME", "mt", "Jobs", job.LocalId.ToString("B") + ".enc");
            Assert.True(File.Exists(file));
            // The comment text "stat" must not appear anywhere in the raw file bytes, which shows
            // the saved job is not stored as readable text.
            Assert.DoesNotContain("stat", Encoding.UTF8.GetString(File.ReadAllBytes(file)));
            // The job is found again by session and LocalId alone.
            var back = await storage.GetActiveJobForUserAsync(session, job.LocalId);
            Assert.Equal((7, "stat"), (back.TranscriptionID.Value, back.Comments));
            var document = new MemoryStream();
            await back.SaveDocumentAsync(document);
            // The HTML document loaded before the save comes back byte for byte.
            Assert.Equal("<p>North Clinic</p>", Encoding.UTF8.GetString(document.ToArray()));
            var dictation = new MemoryStream();
            await back.SaveDictationAsync(dictation);
            Assert.Equal(new byte[] { 1, 2, 3 }, dictation.ToArray());
        }

        [Fact]
        public async Task BackupKeepsAutoTextAndDictionaryFilesAndRestoresThemUnderTheirNames()
        {
            // The AutoText folder holds one .htx file and one .txt file, so the restore can show
            // which of them is kept.
            string autoText = Directory.CreateDirectory(Path.Combine(folder, "AutoText")).FullName;
            File.WriteAllText(Path.Combine(autoText, "normal.htx"), "autotext");
            File.WriteAllText(Path.Combine(autoText, "notes.txt"), "not backed up");
            string dictionary = Path.Combine(folder, "custom.dic");
            File.WriteAllText(dictionary, "words");
            var backup = new BackupSubsystem();
            backup.Initialize(Path.Combine(folder, "Backups"));
            // The backup file lives in the same Backups folder that Initialize was given.
            string backupFile = Path.Combine(folder, "Backups", "set.pfb");

            // The AutoText folder is passed as a directory and the dictionary as a list of single
            // file paths.
            await backup.BackupAsync(backupFile, autoText, new List<string> { dictionary }, CancellationToken.None);
            string restoredAutoText = Directory.CreateDirectory(Path.Combine(folder, "RestoredAutoText")).FullName;
            string restoredDictionary = Directory.CreateDirectory(Path.Combine(folder, "RestoredDictionary")).FullName;
            // The restore takes two different target folders, one for AutoText and one for
            // dictionaries, which is why two empty folders are created first.
            await backup.RestoreAsync(backupFile, restoredAutoText, restoredDictionary, CancellationToken.None);

            Assert.Equal("autotext", File.ReadAllText(Path.Combine(restoredAutoText, "normal.htx")));
            // The .txt file from the AutoText folder does not come back; only normal.htx is
            // restored there.
            Assert.False(File.Exists(Path.Combine(restoredAutoText, "notes.txt")));
            // The dictionary is restored under its original file name, custom.dic, in the
            // dictionary target.
            Assert.Equal("words", File.ReadAllText(Path.Combine(restoredDictionary, "custom.dic")));
        }

        [Fact]
        public void CheckedOutWorkItemBecomesAJobAndGoesBackUpWithItsDemographics()
        {
            // The container sets only the Id, a correction dictation URL and a few content fields,
            // so each assertion traces one value through both conversions.
            var container = new WorkItemContainer
            {
                Id = new Uri("http://127.0.0.1/workitems/4"),
                CorrectionDictationURL = new Uri("http://127.0.0.1/workitems/4/correction"),
                Content = new Solridex.ShadowSync.Model.WorkItem
                {
                    TranscriptionID = 12,
                    DateDictated = new DateTimeOffset(2024, 5, 1, 9, 30, 0, TimeSpan.Zero),
                    Data = new Solridex.ShadowSync.Model.UserFieldsConstruct { OrderNumber = "ORD-1", UserField2 = "u2" },
                    Patient = new Solridex.ShadowSync.Model.Patient { Code = "P-9", Name = new Solridex.ShadowSync.Model.NameConstruct { Last = "Doe" } },
                    PoolSettings = new Solridex.ShadowSync.Model.PoolSettings { QAPercent = 20, CanPrint = true },
                },
            };

            var job = ModelFactory.CreateJobFromWorkItem(container);
            var upload = ModelFactory.CreateWorkItem(job);

            // HasCorrectionDictation comes out true here, where CorrectionDictationURL is set. The
            // order number and user field from Data land directly on the Job.
            Assert.Equal((container.Id, 12, "ORD-1", "u2", "Doe", true), (job.RemoteId, job.TranscriptionID.Value, job.OrderNumber, job.UserField2, job.Patient.LastName, job.HasCorrectionDictation));
            Assert.Equal((20, true), (job.PoolSettings.QAPercent.Value, job.PoolSettings.CanPrint.Value));
            // The upload WorkItem puts the values back into their nested places: Data.OrderNumber,
            // Patient.Code, Patient.Name.Last and PoolSettings.
            Assert.Equal((12, "ORD-1", "P-9", "Doe", 20), (upload.TranscriptionID.Value, upload.Data.OrderNumber, upload.Patient.Code, upload.Patient.Name.Last, upload.PoolSettings.QAPercent.Value));
            // Only the DateTime part is compared, without the offset; with a zero offset this
            // checks that the clock time 09:30 survives.
            Assert.Equal(container.Content.DateDictated.Value.DateTime, upload.DateDictated.Value.DateTime);
        }
    }
}
