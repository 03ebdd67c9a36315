using System.Diagnostics;
using System.IO;
using Solridex.InScribe.Subsystems.Backup.Entities;
using Solridex.InScribe.ZipArchives;
using Microsoft.Win32;

namespace Solridex.InScribe.Subsystems.Backup
{
    /// <summary>
    /// Keeps personal backup archives with the ".pfb" extension in one directory and serializes
    /// listing, creating, restoring and deleting them through a single semaphore.
    /// </summary>
    public class BackupSubsystem
    {
        private TraceSource traceSource;
        private string BackupDirectory;
        private const string BackupExtension = ".pfb";
        private const string LastBackupMarker = "LastBackupFile.txt";
        /// <summary>
        /// Only one holder at a time, so a restore never reads an archive while a backup is still
        /// writing it; the synchronous methods do not take it.
        /// </summary>
        private readonly SemaphoreSlim lockObject = new SemaphoreSlim(1, 1);

        public BackupSubsystem()
        {
            this.traceSource = InScribeLoggerFactory.GetLogger(this.GetType().FullName);
        }

        /// <summary>
        /// Must run before any other member that uses BackupDirectory, since those combine paths
        /// with it. Creating an existing directory is not an error.
        /// </summary>
        public void Initialize(string backupDirectory)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, $"Initialize: {backupDirectory}");
            try
            {
                this.BackupDirectory = backupDirectory;
                Directory.CreateDirectory(backupDirectory);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The file the last finished backup was written to, remembered in BackupDirectory; null
        /// when no backup was made yet.
        /// </summary>
        public string LastBackupFile
        {
            get
            {
                var marker = Path.Combine(this.BackupDirectory, LastBackupMarker);
                return File.Exists(marker) ? File.ReadAllText(marker) : null;
            }
        }

        /// <summary>
        /// Returns a path under the user's Documents folder rather than under BackupDirectory, for
        /// use as a default in the save dialog.
        /// </summary>
        public string GetDefaultBackupName()
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                "InScribe 6",
                "Backup" + BackupExtension);
        }

        private BackupSet CreateBackupSetEntity(string name, string filename)
        {
            return new BackupSet
            {
                Name = name,
                FilePath = filename,
            };
        }

        /// <summary>
        /// False when the name holds any character not allowed in a file name, or when "name.pfb"
        /// already exists in BackupDirectory. A null name throws instead of returning false.
        /// </summary>
        public bool IsValid(string name)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, $"IsValid: {name}");
            try
            {
                var result = true;
                // A name with a path separator fails here, so a valid name can never point outside
                // BackupDirectory.
                if (name.Any(i => Path.GetInvalidFileNameChars().Any(j => i == j)))
                {
                    result = false;
                }
                else if (File.Exists(Path.Combine(this.BackupDirectory, name + BackupExtension)))
                {
                    result = false;
                }

                return result;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Each file's name without its extension becomes the set's Name; an empty directory gives
        /// an empty list.
        /// </summary>
        public async Task<List<BackupSet>> GetBackupSetsAsync(CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetBackupSets");
            await this.lockObject.WaitAsync(cancellationToken);
            try
            {
                var result = new List<BackupSet>();
                foreach (var filename in Directory.GetFiles(this.BackupDirectory, "*" + BackupExtension))
                {
                    result.Add(this.CreateBackupSetEntity(Path.GetFileNameWithoutExtension(filename), filename));
                }

                return result;
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Only builds the entity; no file is written until BackupAsync runs with its FilePath.
        /// This check is not under the lock, so a file may still appear before then.
        /// </summary>
        public BackupSet CreateBackupSet(string name)
        {
            var backupFilename = Path.Combine(this.BackupDirectory, name + BackupExtension);
            if (File.Exists(backupFilename))
            {
                throw new InvalidOperationException("Backup allready exists.");
            }

            return this.CreateBackupSetEntity(name, backupFilename);
        }

        /// <summary>
        /// Overwrites any file at backupFilename. On failure the partial archive is deleted and the
        /// exception rethrown, so no half-written backup is left behind.
        /// </summary>
        public async Task BackupAsync(string backupFilename, string autoTextDirectory, List<string> dictionaryFiles, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, $"BackupAsync: {backupFilename}");
            await this.lockObject.WaitAsync(cancellationToken);
            try
            {
                // The target may be outside BackupDirectory, for example a path chosen in the save
                // dialog, so its folder may not exist yet.
                Directory.CreateDirectory(Path.GetDirectoryName(backupFilename));
                if (File.Exists(backupFilename))
                {
                    File.Delete(backupFilename);
                }

                // ReadWrite access lets the archive be built on a stream it can read and seek as
                // well as write.
                using (var zipArchiveStream = new FileStream(backupFilename, FileMode.Create, FileAccess.ReadWrite))
                using (var zipArchive = new BackupZipArchive(zipArchiveStream))
                {
                    await zipArchive.SaveToBackupAsync(autoTextDirectory, dictionaryFiles, cancellationToken);
                }

                if (this.BackupDirectory != null)
                {
                    File.WriteAllText(Path.Combine(this.BackupDirectory, LastBackupMarker), backupFilename);
                }
            }
            catch (Exception)
            {
                // This also runs when the lock wait is cancelled before anything was written. In
                // that case an existing backup at this path is deleted too.
                if (File.Exists(backupFilename))
                {
                    File.Delete(backupFilename);
                }

                throw;
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The file check happens before anything is wiped, so a missing backup leaves the current
        /// files in place. A failure after the wipe leaves the directories partly or fully empty.
        /// </summary>
        public async Task RestoreAsync(string backupFilename, string autoTextDirectory, string dictionaryDirectory, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, $"RestoreAsync: {backupFilename}");
            await this.lockObject.WaitAsync(cancellationToken);
            try
            {
                if (!File.Exists(backupFilename))
                {
                    throw new FileNotFoundException("Backup missing.");
                }

                // Wis eerst alles...
                if (Directory.Exists(autoTextDirectory))
                {
                    // Only top-level files are removed; subdirectories and their contents are
                    // kept.
                    this.DeleteFiles(autoTextDirectory);
                }

                if (Directory.Exists(dictionaryDirectory))
                {
                    this.DeleteFiles(dictionaryDirectory);
                }

                using (var backupZipArchiveStream = new FileStream(backupFilename, FileMode.Open, FileAccess.ReadWrite))
                using (var backupZipArchive = new BackupZipArchive(backupZipArchiveStream))
                {
                    await backupZipArchive.LoadFromBackupAsync(autoTextDirectory, dictionaryDirectory, cancellationToken);
                }
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Removes files only, not subfolders, and stops at the first file it cannot delete.
        /// </summary>
        private void DeleteFiles(string directoryPath)
        {
            var di = new DirectoryInfo(directoryPath);
            foreach (var fi in di.GetFiles())
            {
                File.Delete(fi.FullName);
            }
        }

        /// <summary>
        /// Deleting a backup whose file is already gone does nothing.
        /// </summary>
        public async Task DeleteBackupAsync(BackupSet backupSet, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, $"DeleteBackup: {backupSet}");
            await this.lockObject.WaitAsync(cancellationToken);
            try
            {
                if (File.Exists(backupSet.FilePath))
                {
                    File.Delete(backupSet.FilePath);
                }
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The caller owns showing the dialog; the filter limits the choice to ".pfb" files.
        /// </summary>
        public SaveFileDialog CreateSaveBackupDialog()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "CreateSaveBackupDialog");
            try
            {
                return new SaveFileDialog
                {
                    Filter = $"Personal Files Backup (*{BackupExtension})|*{BackupExtension}",
                };
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public OpenFileDialog CreateRestoreBackupDialog()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "CreateRestoreBackupDialoge");
            try
            {
                return new OpenFileDialog
                {
                    Filter = $"Personal Files Backup (*{BackupExtension})|*{BackupExtension}",
                };
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
