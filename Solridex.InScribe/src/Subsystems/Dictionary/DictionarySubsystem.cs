/*
 * Manages spell-check dictionary files on disk: InitializeAsync records an install directory and a
 * per-user directory, then copies compiled (.clx) and user (.tlx) dictionaries from the first into
 * the second. Later calls list those files as DictionaryFile objects, read or rewrite a
 * dictionary's words one per line, build default activation settings, and migrate old solridex
 * entries. The parameterless overloads and GetDefaultDictionaryFileSettings read the directory
 * fields, so InitializeAsync must run first. The async listing, reading and writing methods are
 * serialized through one single-slot semaphore, while copying, settings and migration run without
 * it.
 */
using Solridex.InScribe.Subsystems.Dictionary.Entities;
using Solridex.InScribe.Subsystems.Settings.Entities;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System;

namespace Solridex.InScribe.Subsystems.Dictionary
{
    public class DictionarySubsystem
    {
        #region Traces

        /// <summary>
        /// Each traced method logs a Start event on entry and a Stop event in a finally block, so
        /// Stop is written even when the body throws or returns early.
        /// </summary>
        private readonly TraceSource traceSource;

        #endregion

        #region Private Fields

        /// <summary>
        /// Single-slot semaphore that lets only one of the async list, read and write methods touch
        /// the dictionary files at a time; SemaphoreSlim is not reentrant, so a method already
        /// holding it must not call another method that waits on it.
        /// </summary>
        readonly SemaphoreSlim lockObject = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Extensions include the leading dot so they compare directly with Path.GetExtension
        /// results, and the explicit comparisons in this class ignore case.
        /// </summary>
        public const string UserDictionaryExtension = ".tlx";
        public const string CompiledDictionaryExtension = ".clx";
        /// <summary>
        /// File names of the shipped defaults; they fill the default lists used for IsActive in
        /// GetDefaultDictionaryFileSettings, and userdic.tlx is also kept from being overwritten
        /// when copying.
        /// </summary>
        private const string userdictlx = "userdic.tlx";
        private const string accenttlx = "accent.tlx";
        private const string correcttlx = "correct.tlx";
        private const string ssceamtlx = "ssceam.tlx";
        private const string sscematlx = "sscema.tlx";
        private const string escriptiononeclx = "escriptionone.clx";
        private const string ssceam2clx = "ssceam2.clx";
        private const string escriptionone_ajclx = "escriptionone_aj.clx";
        private const string escriptionone_ksclx = "escriptionone_ks.clx";
        private const string escriptionone_tzclx = "escriptionone_tz.clx";
        /// <summary>
        /// Source folder of shipped dictionaries, set only by InitializeAsync and read when
        /// copying.
        /// </summary>
        private string InstallDictionaryDirectory;

        /// <summary>
        /// Per-user folder that receives copies of both dictionary kinds; it is null until
        /// InitializeAsync runs and is used by the parameterless overloads for compiled and user
        /// files alike.
        /// </summary>
        private string UserDictionaryDirectory;

        /// <summary>
        /// Stored in lower case because file names are lower-cased before the Contains check, which
        /// makes the match case-insensitive; these files are neither copied nor listed as compiled
        /// dictionaries.
        /// </summary>
        private static readonly string[] OBSOLETE_DICTIONARIES = ["sscema1.clx", "sscemb1.clx"];
        #endregion

        #region Public Constructors

        public DictionarySubsystem()
        {
            traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
        }

        #endregion

        #region Public Methods

        public async Task InitializeAsync(string installDictionaryDirectory, string userDictionaryDirectory)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(InitializeAsync));

            try
            {
                InstallDictionaryDirectory = installDictionaryDirectory;
                UserDictionaryDirectory = userDictionaryDirectory;

                // CreateDirectory does nothing when the folder already exists, so the install
                // folder is created unconditionally; the fields are assigned first because the
                // copy helpers read InstallDictionaryDirectory.
                Directory.CreateDirectory(installDictionaryDirectory);
                if (!Directory.Exists(userDictionaryDirectory))
                {
                    Directory.CreateDirectory(userDictionaryDirectory);
                }

                // Compiled files are copied before user files, and both land in the user
                // directory, which is why the parameterless listing overloads look there for each
                // kind.
                await CopyInstalledCompiledDictionaryFilesAsync(userDictionaryDirectory, CancellationToken.None);
                await CopyInstalledUserDictionaryFilesAsync(userDictionaryDirectory, CancellationToken.None);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// IsCompiledDictionary is true only for a .clx extension in any letter case, so "Main.CLX"
        /// counts as compiled and "main.tlx" does not.
        /// </summary>
        private DictionaryFile CreateDictionaryFile(string filename)
        {
            return new DictionaryFile
            {
                Name = Path.GetFileName(filename),
                FilePath = filename,
                IsCompiledDictionary = string.Equals(Path.GetExtension(filename), CompiledDictionaryExtension, StringComparison.InvariantCultureIgnoreCase),
            };
        }

        /// <summary>
        /// Copies every file with the given extension from the install folder into directory,
        /// overwriting existing copies; the body never awaits, so it runs synchronously and has
        /// finished by the time the task is returned.
        /// </summary>
        private async Task CopyInstalledDictionaryFilesAsync(string directory, string dictionaryExtension, CancellationToken cancellationToken)
        {
          traceSource.TraceEvent(TraceEventType.Start, 0, nameof(CopyInstalledDictionaryFilesAsync));

          try
          {
            if (!Directory.Exists(directory))
            {
              Directory.CreateDirectory(directory);
            }

            // A missing install folder is only a warning: the destination has already been created
            // and nothing is copied.
            if (!Directory.Exists(InstallDictionaryDirectory))
            {
              // dictionary directory may not exist
              traceSource.TraceEvent(TraceEventType.Warning, 0, "Install Dictionary Directory does not exist: {0}", InstallDictionaryDirectory);
              return;
            }

            var installedDictionaryPaths = Directory.GetFiles(InstallDictionaryDirectory)
                .Where(i => string.Equals(Path.GetExtension(i), dictionaryExtension, StringComparison.InvariantCultureIgnoreCase));

            foreach (var sourceFilePath in installedDictionaryPaths)
            {
              // Cancellation is checked before each file, so files copied earlier stay in place
              // when it fires.
              cancellationToken.ThrowIfCancellationRequested();

              var dictionaryFileName = Path.GetFileName(sourceFilePath);
              if (OBSOLETE_DICTIONARIES.Contains(dictionaryFileName.ToLowerInvariant()))
              {
                continue;
              }

              var destFilePath = Path.Combine(directory, dictionaryFileName);
              // An existing userdic.tlx is kept so words the user added survive re-initialization,
              // and only a missing one is seeded from the install folder; every other file is
              // overwritten each time.
              if (dictionaryFileName.Equals(userdictlx, StringComparison.OrdinalIgnoreCase) && File.Exists(destFilePath))
              {
                continue;
              }

              File.Copy(sourceFilePath, destFilePath, true);
            }
          }
          finally
          {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
          }
        }

        public async Task CopyInstalledCompiledDictionaryFilesAsync(string compiledDictionaryDirectory, CancellationToken cancellationToken)
        {
          traceSource.TraceEvent(TraceEventType.Start, 0, "CopyInstalledCompliedDictionaryFilesAsync");

          try
          {
            await CopyInstalledDictionaryFilesAsync(compiledDictionaryDirectory, CompiledDictionaryExtension, cancellationToken);
          }
          finally
          {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
          }
        }

        public async Task CopyInstalledUserDictionaryFilesAsync(string userDictionaryDirectory, CancellationToken cancellationToken)
        {
          traceSource.TraceEvent(TraceEventType.Start, 0, "CopyInstalledUserDictionaryFilesAsync");

          try
          {
            await CopyInstalledDictionaryFilesAsync(userDictionaryDirectory, UserDictionaryExtension, cancellationToken);
          }
          finally
          {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
          }
        }

        /// <summary>
        /// Lists top-level files matching "*" plus the extension, for example "*.tlx", and returns
        /// a filled list, so no disk access happens after a caller releases the semaphore.
        /// </summary>
        IEnumerable<DictionaryFile> GetFilesByExtension(string directory, string extension)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetFilesByExtension: {0}, {1}", directory, extension);
            try
            {
                var filter = string.Format("*{0}", extension);
                var dictionaryFiles = new List<DictionaryFile>();
                foreach (var file in Directory.GetFiles(directory, filter, SearchOption.TopDirectoryOnly))
                {
                    var dictionaryFile = CreateDictionaryFile(file);
                    dictionaryFiles.Add(dictionaryFile);
                }

                return dictionaryFiles;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns a new list on each call; these names mark .tlx files as active in
        /// GetDefaultDictionaryFileSettings.
        /// </summary>
        public IEnumerable<string> GetDefaultUserDictionaries()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(GetDefaultUserDictionaries));
            try
            {
                return new List<string> { userdictlx, accenttlx, correcttlx, ssceamtlx, sscematlx };
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns a new list on each call; these names mark .clx files as active in
        /// GetDefaultDictionaryFileSettings.
        /// </summary>
        public IEnumerable<string> GetDefaultCompiledDictionaries()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(GetDefaultCompiledDictionaries));
            try
            {
                return new List<string> { escriptiononeclx, ssceam2clx, escriptionone_ajclx, escriptionone_ksclx, escriptionone_tzclx };
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A null or whitespace path returns an empty sequence without touching the disk; otherwise
        /// the folder is created if missing, so a new path yields an empty list rather than an
        /// exception.
        /// </summary>
        public async Task<IEnumerable<DictionaryFile>> GetUserDictionaryFilesAsync(string path, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetUserDictionaryFiles: {0}", UserDictionaryDirectory);

            await lockObject.WaitAsync(cancellationToken);
            try
            {
                if (!string.IsNullOrWhiteSpace(path))
                {
                    Directory.CreateDirectory(path);
                    return GetFilesByExtension(path, UserDictionaryExtension);
                }

                return [];
            }
            finally
            {
                lockObject.Release();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Unlike the user variant there is no blank-path check, so path must name a usable folder;
        /// the obsolete-name filter is a deferred Where over an in-memory list, so it runs after
        /// the semaphore is released without reading the disk.
        /// </summary>
        public async Task<IEnumerable<DictionaryFile>> GetCompiledDictionaryFilesAsync(string path, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetCompiledDictionaryFiles: {0}", UserDictionaryDirectory);

            await lockObject.WaitAsync(cancellationToken);
            try
            {
                Directory.CreateDirectory(path);
                return GetFilesByExtension(path, CompiledDictionaryExtension)
                   .Where(dictionaryFile => !OBSOLETE_DICTIONARIES.Contains(dictionaryFile.Name.ToLowerInvariant()));
            }
            finally
            {
                lockObject.Release();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Takes no lock itself, because each inner call takes and releases the semaphore in turn
        /// and holding it here would deadlock; compiled files come first in the result, then user
        /// files.
        /// </summary>
        public async Task<IEnumerable<DictionaryFile>> GetAllDictionaryFilesAsync(string compiledDictionariesPath, string userDictionariesPath, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(GetAllDictionaryFilesAsync));
            try
            {
                var compiledDictionaryFiles = await GetCompiledDictionaryFilesAsync(compiledDictionariesPath, cancellationToken);
                var userDictionaryFiles = await GetUserDictionaryFilesAsync(userDictionariesPath, cancellationToken);

                var dictionaryFiles = new List<DictionaryFile>();
                dictionaryFiles.AddRange(compiledDictionaryFiles);
                dictionaryFiles.AddRange(userDictionaryFiles);

                return dictionaryFiles;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// These overloads need InitializeAsync to have set UserDictionaryDirectory.
        /// </summary>
        public async Task<IEnumerable<DictionaryFile>> GetUserDictionaryFilesAsync(CancellationToken cancellationToken)
        {
            return await GetUserDictionaryFilesAsync(UserDictionaryDirectory, cancellationToken);
        }

        public async Task<IEnumerable<DictionaryFile>> GetCompiledDictionaryFilesAsync(CancellationToken cancellationToken)
        {
            return await GetCompiledDictionaryFilesAsync(UserDictionaryDirectory, cancellationToken);
        }

        public async Task<IEnumerable<DictionaryFile>> GetAllDictionaryFilesAsync(CancellationToken cancellationToken)
        {
            // Both kinds are read from the user directory, where InitializeAsync copied them.
            return await GetAllDictionaryFilesAsync(UserDictionaryDirectory, UserDictionaryDirectory, cancellationToken);
        }

        /// <summary>
        /// Returns one entry per line in file order, and an empty file gives an empty list; reading
        /// under the semaphore keeps it from interleaving with UpdateDictionaryFileWordsAsync.
        /// </summary>
        public async Task<IEnumerable<string>> GetDictionaryFileWordsAsync(DictionaryFile dictionary, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetDictionaryFileWords: {0}", dictionary.Name);

            await lockObject.WaitAsync(cancellationToken);
            try
            {

                var words = new List<string>();

                using (var streamReader = new StreamReader(dictionary.FilePath))
                {
                    while (!streamReader.EndOfStream)
                    {
                        var line = await streamReader.ReadLineAsync();
                        words.Add(line);
                    }
                }

                return words;
            }
            finally
            {
                lockObject.Release();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Replaces the whole file with the given words, one per line, creating it if absent, so
        /// GetDictionaryFileWordsAsync reads them back in the same order.
        /// </summary>
        public async Task UpdateDictionaryFileWordsAsync(DictionaryFile dictionary, IEnumerable<string> words, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "UpdateDictionaryFileWords: {0}", dictionary.Name);

            await lockObject.WaitAsync(cancellationToken);
            try
            {

                using (var streamWriter = new StreamWriter(dictionary.FilePath))
                {
                    foreach (var word in words)
                    {
                        streamWriter.WriteLine(word);
                    }
                }
            }
            finally
            {
                lockObject.Release();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// An iterator, so nothing runs until the result is enumerated, and it reads the user
        /// directory without the semaphore; all user .tlx entries are yielded before the compiled
        /// .clx entries.
        /// </summary>
        public IEnumerable<DictionaryFileSettings> GetDefaultDictionaryFileSettings()
        {
            var defaultUserDictionaries = GetDefaultUserDictionaries().ToList();
            foreach (var file in GetFilesByExtension(UserDictionaryDirectory, UserDictionaryExtension))
            {
                // IsActive matches default names ignoring case, but IsUserDefaultDictionary uses
                // an exact compare, so "UserDic.tlx" is active yet not marked as the default user
                // dictionary.
                yield return new DictionaryFileSettings
                {
                    FilePath = file.FilePath,
                    IsActive = defaultUserDictionaries.Any(d => string.Equals(d, file.Name, StringComparison.OrdinalIgnoreCase)),
                    IsUserDictionary = true,
                    IsUserDefaultDictionary = string.Equals(userdictlx, file.Name),
                };
            }

            var defaultCompiledDictionaries = GetDefaultCompiledDictionaries().ToList();
            foreach (var file in GetFilesByExtension(UserDictionaryDirectory, CompiledDictionaryExtension))
            {
                // Compiled entries are never user or default-user dictionaries and are active only
                // when named in GetDefaultCompiledDictionaries.
                yield return new DictionaryFileSettings
                {
                    FilePath = file.FilePath,
                    IsActive = defaultCompiledDictionaries.Any(d => string.Equals(d, file.Name, StringComparison.OrdinalIgnoreCase)),
                    IsUserDictionary = false,
                    IsUserDefaultDictionary = false,
                };
            }
        }

        /// <summary>
        /// Renames listed old compiled files to their escriptionone names, drops entries that now
        /// share a path, then deletes any solridex*.clx files from the user folder. For example
        /// "solridex2_ks.clx" becomes "escriptionone_ks.clx". A null input list returns null, but
        /// the files are still deleted.
        /// </summary>
        public IEnumerable<DictionaryFileSettings> MigrateAndDeleteOldSolridexDictionaries(List<DictionaryFileSettings> userSpellCheckDictionaries)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(MigrateAndDeleteOldSolridexDictionaries));
            try
            {
                List<DictionaryFileSettings> migratedUserSpellCheckDictionaries = null;
                if (userSpellCheckDictionaries != null)
                {
                    migratedUserSpellCheckDictionaries = [];
                    foreach (var dictionaryFile in userSpellCheckDictionaries)
                    {

                        // The name is lower-cased before matching, so "SolRidex2_KS.clx" is
                        // treated as "solridex2_ks.clx" and the rebuilt path uses the lower-case
                        // name.
                        var migratedFileName = Path.GetFileName(dictionaryFile.FilePath).ToLower();
                        if (migratedFileName.StartsWith("solridex"))
                        {
                            var escriptionName = "escriptionone";
                            switch (migratedFileName)
                            {
                                case "solridex2_aj.clx":
                                case "solridex2_ks.clx":
                                case "solridex2_tz.clx":
                                    // Only the prefix is replaced, so the suffix stays:
                                    // "solridex2_tz.clx" becomes "escriptionone_tz.clx".
                                    migratedFileName = migratedFileName.Replace("solridex2", escriptionName);
                                    break;
                                // "solridex.clx" becomes "escriptionone.clx".
                                case "solridex.clx":
                                case "emdatbr_aj.clx":
                                case "emdatbr_ks.clx":
                                case "emdatbr_tz.clx":
                                    // The emdatbr cases never reach this line, because the
                                    // StartsWith check above only lets solridex names through.
                                    migratedFileName = migratedFileName.Replace("solridex", escriptionName);
                                    break;
                                // Other solridex-prefixed names keep their text, but their path is
                                // still rebuilt with the lower-cased name.
                                default:
                                    break;
                            }

                            var migratedFilePath = Path.Combine(Path.GetDirectoryName(dictionaryFile.FilePath), migratedFileName);
                            // The input object itself is changed, so the caller's list sees the
                            // new path too.
                            dictionaryFile.FilePath = migratedFilePath;

                        }

                        // De-duplication applies to every entry, renamed or not, using an exact
                        // case-sensitive path compare, and the first entry for a path wins; a list
                        // holding both solridex2_ks.clx and escriptionone_ks.clx in one folder
                        // keeps one entry.
                        if (!migratedUserSpellCheckDictionaries.Any(x => x.FilePath == dictionaryFile.FilePath))
                        {
                            migratedUserSpellCheckDictionaries.Add(dictionaryFile);
                        }

                    }
                }

                // Only top-level files in the user directory match; folders of other settings
                // entries are left alone.
                var solridexSearchPattern = "solridex*.clx";
                var userDictionaryDirInfo = new DirectoryInfo(UserDictionaryDirectory);
                var solridexCompiledFiles = userDictionaryDirInfo.GetFiles(solridexSearchPattern);
                if (solridexCompiledFiles.Length != 0)
                {
                    foreach (var solridexCompiledFile in solridexCompiledFiles)
                    {
                        if (File.Exists(solridexCompiledFile.FullName))
                        {
                            File.Delete(solridexCompiledFile.FullName);
                        }
                    }
                }

                return migratedUserSpellCheckDictionaries;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public string GetUserDictionaryDirectory()
        {
            return UserDictionaryDirectory;
        }
        #endregion
    }
}
