using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Extensions
{
    /// <summary>
    /// File helpers of the storage subsystem: the checksum that verifies an archived job and the
    /// purge of a folder's files.
    /// </summary>
    public static class StorageExtensions
    {
        public static byte[] GetCheckSum(this byte[] content) => SHA256.HashData(content);

        /// <summary>
        /// The files directly in the folder.
        /// </summary>
        public static Task<string[]> GetFilesAsync(this string folderPath, CancellationToken cancellationToken)
        {
            return Task.Run(() => Directory.GetFiles(folderPath), cancellationToken);
        }

        /// <summary>
        /// Deletes each file; one that cannot be deleted (still in use) is logged and left.
        /// </summary>
        public static Task DeleteFilesAsync(this IEnumerable<string> filePaths, System.Diagnostics.TraceSource traceSource, CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                foreach (var filePath in filePaths)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, $"Unable to delete {filePath}: {ex.Message}");
                    }
                }
            }, cancellationToken);
        }
    }
}
