/*
 * Writes and reads a backup zip that holds autotext and dictionary files. Saving copies each file
 * into an entry named by a folder prefix plus a fresh GUID. It then writes a BackupContent XML
 * index that maps those entry ids to the original file names, and a content-type entry that gives
 * each entry's format. Loading reads that index, or, for archives without one, builds the index
 * from the entry names by prefix. It then extracts each entry into the target directory under its
 * recorded name and refuses names that would resolve outside that directory. The archive is opened
 * in Update mode with leaveOpen set, so the stream must be readable, writable and seekable, and
 * the caller still disposes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Backup;
using Solridex.InScribe.Subsystems.Backup.Entities;

namespace Solridex.InScribe.ZipArchives
{
    /// <summary>
    /// A backup archive.
    /// </summary>
    public class BackupZipArchive : ZipArchive
    {
        /// <summary>
        /// Namespace of the index's root element. GetBackupContentAsync checks only the element
        /// name, not this namespace.
        /// </summary>
        private const string NS_BACKUP = @"http://solridex.com/InScribe/6/Backup";
        private const string BACKUP_ELEMENT = "Backup";

        /// <summary>
        /// Name of the index entry. Archives that lack it are read through the prefix scan in
        /// GetBackupContentAsync.
        /// </summary>
        private const string ZIPARCHIVE_BACKUPCONTENT_ENTRY = @"BackupContent";
        /// <summary>
        /// Both prefixes end in "/" so the entries sit in zip folders. The fallback scan matches
        /// entries on these exact strings.
        /// </summary>
        private const string ZIPARCHIVE_AUTOTEXTCONTENT_ENTRYPREFIX = "AutoText/";
        private const string ZIPARCHIVE_DICTIONARYCONTENT_ENTRYPREFIX = "Dictionary/";
        private const string ZIP_ARCHIVE_XML_FORMAT = "text/xml";
        private const string ZIP_ARCHIVE_OCTET_FORMAT = "application/octet-stream";

        /// <summary>
        /// Keeps the new zip entry, which is needed for the content-type list, together with the
        /// item written to the index.
        /// </summary>
        private class BackupFileEntryResult
        {
            public ZipArchiveEntry Entry { get; set; }

            public BackupContentItem ContentItem { get; set; }
        }

        /// <summary>
        /// Initializes a new backup archive instance with the specified stream.
        /// </summary>
        /// <param name="stream">
        /// The archive stream.
        /// </param>
        public BackupZipArchive(Stream stream)
            : base(stream, ZipArchiveMode.Update, true)
        {
        }

        /// <summary>
        /// Copies each file into a new entry and returns one result per file, in list order. A null
        /// list gives an empty result, so the index gets empty lists rather than nulls.
        /// </summary>
        private async Task<List<BackupFileEntryResult>> CreateBackupFileEntriesAsync(string uriPrefix, List<string> backupFiles, CancellationToken cancellationToken)
        {
            var backupResults = new List<BackupFileEntryResult>();

            if (backupFiles == null)
            {
                return backupResults;
            }

            foreach (var backupFile in backupFiles)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Format "d" writes the GUID as hyphenated hex, e.g. "AutoText/" followed by the
                // GUID. This keeps entry names unique even when two files share a name, because
                // the original name is kept separately in the content item.
                string entryName = string.Format("{0}{1:d}", uriPrefix, Guid.NewGuid());
                var entry = CreateEntry(entryName);

                // Both streams are closed after each copy. Cancellation is checked only between
                // files, never during a copy.
                using (var zipStream = entry.Open())
                using (var filestream = new FileStream(backupFile, FileMode.Open, FileAccess.Read))
                {
                    await filestream.CopyToAsync(zipStream);
                }

                // Id is the entry name with a leading slash. LoadItemsFromBackup strips that slash
                // before looking the entry up.
                var contentItem = new BackupContentItem
                                {
                                    Id = new Uri(string.Format("/{0}", entryName), UriKind.Relative),
                                    Name = Path.GetFileName(backupFile)
                                };

                var backUpResult = new BackupFileEntryResult { Entry = entry, ContentItem = contentItem };
                backupResults.Add(backUpResult);
            }

            return backupResults;
        }

        /// <summary>
        /// The file entries must exist before the index and the content-type list are written,
        /// because both are built from the results of that step.
        /// </summary>
        private async Task SaveItemsToBackupAsync(List<string> autoTextFiles, List<string> dictionaryFiles, CancellationToken cancellationToken)
        {
            var autoTextBackupEntries = await this.CreateBackupFileEntriesAsync(ZIPARCHIVE_AUTOTEXTCONTENT_ENTRYPREFIX, autoTextFiles, cancellationToken);
            var dictionaryBackupEntries = await this.CreateBackupFileEntriesAsync(ZIPARCHIVE_DICTIONARYCONTENT_ENTRYPREFIX, dictionaryFiles, cancellationToken);

            var backUpContent = new BackupContent
                                {
                                    AutoTextFiles = autoTextBackupEntries.Select(i => i.ContentItem).ToList(),
                                    DictionaryFiles = dictionaryBackupEntries.Select(i => i.ContentItem).ToList()
                                };

            var backupContentEntry = CreateEntry(ZIPARCHIVE_BACKUPCONTENT_ENTRY);

            using (var partStream = backupContentEntry.Open())
            using (var xmlWriter = XmlWriter.Create(partStream, new XmlWriterSettings { Indent = true, Async = true }))
            {
                IXmlSerializer<BackupContent> serializer = new BackupXmlObjectSerializer();

                // The root element is opened here but never ended explicitly. Disposing the writer
                // at the end of the using block closes it.
                xmlWriter.WriteStartElement(BACKUP_ELEMENT, NS_BACKUP);
                await serializer.SerializeAsync(backUpContent, xmlWriter);
            }

            // The index entry is typed as XML and every file entry as an octet stream.
            var contentTypesList = new List<ZipArchiveEntryContentType>();
            contentTypesList.Add(backupContentEntry.ToZipArchiveEntryContentType(ZIP_ARCHIVE_XML_FORMAT));

            autoTextBackupEntries.ForEach(i => contentTypesList.Add(i.Entry.ToZipArchiveEntryContentType(ZIP_ARCHIVE_OCTET_FORMAT)));
            dictionaryBackupEntries.ForEach(i => contentTypesList.Add(i.Entry.ToZipArchiveEntryContentType(ZIP_ARCHIVE_OCTET_FORMAT)));

            this.CreateContentTypeEntry(contentTypesList);
        }

        /// <summary>
        /// Serialize all the data to a zip arhive.
        /// </summary>
        /// <param name="autoTextDirectory">The location of the files that will make up the autotext library.</param>
        /// <param name="dictionaryFiles">The location of the files that will make up the dictionary library.</param>
        /// <param name="cancellationToken">A cancelation token.</param>
        /// <returns>A <see cref="Task"/> that is the awaiter for the operation.</returns>
        public async Task SaveToBackupAsync(string autoTextDirectory, List<string> dictionaryFiles, CancellationToken cancellationToken)
        {
            // Only top-level files are taken, because GetFiles does not recurse. The directory is
            // listed twice, so all .htx files come before all .hcc files, and the extension match
            // ignores case.
            var autoTextFiles = new List<string>();
            autoTextFiles.AddRange(Directory.GetFiles(autoTextDirectory).Where(i => Path.GetExtension(i).Equals(".htx", StringComparison.InvariantCultureIgnoreCase)));
            autoTextFiles.AddRange(Directory.GetFiles(autoTextDirectory).Where(i => Path.GetExtension(i).Equals(".hcc", StringComparison.InvariantCultureIgnoreCase)));

            await this.SaveItemsToBackupAsync(autoTextFiles, dictionaryFiles, cancellationToken);
        }

        /// <summary>
        /// For archives without an index, each entry becomes an item whose Id is its full name
        /// without a leading slash, e.g. "Dictionary/abc", and whose Name is the part after the
        /// last slash. Entries under neither prefix are ignored.
        /// </summary>
        private async Task<BackupContent?> GetBackupContentAsync()
        {
            var backupContentEntry = this.GetEntry(ZIPARCHIVE_BACKUPCONTENT_ENTRY);

            if (backupContentEntry == null)
            {
                var dictionaryFiles = new List<BackupContentItem>();
                var autoTextFiles = new List<BackupContentItem>();

                foreach(var entry in this.Entries)
                {
                    var item = new BackupContentItem
                               {
                                   Id = new Uri(entry.FullName, UriKind.Relative),
                                   Name = entry.Name
                               };

                    if (entry.FullName.StartsWith(ZIPARCHIVE_DICTIONARYCONTENT_ENTRYPREFIX))
                    {
                        dictionaryFiles.Add(item);
                    }
                    else if (entry.FullName.StartsWith(ZIPARCHIVE_AUTOTEXTCONTENT_ENTRYPREFIX))
                    {
                        autoTextFiles.Add(item);
                    }
                }

                return new BackupContent
                       {
                           DictionaryFiles = dictionaryFiles,
                           AutoTextFiles = autoTextFiles
                       };
            }

            using (var backupContentStream = backupContentEntry.Open())
            using (var reader = XmlReader.Create(backupContentStream, new XmlReaderSettings { Async = true }))
            {
                // IsStartElement first skips the XML declaration and whitespace, then compares the
                // element name with "Backup".
                if (!reader.IsStartElement(BACKUP_ELEMENT))
                {
                    throw new InvalidOperationException("Unable to read backup.");
                }

                IXmlSerializer<BackupContent> serializer = new BackupXmlObjectSerializer();
                return await serializer.DeserializeAsync(reader);
            }
        }

        /// <summary>
        /// The separator is appended so that a sibling folder does not pass. With base "C:\data",
        /// the path "C:\data2\x" fails the prefix "C:\data\". The comparison ignores case.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            string prefix = Path.EndsInDirectorySeparator(baseDirectory) ? baseDirectory : baseDirectory + Path.DirectorySeparatorChar;
            return path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        private void LoadItemsFromBackup(List<BackupContentItem> backupContentItems, string directory, CancellationToken cancellationToken)
        {
            // An empty directory string means the current directory, because Path.GetFullPath
            // rejects an empty string.
            string baseDirectory = Path.GetFullPath(directory.Length == 0 ? "." : directory);

            foreach (var backupContentItem in backupContentItems)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Ids written by CreateBackupFileEntriesAsync start with "/", but zip entry names
                // do not, so the slash is removed. Fallback Ids have no slash and pass through
                // unchanged.
                var uriString = backupContentItem.Id.ToString();

                if (uriString.StartsWith("/"))
                {
                    uriString = uriString.Substring(1);
                }

                var entry = this.GetEntry(uriString);
                // Name comes from the archive and may contain ".." or be rooted, so the combined
                // path is resolved before it is checked. With base "C:\at" and Name "..\x.htx",
                // the path resolves to "C:\x.htx", fails the check and throws.
                string destinationFileName = Path.GetFullPath(Path.Combine(baseDirectory, backupContentItem.Name));
                if (!IsInsideDirectory(baseDirectory, destinationFileName))
                {
                    throw new InvalidOperationException("Unable to read backup.");
                }

                // Overwrite is on, so an existing file with the same name is replaced.
                entry.ExtractToFile(destinationFileName, true);
            }
        }

        /// <summary>
        /// Loads the backup (data) in an asynchronous operation.
        /// </summary>
        /// <param name="autoTextDirectory">The location of the files that will make up the autotext library.</param>
        /// <param name="dictionaryDirectory">The location of the files that will make up the dictionary library.</param>
        /// <param name="cancellationToken">A cancelation token.</param>
        /// <returns>A <see cref="Task"/> that is the awaiter for the operation.</returns>
        public async Task LoadFromBackupAsync(string autoTextDirectory, string dictionaryDirectory, CancellationToken cancellationToken)
        {
            List<BackupContentItem> autoTextBackupItems;
            List<BackupContentItem> dictionaryBackupItems;

            var backupContent = await this.GetBackupContentAsync();
            if (backupContent != null)
            {
                autoTextBackupItems = backupContent.AutoTextFiles;
                dictionaryBackupItems = backupContent.DictionaryFiles;
            }
            else
            {
                autoTextBackupItems = null;
                dictionaryBackupItems = null;
            }

            // A library whose list is null is skipped. Autotext is always extracted before the
            // dictionary files.
            if (autoTextBackupItems != null)
            {
                this.LoadItemsFromBackup(autoTextBackupItems, autoTextDirectory, cancellationToken);
            }

            if (dictionaryBackupItems != null)
            {
                this.LoadItemsFromBackup(dictionaryBackupItems, dictionaryDirectory, cancellationToken);
            }
        }
    }
}
