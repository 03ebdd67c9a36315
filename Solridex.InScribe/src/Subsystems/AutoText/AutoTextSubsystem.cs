using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.AutoText.Entities;
using HtmlAgilityPack;
using System.Linq;

namespace Solridex.InScribe.Subsystems.AutoText
{
    /// <summary>
    /// Provides functionality for managing and retrieving auto-text files.
    /// </summary>
    public class AutoTextSubsystem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoTextSubsystem"/> class.
        /// </summary>
        public AutoTextSubsystem()
        {
            // The trace source is named after the runtime type, so a subclass logs under its own
            // name.
            this.traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
        }

        #region Fields

        /// <summary>
        /// Represents the prefix used for auto-text labels in our file names.
        /// </summary>
        private const string AutoTextPrefix = "_";
        
        /// <summary>
        /// Represents the file extension used by automatic text in our file names.
        /// </summary>
        public const string AutoTextExtension = ".htx";

        /// <summary>
        /// The extension used to identify canned comments.
        /// </summary>
        public const string CannedCommentExtension = ".hcc";

        /// <summary>
        /// Represents the directory path where automatic text is stored.
        /// </summary>
        private string AutoTextDirectory;

        /// <inheritdoc cref="Solridex.InScribe.Logging.Logging.LogSource"/>
        private TraceSource traceSource;

        /// <summary>
        /// Represents an object used for thread synchronization.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim lockObject = new(1, 1);

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the auto-text subsystem with the specified directory.
        /// </summary>
        /// <param name="autoTextDirectory">The directory to store auto-text files.</param>
        public void Initialize(string autoTextDirectory)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Initialize: {0}", autoTextDirectory);

            try
            {
                // Every other method builds paths from this field, so Initialize must run before
                // any of them; until then the field is null and Path.Combine or Directory.GetFiles
                // will throw.
                this.AutoTextDirectory = autoTextDirectory;

                // CreateDirectory does nothing if the folder already exists, so calling Initialize
                // again with the same path is harmless.
                System.IO.Directory.CreateDirectory(autoTextDirectory);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Retrieves the directory path where automatic text is stored.
        /// </summary>
        /// <returns>The directory path where automatic text is stored.</returns>
        public string GetAutoTextDirectory()
        {
            return AutoTextDirectory;
        }

        /// <summary>
        /// Generates a filename based on the provided name and extension.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <param name="extension">The extension of the file.</param>
        /// <returns>The generated filename.</returns>
        private string GenerateFilename(string name, string extension)
        {
            // Every stored file name starts with the underscore prefix; for example, name "Chest"
            // with ".htx" becomes "_Chest.htx" in the auto-text directory.
            string name2 = $"{AutoTextPrefix}{name}{extension}";
            return System.IO.Path.Combine(this.AutoTextDirectory, name2);
        }

        /// <summary>
        /// Asynchronously migrates legacy auto-text and canned comment files to the new auto-text directory.
        /// </summary>
        /// <param name="legacyAutoTextDirectory">The legacy auto-text directory to migrate files from.</param>
        /// <param name="cancellationToken">The cancellation token to cancel the migration process.</param>
        /// <returns>A task representing the asynchronous migration process.</returns>
        public async System.Threading.Tasks.Task MigrateLegacyFilesAsync(string legacyAutoTextDirectory, System.Threading.CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "MigrateLegacyFilesAsync: {0}", legacyAutoTextDirectory);

            try
            {
                // If either folder is missing, migration quietly does nothing instead of throwing.
                if (System.IO.Directory.Exists(legacyAutoTextDirectory) && System.IO.Directory.Exists(this.AutoTextDirectory))
                {
                    var legacyFiles = System.IO.Directory.GetFiles(legacyAutoTextDirectory);

                    foreach (var legacyFile in legacyFiles)
                    {
                        // Cancellation is only checked between files, so a copy that has already
                        // started runs to the end.
                        cancellationToken.ThrowIfCancellationRequested();

                        // Only the two known extensions are moved over, compared without regard to
                        // case, so ".HTX" also qualifies.
                        if (System.String.Equals(System.IO.Path.GetExtension(legacyFile), AutoTextSubsystem.AutoTextExtension, System.StringComparison.InvariantCultureIgnoreCase)
                            || System.String.Equals(System.IO.Path.GetExtension(legacyFile), AutoTextSubsystem.CannedCommentExtension, System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The legacy name is cleaned of invalid file characters but keeps its
                            // own leading characters; no underscore prefix is added here.
                            string legacyFileName = System.IO.Path.GetFileName(legacyFile).RemoveInvalidFileCharacters(true);
                            string destinationFile = System.IO.Path.Combine(this.AutoTextDirectory, legacyFileName);

                            // An existing destination file is never overwritten, so running the
                            // migration again skips files that were already copied and keeps later
                            // edits.
                            if (System.IO.File.Exists(destinationFile))
                            {
                                continue;
                            }

                            // The legacy file is only read, never deleted, so the migration copies
                            // rather than moves.
                            using (var sourceStream = new System.IO.FileStream(legacyFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                            using (var destinationStream = new System.IO.FileStream(destinationFile, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
                            {
                                await sourceStream.CopyToAsync(destinationStream);
                            }
                        }
                    }
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Creates an instance of the <see cref="AutoTextFile"/> class.
        /// </summary>
        /// <param name="name">The name of the AutoText file.</param>
        /// <param name="autoTextFilePath">The file path of the AutoText file.</param>
        /// <param name="cannedCommentFilePath">The file path of the canned comment file.</param>
        /// <param name="isCannedComment">A value indicating whether the file is a canned comment file.</param>
        /// <returns>An instance of the <see cref="AutoTextFile"/> class.</returns>
        private AutoTextFile CreateAutoTextFile(string name, string autoTextFilePath, string cannedCommentFilePath, bool isCannedComment)
        {
            // The object holds both candidate paths; IsCannedComment decides which one
            // CurrentFilePath returns.
            return new AutoTextFile() 
            {
                Name = name,
                CannedCommentFilePath = cannedCommentFilePath,
                AutoTextFilePath = autoTextFilePath,
                IsCannedComment = isCannedComment
            };
        }

        /// <summary>
        /// Creates an AutoTextFile object based on the provided filename.
        /// </summary>
        /// <param name="filename">The filename of the AutoText file.</param>
        /// <returns>An AutoTextFile object representing the AutoText file.</returns>
        private AutoTextFile CreateAutoTextFile(string filename)
        {
            // is it an auto text file or a canned comment file?
            string name = System.IO.Path.GetFileNameWithoutExtension(filename).Substring(1); // remove the underscore
            // Expects a name produced by GenerateFilename; Substring(1) drops the first character
            // whatever it is and throws on a name that is empty without its extension.
            string autoTextFilename, cannedCommentFilename;
            // This comparison is case-sensitive, so a ".HCC" file is treated as auto text.
            bool isCannedComment = System.IO.Path.GetExtension(filename) == AutoTextSubsystem.CannedCommentExtension;

            if (isCannedComment)
            {
                // The sibling path is worked out by swapping the extension, so "_A.hcc" pairs with
                // "_A.htx" whether or not that file exists.
                autoTextFilename = System.IO.Path.ChangeExtension(filename, AutoTextSubsystem.AutoTextExtension);
                cannedCommentFilename = filename;
            }
            else
            {
                // otherwise it's an auto text file
                autoTextFilename = filename;
                cannedCommentFilename = System.IO.Path.ChangeExtension(filename, AutoTextSubsystem.CannedCommentExtension);
            }

            return this.CreateAutoTextFile(name, autoTextFilename, cannedCommentFilename, isCannedComment);
        }

        /// <summary>
        /// Retrieves a list of files with the specified extension.
        /// </summary>
        /// <param name="extension">The file extension to filter the files by.</param>
        /// <returns>A list of AutoTextFile objects representing the files.</returns>
        private List<AutoTextFile> GetFilesByExtension(string extension)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetFilesByExtension: {0}", extension);

            try
            {
                var pattern = $"{AutoTextPrefix}*{extension}";
                var files = new List<AutoTextFile>();

                // The search pattern "_*.htx" finds only prefixed files in the top folder, not in
                // subfolders.
                var filePaths = System.IO.Directory.GetFiles(this.AutoTextDirectory, pattern, System.IO.SearchOption.TopDirectoryOnly);

                foreach (var filePath in filePaths)
                {
                    var filePathToReturn = filePath;
                    var filename = System.IO.Path.GetFileName(filePath);
                    // Listing the files renames them on disk: "_My Note.htx" becomes
                    // "_MyNote.htx", but only when that name is still free; otherwise the spaced
                    // file is kept and returned as it is.
                    if (filename.Contains(" "))
                    {
                        // if we have a file with a space in it, we need to rename it
                        var newFilePath = System.IO.Path.Combine(this.AutoTextDirectory, filename.Replace(" ", ""));
                        if (!System.IO.File.Exists(newFilePath))
                        {
                            System.IO.File.Move(filePath, newFilePath);
                            filePathToReturn = newFilePath;
                        }
                    }
                    var file = this.CreateAutoTextFile(filePathToReturn);
                    files.Add(file);
                }

                return files;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Runs synchronously and returns a finished task; a match is on the file name or, for
        /// search text of three or more characters, on the visible text inside the file.
        /// </summary>
        private Task<List<AutoTextFile>> SearchFilesByExtensionAsync(string searchText, string extension)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SearchFilesByExtensionAsync: {0}, {1}", searchText, extension);

            try
            {
                var pattern = $"{AutoTextPrefix}*{extension}";
                var files = new List<AutoTextFile>();
                // Text of two characters or fewer only matches names, so short queries do not open
                // and parse every file.
                bool searchTextLongEnough = searchText.Length > 2;
                var filePaths = System.IO.Directory.GetFiles(this.AutoTextDirectory, pattern, System.IO.SearchOption.TopDirectoryOnly);
                // Both sides are lowercased with the invariant culture, which makes the match
                // case-insensitive.
                searchText = searchText.ToLowerInvariant();
                foreach (var filePath in filePaths)
                {
                    // The name checked here still carries the underscore prefix, so a search for
                    // "_" matches every file.
                    if (System.IO.Path.GetFileNameWithoutExtension(filePath).ToLowerInvariant().Contains(searchText)
                        || (searchTextLongEnough && this.CheckTextInFile(filePath, searchText)))
                    {
                        var file = this.CreateAutoTextFile(filePath);
                        files.Add(file);
                    }
                }
                return Task.FromResult(files);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Expects searchText already lowercased; searches only text a reader would see, leaving
        /// out script and style content.
        /// </summary>
        private bool CheckTextInFile(string file, string searchText)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(CheckTextInFile)}: {file}, {searchText}");
            try
            {
                var fileText = System.IO.File.ReadAllText(file);
                var doc = new HtmlDocument();
                doc.LoadHtml(fileText);

                // Script and style nodes are removed first so that code or CSS inside them cannot
                // produce a match.
                doc.DocumentNode.Descendants()
                    .Where(n => n.Name == "script" || n.Name == "style")
                    .ToList()
                    .ForEach(n => n.Remove());

                // SingleOrDefault throws if the document holds more than one body element.
                var body = doc.DocumentNode.SelectNodes("//body")?.SingleOrDefault();
                if (body != null)
                {
                    // The XPath starts with "//", so it searches the whole document, not only the
                    // body, and skips text that is only whitespace.
                    var textNodes = body.SelectNodes("//text()[normalize-space(.) != '']");
                    if (textNodes != null)
                    {
                        foreach (var textNode in textNodes)
                            {
                            if (textNode.InnerText.ToLowerInvariant().Contains(searchText))
                            {
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // Content without a body element is searched as raw text, markup included.
                    return fileText.ToLowerInvariant().Contains(searchText);
                }

                return false;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Retrieves an AutoTextFile object for the specified name and extension.
        /// </summary>
        /// <param name="name">The name of the file without the extension.</param>
        /// <param name="extension">The extension of the file.</param>
        /// <returns>An AutoTextFile object representing the specified file, or null if the file does not exist.</returns>
        private AutoTextFile GetFileByExtension(string name, string extension)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetFileByExtension: {0}, {1}", name, extension);

            try
            {
                AutoTextFile file = null;

                // A name holding invalid file characters gives null instead of throwing from the
                // file system.
                if (!name.Any(i => Path.GetInvalidFileNameChars().Any(j => i == j)))
                {
                    var path = GenerateFilename(name, extension);

                    if (System.IO.File.Exists(path))
                    {
                        file = this.CreateAutoTextFile(path);
                    }
                }

                return file;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Determines whether the specified name is valid.
        /// </summary>
        /// <param name="name">The name to validate.</param>
        /// <returns><c>true</c> if the name is valid; otherwise, <c>false</c>.</returns>
        public bool IsValid(string name)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "IsValid: {0}", name);

            try
            {
                bool value = true;

                // A name is valid only if it is a legal file name and neither the auto-text nor
                // the canned-comment file of that name exists, so the two kinds share one set of
                // names.
                if (name.Any(i => Path.GetInvalidFileNameChars().Any(j => i == j)))
                {
                    value = false;
                }
                else if (System.IO.File.Exists(this.GenerateFilename(name, AutoTextSubsystem.AutoTextExtension)))
                {
                    value = false;
                }
                else if (System.IO.File.Exists(this.GenerateFilename(name, AutoTextSubsystem.CannedCommentExtension)))
                {
                    value = false;
                }

                return value;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Loads the content of the specified auto text file into the provided stream.
        /// </summary>
        /// <param name="autoTextFile">The auto text file to load content from.</param>
        /// <param name="stream">The stream to copy the content to.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public void LoadContent(AutoTextFile autoTextFile, System.IO.Stream stream, System.Threading.CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "LoadContent: {0}", autoTextFile.Name);

            // Wait throws OperationCanceledException if the token is cancelled while waiting,
            // before the try, so the semaphore is never released for a wait that failed.
            this.lockObject.Wait(cancellationToken);

            try
            {
                // A missing file leaves the stream untouched instead of throwing.
                if (System.IO.File.Exists(autoTextFile.CurrentFilePath))
                {
                    // FileShare.None stops other processes opening the file while it is read; the
                    // semaphore covers only this instance.
                    using (var fileStream = new System.IO.FileStream(autoTextFile.CurrentFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None))
                    {
                        // uses a buffer to do synchronous copy
                        fileStream.CopyTo(stream);
                    }
                }
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Retrieves an auto text file by its name.
        /// </summary>
        /// <param name="name">The name of the auto text file.</param>
        /// <param name="cancellationToken">A cancellation token to cancel the operation.</param>
        /// <returns>The auto text file if found, otherwise null.</returns>
        public AutoTextFile GetFile(string name, System.Threading.CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetFile: {0}", name);

            this.lockObject.Wait(cancellationToken);

            try
            {
                // Auto text wins over a canned comment with the same name; the canned comment is
                // only looked up when no auto-text file exists.
                var file = this.GetFileByExtension(name, AutoTextSubsystem.AutoTextExtension);

                if (file == null)
                {
                    file = this.GetFileByExtension(name, AutoTextSubsystem.CannedCommentExtension);
                }

                return file;
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Gets the file asynchronously based on the provided name.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The task representing the asynchronous operation, containing the file.</returns>
        public async System.Threading.Tasks.Task<AutoTextFile> GetFileAsync(string name, System.Threading.CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetFileAsync: {0}", name);

            // All public file operations share one semaphore with a count of 1, so only one of
            // them runs at a time for this instance.
            await this.lockObject.WaitAsync(cancellationToken);

            try
            {
                var file = this.GetFileByExtension(name, AutoTextSubsystem.AutoTextExtension);

                if (file == null)
                {
                    file = this.GetFileByExtension(name, AutoTextSubsystem.CannedCommentExtension);
                }

                return file;
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Searches for auto text files asynchronously based on the provided search text.
        /// </summary>
        /// <param name="searchText">The text to search for in the auto text files.</param>
        /// <param name="cancellationToken">The cancellation token used to cancel the search operation.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains a list of auto text files that match the search criteria.</returns>
        public async System.Threading.Tasks.Task<List<AutoTextFile>> SearchFilesAsync(string searchText, System.Threading.CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SearchFilesAsync: {0}", searchText);

            await this.lockObject.WaitAsync(cancellationToken);

            try
            {
                // Auto-text matches come first in the result, then canned comments.
                List<AutoTextFile> files = new List<AutoTextFile>();

                // get auto text files
                var autoTextFiles = await this.SearchFilesByExtensionAsync(searchText, AutoTextExtension);
                files.AddRange(autoTextFiles);

                // get canned comment files
                var cannedCommentFiles = await this.SearchFilesByExtensionAsync(searchText, CannedCommentExtension);
                files.AddRange(cannedCommentFiles);

                return files;
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Retrieves a list of auto text or canned comment files asynchronously.
        /// </summary>
        /// <param name="includeAutoText">A value indicating whether to include auto text files.</param>
        /// <param name="includeCannedComments">A value indicating whether to include canned comment files.</param>
        /// <param name="cancellationToken">The cancellation token used to cancel the asynchronous operation.</param>
        /// <returns>A task that represents the asynchronous operation. The task result is a list of auto text or canned comment files.</returns>
        public async System.Threading.Tasks.Task<List<AutoTextFile>> GetFilesAsync(bool includeAutoText, bool includeCannedComments, System.Threading.CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetFilesAsync");

            await this.lockObject.WaitAsync(cancellationToken);

            try
            {
                List<AutoTextFile> files = new List<AutoTextFile>();

                // Passing false for both flags returns an empty list.
                if (includeAutoText)
                {
                    // get auto text files
                    var autoTextFiles = this.GetFilesByExtension(AutoTextExtension);
                    files.AddRange(autoTextFiles);
                }

                if (includeCannedComments)
                {
                    // get canned comment files
                    var cannedCommentFiles = this.GetFilesByExtension(CannedCommentExtension);
                    files.AddRange(cannedCommentFiles);
                }

                return files;
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Saves the content of the specified AutoText file asynchronously.
        /// </summary>
        /// <param name="autoTextFile">The AutoText file to save the content.</param>
        /// <param name="stream">The stream holding the content to save.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public async System.Threading.Tasks.Task SaveContentAsync(AutoTextFile autoTextFile, System.IO.Stream stream, System.Threading.CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SaveContentAsync: {0}", autoTextFile.Name);

            await this.lockObject.WaitAsync(cancellationToken);

            try
            {
                // check if auto text file exists
                if (System.IO.File.Exists(autoTextFile.AutoTextFilePath))
                {
                    // Both the auto-text and the canned-comment files are deleted before writing,
                    // so saving can turn one kind into the other and only one copy is left.
                    System.IO.File.Delete(autoTextFile.AutoTextFilePath);
                }

                // check if canned comment file exists
                if (System.IO.File.Exists(autoTextFile.CannedCommentFilePath))
                {
                    System.IO.File.Delete(autoTextFile.CannedCommentFilePath);
                }

                // seek to beginning of stream
                stream.Seek(0, System.IO.SeekOrigin.Begin);

                // If the copy fails after the deletes, the old content is already gone.
                using (var fileStream = new System.IO.FileStream(autoTextFile.CurrentFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                {
                    await stream.CopyToAsync(fileStream);
                }
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Loads the content of an AutoText file asynchronously.
        /// </summary>
        /// <param name="autoTextFile">The AutoText file to load content from.</param>
        /// <param name="stream">The stream to store the content.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public async System.Threading.Tasks.Task LoadContentAsync(AutoTextFile autoTextFile, System.IO.Stream stream, System.Threading.CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "LoadContentAsync: {0}", autoTextFile.Name);

            await this.lockObject.WaitAsync(cancellationToken);

            try
            {
                if (System.IO.File.Exists(autoTextFile.CurrentFilePath))
                {
                    using (var fileStream = new System.IO.FileStream(autoTextFile.CurrentFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None))
                    {
                        // uses a buffer to do async copy
                        await fileStream.CopyToAsync(stream);
                    }
                }
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Creates a new AutoText file with the specified name and type.
        /// </summary>
        /// <param name="name">The name of the AutoText file.</param>
        /// <param name="isCannedComment">A value indicating whether the file is a canned comment.</param>
        /// <param name="cancellationToken">The cancellation token used to cancel the operation.</param>
        /// <returns>The created AutoTextFile object.</returns>
        public async System.Threading.Tasks.Task<AutoTextFile> CreateAsync(string name, bool isCannedComment, System.Threading.CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "CreateAsync: {0}", name);

            await this.lockObject.WaitAsync(cancellationToken);

            try
            {
                // create a new auto text file
                string autoTextFilename = GenerateFilename(name, AutoTextSubsystem.AutoTextExtension);
                string cannedCommentFilename = GenerateFilename(name, AutoTextSubsystem.CannedCommentExtension);
                // The name is not checked here; call IsValid first, because an invalid character
                // makes the FileStream constructor throw.
                AutoTextFile autoTextFile = this.CreateAutoTextFile(name, autoTextFilename, cannedCommentFilename, isCannedComment);

                // if it doesn't exist
                if (!System.IO.File.Exists(autoTextFile.CurrentFilePath))
                {

                    // create it
                    using (new System.IO.FileStream(autoTextFile.CurrentFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                    {
                    }
                }

                // return it
                return autoTextFile;
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Deletes the specified AutoText file asynchronously.
        /// </summary>
        /// <param name="autoTextFile">The AutoText file to be deleted.</param>
        /// <param name="cancellationToken">The cancellation token used to cancel the operation.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public async System.Threading.Tasks.Task DeleteAsync(AutoTextFile autoTextFile, System.Threading.CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "DeleteAsync: {0}", autoTextFile.Name);

            await this.lockObject.WaitAsync(cancellationToken);

            try
            {
                // if there is a canned comment file specified
                if (System.IO.File.Exists(autoTextFile.CannedCommentFilePath))
                {
                    // delete it
                    System.IO.File.Delete(autoTextFile.CannedCommentFilePath);
                }

                // if there is an auto text file specified
                if (System.IO.File.Exists(autoTextFile.AutoTextFilePath))
                {
                    // delete it
                    System.IO.File.Delete(autoTextFile.AutoTextFilePath);
                }
            }
            finally
            {
                this.lockObject.Release();
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Creates an instance of AutoTextField with the specified name and value.
        /// </summary>
        /// <param name="name">The name of the auto text field.</param>
        /// <param name="value">The value of the auto text field.</param>
        /// <returns>An instance of AutoTextField.</returns>
        private AutoTextField CreateAutoTextField(string name, string value)
        {
            return new AutoTextField()
            {
                Name = name,
                Description = $"{name}: {value}",
                Value = value
            };
        }

        private AutoTextFunction CreateAutoTextFunction(string name, string Description, string value)
        {
            return new AutoTextFunction()
            {
                Name = name,
                Description = Description,
                Value = value
            };
        }

        /// <summary>
        /// Gets the auto text fields based on the specified labels.
        /// </summary>
        /// <param name="labels">The auto text field labels.</param>
        /// <returns>An enumerable of auto text fields.</returns>
        public IEnumerable<AutoTextField> GetAutoTextFields(AutoTextFieldLabels labels)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetAutoTextFields");

            try
            {
                // Labels that can be customised come from the caller; the rest are fixed. A null
                // label gives a null Name and a description that starts with ": ".
                return new List<AutoTextField>
                {
                    CreateAutoTextField(labels.PatientId, "[PATIENT ID]"),
                    CreateAutoTextField(labels.PatientName, "[PATIENT NAME]"),
                    CreateAutoTextField(labels.Gender, "[GENDER]"),
                    CreateAutoTextField(labels.BirthDate, "[BIRTHDATE]"),
                    CreateAutoTextField("Age", "[AGE]"),
                    CreateAutoTextField(labels.OrderNumber, "[ORDER NUMBER]"),
                    CreateAutoTextField(labels.AppointmentDate, "[SERVICE DATE]"),
                    CreateAutoTextField(labels.Dictator, "[PHYSICIAN NAME]"),
                    CreateAutoTextField(labels.DateDictated, "[DICTATION DATE]"),
                    CreateAutoTextField("Dictation Time", "[DICTATION TIME]"),
                    CreateAutoTextField("Current Date", "[DATE]"),
                    CreateAutoTextField(labels.UserField1, "[USER_FIELD_1]"),
                    CreateAutoTextField(labels.UserField2, "[USER_FIELD_2]"),
                    CreateAutoTextField(labels.UserField3, "[USER_FIELD_3]"),
                    CreateAutoTextField(labels.UserField4, "[USER_FIELD_4]"),
                    CreateAutoTextField(labels.UserField5, "[USER_FIELD_5]"),
                    CreateAutoTextField("Problem List Section", "[PROBLEMLIST:]"),
                    CreateAutoTextField("Dictation Template", "[TEMPLATE:]"),
                    CreateAutoTextField("Dictation Template Use", "[TEMPLATEUSE:]"),
                    CreateAutoTextField("Patient First Name", "[PATIENT NAME FIRST]"),
                    CreateAutoTextField("Patient Last Name", "[PATIENT NAME LAST]"),
                    CreateAutoTextField("Account Number", "[ACCOUNT NUMBER]"),
                    CreateAutoTextField("Admit Date", "[ADMIT DATE]"),
                    CreateAutoTextField("Discharge Date", "[DISCHARGE DATE]"),
                    CreateAutoTextField("Location Description", "[LOCATION DESCRIPTION]"),
                    CreateAutoTextField("Facility", "[FACILITY]"),
                    CreateAutoTextField("Floor", "[FLOOR]"),
                    CreateAutoTextField("Bed", "[BED]"),
                    CreateAutoTextField("Patient Class", "[PATIENT CLASS]"),
                    CreateAutoTextField("Patient Type", "[PATIENT TYPE]"),
                    CreateAutoTextField("Admitting Physician", "[ADMITTING PHYSICIAN]"),
                    CreateAutoTextField("Attending Physician",  "[ATTENDING PHYSICIAN]"),
                    CreateAutoTextField("Consulting Physician", "[CONSULTING PHYSICIAN]"),
                    CreateAutoTextField("Primary Care Physician", "[PRIMARY CARE PHYSICIAN]"),
                    CreateAutoTextField("Referring Physician", "[REFERRING PHYSICIAN]")
                };
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Retrieves the available auto text functions.
        /// </summary>
        /// <returns>An enumerable collection of <see cref="AutoTextFunction"/>.</returns>
        public IEnumerable<AutoTextFunction> GetAutoTextFunctions()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetAutoTextFunctions");

            try
            {
                return new List<AutoTextFunction>
                {
                    CreateAutoTextFunction("Default", "Default - :default(text)", ":default()"),
                    CreateAutoTextFunction("MultiSelect", "MultiSelect - :multiselect()", ":multiselect()"),
                    CreateAutoTextFunction("Name", "Name - :name(fieldname)", ":name()"),
                    CreateAutoTextFunction("Caption", "Caption - :caption(captionText)", ":caption()"),
                    CreateAutoTextFunction("No Progress", "No Progress - :noprog()", ":noprog()"),
                    CreateAutoTextFunction("Hidden", "Hidden - :hidden()", ":hidden()"),
                    CreateAutoTextFunction("Use", "Use - :use(fieldname)", ":use()"),
                    CreateAutoTextFunction("If", "If - :if(=,true, false)", ":if(=,,)"),
                    CreateAutoTextFunction("Change Case", "Change case - :case(upper|lower|title|sentence)", ":case(&lt;upper|lower|title|sentence&gt;)"),
                };
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion
    }
}
