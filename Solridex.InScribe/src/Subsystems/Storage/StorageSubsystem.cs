/*
 * Stores each user's jobs as zip archives on disk, encrypted or plain, in per-session folders
 * under a root directory. Loading reads a job file into memory, decrypts it when EncryptionFactory
 * reports the path as encrypted, and lets JobZipArchive rebuild the Job; saving goes the other
 * way, through JobZipArchive and then the SaveToDiskWithVerificationAsync extension. Active jobs
 * sit in a Jobs folder under file names built from LocalId, and archiving moves them into dated
 * Archive subfolders that can later be searched or purged. A hidden crash file and a Temp folder
 * sit beside them. Initialize must run first, because every path is built from the root it stores.
 */
using Solridex.InScribe.Extensions;
using System.IO;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.ZipArchives;
using System.Diagnostics;
using System.Globalization;

using Solridex.InScribe.Subsystems.Job;
using System.IO.Compression;

namespace Solridex.InScribe.Subsystems.Storage;

/// <summary>
/// Lays out one root folder per user session as Jobs, Archive/yyyy-MM-dd, Temp and a .crash file.
/// Each folder helper creates its folder on demand, so callers never have to create directories
/// themselves.
/// </summary>
public class StorageSubsystem
{
    /// <summary>
    /// Key bytes passed with iv and a salt from EncryptionFactory.GetSalt to DecryptAsync,
    /// SaveToDiskWithVerificationAsync and GetEncryptedStream. A file written with one key only
    /// reads back if the same bytes are used to decrypt it.
    /// </summary>
    private static byte[] password = new byte[]
    {
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00
    };

    /// <summary>
    /// Initialization vector that goes with password on every encrypt and decrypt call in this
    /// class.
    /// </summary>
    private static byte[] iv = new byte[]
    {
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00,
        0x00
    };

    /// <summary>
    /// Root for all session folders. It stays null until Initialize runs, and Path.Combine in
    /// GetFolderPathForSession throws ArgumentNullException if it is still null.
    /// </summary>
    private string storageDirectoryPath;

    private TraceSource traceSource;

    private const string DEFAULT_DATE_FORMAT_STRING = "yyyy-MM-dd";

    private const string ARCHIVE_DATE_FORMAT_STRING = "yyyy-MM-dd";

    private const string jobExtension = ".enc";

    private const string unencryptedJobExtension = ".job";

    /// <summary>
    /// Jobs whose bytes are being written at the moment. SaveJobForSessionAsync adds a job before
    /// writing and removes it in a finally block, and any other save of the same object waits until
    /// it is gone.
    /// </summary>
    public HashSet<object> savingSet = new System.Collections.Generic.HashSet<object>();

    public StorageSubsystem()
    {
        traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
    }

    /// <summary>
    /// Stores the root path and creates it. Directory.CreateDirectory does nothing if the folder
    /// already exists, so calling this again is harmless.
    /// </summary>
    public void Initialize(string storageDirectoryPath)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"Initialize: {storageDirectoryPath}");
        try
        {
            this.storageDirectoryPath = storageDirectoryPath;
            Directory.CreateDirectory(this.storageDirectoryPath);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    private async Task<Job.Job> GetJobForUserAsync(string jobFilePath)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"GetJobForUserAsync"}: {jobFilePath}");
        try
        {
            // Both the encrypted check and the salt are taken from the file path. A save must use
            // the same path as the later load, or the salt will not match.
            bool isEncrypted = EncryptionFactory.IsEncrypted(jobFilePath);
            byte[] salt = EncryptionFactory.GetSalt(jobFilePath);

            using MemoryStream jobZipArchiveStream = new MemoryStream();
            // FileShare.None makes any other open of the same file fail while it is being read.
            using (FileStream sourceStream = new FileStream(jobFilePath, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                if (isEncrypted)
                {
                    await EncryptionFactory.DecryptAsync(sourceStream, jobZipArchiveStream, salt, password, iv);
                }
                else
                {
                    await sourceStream.CopyToAsync(jobZipArchiveStream);
                }
            }

            // Copying or decrypting leaves the stream position at its end, so it is rewound before
            // JobZipArchive reads the archive.
            jobZipArchiveStream.Seek(0, SeekOrigin.Begin);
            using (JobZipArchive jobZipArchive = new JobZipArchive(jobZipArchiveStream))
            {
                return await jobZipArchive.GetJobAsync();
            }
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public async Task<Job.Job> GetActiveJobForUserAsync(Session.Session session, Guid localId)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"GetActiveJobForUserAsync"}: {localId}");
        try
        {
            IEnumerable<Job.Job> jobs = await GetActiveJobsForUserAsync(session);
            // Loads and parses every active job, then keeps the first one with a matching LocalId.
            // It returns null when no job matches or when the matching file failed to load.
            return jobs.Where((Job.Job i) => i.LocalId == localId).FirstOrDefault();
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public async Task<Job.Job> GetTrainingJobForUserAsync(string trainingJobPath)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"GetTrainingJobForUserAsync"}: {trainingJobPath}");
        try
        {
            Job.Job job = await GetJobForUserAsync(trainingJobPath);
            // A fresh LocalId is set on each load, so two loads of the same training file give two
            // jobs with different ids. Because active file names come from LocalId, they would
            // also save to different files.
            job.LocalId = Guid.NewGuid();

            return job;
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// The job of a training lesson: the job file the lesson names, marked with the lesson.
    /// </summary>
    public async Task<Job.Job> GetTrainingJobForUserAsync(TrainingProxy.Entities.Lesson lesson)
    {
        // The path overload sets a new LocalId first, and the lesson id is then added on top of
        // that.
        Job.Job job = await GetTrainingJobForUserAsync(lesson.FilePath);
        job.TrainingLesson = lesson.Id;
        return job;
    }

    private async Task<IEnumerable<Job.Job>> GetJobsForUserAsync(string jobsPath)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"GetJobsForUserAsync"}: {jobsPath}");
        try
        {
            List<Job.Job> jobs = new List<Job.Job>();

            // Encrypted (.enc) files are read first, then plain (.job) files; only the top-level
            // folder is searched. Whether a file is decrypted is still decided by
            // EncryptionFactory.IsEncrypted, not by which loop found it.
            foreach (string jobFilePath in Directory.GetFiles(jobsPath, $"*{jobExtension}", SearchOption.TopDirectoryOnly))
            {
                try
                {
                    Job.Job job = await GetJobForUserAsync(jobFilePath);
                    jobs.Add(job);
                }
                catch (Exception ex)
                {
                    // A file that fails to load is logged and skipped, so one damaged job never
                    // stops the rest of the list from loading.
                    traceSource.TraceEvent(TraceEventType.Error, 0, $"Job {jobFilePath} is corrupt: {ex}");
                }
            }

            foreach (string jobFilePath in Directory.GetFiles(jobsPath, $"*{unencryptedJobExtension}", SearchOption.TopDirectoryOnly))
            {
                try
                {
                    Job.Job job = await GetJobForUserAsync(jobFilePath);
                    jobs.Add(job);
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, $"Job {jobFilePath} is corrupt: {ex}");
                }
            }

            // A job with no DateCreated sorts as if created now, which puts it after every job
            // with a past date. OrderBy is deferred, so this sort and DateTime.Now are evaluated
            // only when the caller enumerates the result.
            return jobs.OrderBy((Job.Job i) => i.DateCreated ?? DateTime.Now);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public async Task<IEnumerable<Job.Job>> GetActiveJobsForUserAsync(Session.Session session)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"GetActiveJobsForUserAsync"}");
        try
        {
            string jobsPath = GetFolderPathForActiveJobs(session);
            return await GetJobsForUserAsync(jobsPath);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public async Task SaveJobForSessionAsync(Job.Job job, Session.Session session)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"SaveJobForSessionAsync"}: {job.LocalId}");
        try
        {
            // The path always ends in .enc, because GetFileName appends jobExtension. A job loaded
            // from a .job file is therefore saved under a new .enc name, and the .job file is left
            // as it was.
            string jobFilePath = GetFilePathForActiveJob(job, session);

            byte[] salt = EncryptionFactory.GetSalt(jobFilePath);

            using (MemoryStream dataStream = new MemoryStream())
            {
                // The job is serialized into memory before the wait below, so the time spent
                // waiting covers only the disk write.
                using (JobZipArchive jobZipArchive = new JobZipArchive(dataStream))
                {
                    await jobZipArchive.SaveJobAsync(job);
                }

                // Polls every 500 ms while the same job object is in savingSet. Each pass logs an
                // error, so a long-running save shows up as repeated log entries.
                while (savingSet.Contains(job))
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Job is concurrently being saved by another asynchronous Task.");
                    await Task.Delay(500);
                }

                savingSet.Add(job);
                try
                {
                    // Encryption, the disk write and its verification are all done by the
                    // extension method, using the salt taken from this same path.
                    await jobFilePath.SaveToDiskWithVerificationAsync(salt, password, iv, dataStream);
                }
                finally
                {
                    savingSet.Remove(job);
                }
            }
        }
        catch (Exception ex)
        {
            traceSource.TraceEvent(TraceEventType.Error, 0, $"{"SaveJobForSessionAsync"} {job.LocalId} Failed: {ex}");
            // The failure is logged with the job id and then rethrown, so callers still see the
            // exception.
            throw;
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Returns the job as bytes in the same format a save would put on disk, without writing any
    /// file.
    /// </summary>
    public async Task<byte[]> SaveJobStreamForSessionAsync(Job.Job job)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"SaveJobStreamForSessionAsync"}");
        try
        {
            using (MemoryStream dataStream = new MemoryStream())
            {
                using (JobZipArchive jobZipArchive = new JobZipArchive(dataStream))
                {
                    await jobZipArchive.SaveJobAsync(job);
                }
                string jobFilePath = GetFileName(job);

                // Both the encrypted check and the salt come from the bare file name that
                // GetFileName returns, with no folder in front of it.
                bool isEncrypted = EncryptionFactory.IsEncrypted(jobFilePath);
                return await FileExtensions.GetEncryptedStream(EncryptionFactory.GetSalt(jobFilePath), password, iv, dataStream, isEncrypted);
            }
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }

    }

    public void DeleteJobForSession(Job.Job job, Session.Session session)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"DeleteJobForSession"}: {job.LocalId}");
        try
        {
            // File.Delete raises no error when the file is missing, but GetFilePathForActiveJob
            // throws for a job whose LocalId is empty.
            File.Delete(GetFilePathForActiveJob(job, session));
        }
        catch (Exception ex)
        {
            traceSource.TraceEvent(TraceEventType.Error, 0, $"{"DeleteJobForSession"} {job.LocalId} Failed: {ex}");
            throw;
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
    public string GetJobFileName(Job.Job job)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"GetJobFileName"}: {job.LocalId}");
        try
        {
            return GetFileName(job);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    private byte[] GetContentForJob(string jobFilePath)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"GetContentForJob"}");
        try
        {
            // Reads from a copy instead of the job file itself. The copy is removed in the finally
            // block whether the read succeeds or fails.
            string tempFilePath = $"{jobFilePath}.tmp";
            try
            {
                // File.Copy does not overwrite here. If a .tmp file already exists, the copy
                // throws, the error is logged and rethrown, and the finally block still deletes
                // that existing .tmp file.
                File.Copy(jobFilePath, tempFilePath);
                return File.ReadAllBytes(tempFilePath);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {"GetContentForJob"}: {ex}");
                throw;
            }
            finally
            {
                if (File.Exists(tempFilePath))
                {
                    File.Delete(tempFilePath);
                }
            }
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public byte[] GetContentForActiveJob(Job.Job job, Session.Session session)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"GetContentForActiveJob"}");
        try
        {
            string jobFilePath = GetFilePathForActiveJob(job, session);
            return GetContentForJob(jobFilePath);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Runs synchronously and returns a completed Task. Any exception is thrown at the call itself,
    /// not through the returned task.
    /// </summary>
    public Task ArchiveActiveJobAsync(Job.Job job, Session.Session session)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"ArchiveActiveJobAsync"}: {job.LocalId}");
        try
        {
            string activeJobFilePath = GetFilePathForActiveJob(job, session);
            if (!File.Exists(activeJobFilePath))
            {
                throw new InvalidOperationException("Cannot archive job: local file does not exist: " + activeJobFilePath);
            }

            // The archive subfolder is named after today's local date as yyyy-MM-dd and is created
            // if it does not exist.
            string archiveFolderPath = GetFolderPathForArchive(session, DateTime.Now);
            string jobFileName = Path.GetFileName(activeJobFilePath);
            string archiveJobFilePath = Path.Combine(archiveFolderPath, jobFileName);
            try
            {
                byte[] activeJobFileContent = File.ReadAllBytes(activeJobFilePath);
                byte[] checkSum = activeJobFileContent.GetCheckSum();
                // WriteAllBytes replaces any file of the same name already archived today.
                File.WriteAllBytes(archiveJobFilePath, activeJobFileContent);
                byte[] archivedJobFileContent = File.ReadAllBytes(archiveJobFilePath);
                // Reads the archived copy back and compares its checksum with that of the original
                // bytes. The active file is deleted only after they match, so a failed write never
                // loses the job.
                if (!archivedJobFileContent.GetCheckSum().SequenceEqual(checkSum))
                {
                    throw new InvalidOperationException("Checksums do not match");
                }

                File.Delete(activeJobFilePath);
            }
            catch
            {
                // Any failure removes the archive copy, leaving the active file as the only copy,
                // and the exception is then rethrown.
                if (File.Exists(archiveJobFilePath))
                {
                    File.Delete(archiveJobFilePath);
                }

                throw;
            }

            return Task.FromResult(0);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    private DateTime? DateFolderStringToDateTime(string folderName, string format)
    {
        // Exact parse with the invariant culture. Any folder name that is not exactly in the given
        // format, for example one with a suffix, returns null.
        if (DateTime.TryParseExact(folderName, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDateTime))
        {
            return parsedDateTime;
        }

        return null;
    }

    public void PurgeArchivedJobs(Session.Session session, DateTime? purgeStartDate, DateTime? purgeEndDate)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"PurgeArchivedJobs"}");
        try
        {
            string archivePath = GetFolderPathForArchive(session);
            string[] directoryEntries = Directory.GetDirectories(archivePath);
            foreach (string folder in directoryEntries)
            {
                string folderName = Path.GetFileName(folder);
                DateTime? archiveDate;

                // Both bounds are exclusive. With a start day S and an end day E, folders for S
                // and E are kept and only the days strictly between them are deleted. A null bound
                // means no limit on that side, and folders whose names are not dates are skipped.
                if ((archiveDate = DateFolderStringToDateTime(folderName, "yyyy-MM-dd")) is { } date &&
                    date.Date > (purgeStartDate ?? DateTime.MinValue) &&
                    date.Date < (purgeEndDate ?? DateTime.MaxValue))
                {
                }
                else
                {
                    continue;
                }
                // Deletes the whole dated folder with every archived job inside it.
                Directory.Delete(folder, recursive: true);
            }
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public async Task<Job.Job> FindArchivedJobAsync(Session.Session session, int findTranscriptionId, LoadArchiveSearchJobDelegate loadArchiveSearchJobDelegate, CancellationToken cancellationToken)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"FindArchivedJobAsync"}");
        try
        {
            string archivePath = GetFolderPathForArchive(session);
            string[] directoryEntries = Directory.GetDirectories(archivePath);

            // Searches the newest date folder first. Names that are not dates sort last as
            // DateTime.MinValue and are then skipped by the check below.
            foreach (string folder in directoryEntries.OrderByDescending(i => DateFolderStringToDateTime(Path.GetFileName(i), "yyyy-MM-dd") ?? DateTime.MinValue))
            {
                cancellationToken.ThrowIfCancellationRequested();
                string folderName = Path.GetFileName(folder);
                DateTime? archiveDate;

                if ((archiveDate = DateFolderStringToDateTime(folderName, "yyyy-MM-dd")) is { } date)
                {
                }
                else
                {
                    continue;
                }

                // Every file in the folder is tried, whatever its extension. Each one is fully
                // loaded before its TranscriptionID can be checked.
                foreach (string file in Directory.GetFiles(folder))
                {
                    // Cancellation is checked before each file and each folder. The resulting
                    // OperationCanceledException is raised outside the inner try, so it reaches
                    // the caller instead of being logged as a corrupt file.
                    cancellationToken.ThrowIfCancellationRequested();
                    try
                    {
                        Job.Job foundJob = await GetJobForUserAsync(file);
                        // A job is returned only if its TranscriptionID is set, equals the id
                        // searched for, and is accepted by the delegate. The delegate receives the
                        // date parsed from the folder name, and a rejected match lets the search
                        // continue.
                        if (foundJob.TranscriptionID is { } id && id == findTranscriptionId && loadArchiveSearchJobDelegate(foundJob, date))
                        {
                            return foundJob;
                        }
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, $"Archived job {file} is corrupt: {ex}");
                    }
                }
            }
            // Null means no archived job matched in any date folder.
            return null;
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
    /// <summary>
    /// Called for each job whose TranscriptionID matches, together with the date of its archive
    /// folder. Returning true ends the search with that job.
    /// </summary>
    public delegate bool LoadArchiveSearchJobDelegate(Job.Job foundJob, DateTime archiveDate);

    public delegate void CrashMessageDelegate(string message);

    /// <summary>
    /// Passes the text of the session's crash file to action, if the file exists. The file is not
    /// removed here; DeleteCrashFile does that.
    /// </summary>
    public void ProcessCrashFile(Session.Session session, CrashMessageDelegate action)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"ProcessCrashFile"}");
        try
        {
            string crashFilePath = GetCrashFilePathForSession(session);
            if (File.Exists(crashFilePath))
            {
                string content = File.ReadAllText(crashFilePath);
                action(content);
            }
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public void DeleteCrashFile(Session.Session session)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"DeleteCrashFile"}");
        try
        {
            File.Delete(GetCrashFilePathForSession(session));
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public void CreateCrashFile(Session.Session session, string crashMessage)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"CreateCrashFile"}");
        try
        {
            string crashFilePath = GetCrashFilePathForSession(session);
            // The old file is deleted first because it was marked Hidden, and on Windows creating
            // a file over a hidden one fails with UnauthorizedAccessException.
            File.Delete(crashFilePath);

            File.WriteAllText(crashFilePath, crashMessage);
            File.SetAttributes(crashFilePath, FileAttributes.Hidden);
        }
        catch
        {
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    public string GetStedmansFilePath(Session.Session session)
    {
        // Returns a random name inside the session's Temp folder. Path.GetRandomFileName does not
        // create the file.
        return Path.Combine(GetFolderPathForTemp(session), Path.GetRandomFileName());
    }

    public async Task PurgeTempDirectoryAsync(Session.Session session, CancellationToken cancellationToken)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, $"{"PurgeTempDirectoryAsync"}");
        try
        {
            // Lists the files in the session's Temp folder and deletes them through the extension
            // methods, which receive the trace source and the cancellation token.
            await (await GetFolderPathForTemp(session).GetFilesAsync(cancellationToken)).DeleteFilesAsync(traceSource, cancellationToken);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    private string GetFileName(Job.Job job)
    {
        // Format "B" puts the GUID in braces, so the name looks like {8-4-4-4-12 hex digits}.enc.
        // Every active-job path and exported file name is built from this.
        return job.LocalId.ToString("B") + jobExtension;
    }

    public string GetFolderPathForSession(Session.Session session)
    {
        // The user's subfolder name comes from session.GetUserFolderSuffix, so each user gets a
        // separate tree under the root.
        string folderPath = Path.Combine(storageDirectoryPath, session.GetUserFolderSuffix());
        Directory.CreateDirectory(folderPath);
        return folderPath;
    }

    private string GetFolderPathForActiveJobs(Session.Session session)
    {
        string folderPath = Path.Combine(GetFolderPathForSession(session), "Jobs");
        Directory.CreateDirectory(folderPath);
        return folderPath;
    }

    private string GetFolderPathForArchive(Session.Session session)
    {
        string folderPath = Path.Combine(GetFolderPathForSession(session), "Archive");
        Directory.CreateDirectory(folderPath);
        return folderPath;
    }

    private string GetFolderPathForTemp(Session.Session session)
    {
        string folderPath = Path.Combine(GetFolderPathForSession(session), "Temp");
        Directory.CreateDirectory(folderPath);
        return folderPath;
    }

    private string GetFolderPathForArchive(Session.Session session, DateTime date)
    {
        string archivePath = GetFolderPathForArchive(session);
        // The same yyyy-MM-dd format that purge and search parse. Changing it here would make
        // those methods skip the new folders.
        string dateFolder = date.ToString("yyyy-MM-dd");
        string folderPath = Path.Combine(archivePath, dateFolder);
        Directory.CreateDirectory(folderPath);
        return folderPath;
    }

    private string GetFilePathForActiveJob(Job.Job job, Session.Session session)
    {
        string folderPath = GetFolderPathForActiveJobs(session);
        // The Jobs folder is created before this check, so even a call that throws still leaves
        // that folder in place.
        if (job.LocalId == Guid.Empty)
        {
            traceSource.TraceEvent(TraceEventType.Error, 0, "Attempt to get file path for a job with a empty Id");
            throw new InvalidOperationException("Cannot get job file path for invalid local id");
        }

        string fileName = GetFileName(job);
        return Path.Combine(folderPath, fileName);
    }

    private string GetCrashFilePathForSession(Session.Session session)
    {
        // One crash file per session folder. CreateCrashFile marks it Hidden.
        return Path.Combine(GetFolderPathForSession(session), ".crash");
    }
}
