using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Solridex.InScribe.Extensions
{
    /// <summary>
    /// Writes in-memory documents (database, jobs, connection settings) to disk. A ".enc" file is
    /// encrypted with the given salt, password and iv; any other file is written as it is.
    /// </summary>
    public static class FileExtensions
    {
        /// <summary>
        /// Returns the bytes to store for the whole data stream: encrypted when isEncrypted, else as they are.
        /// </summary>
        public static async Task<byte[]> GetEncryptedStream(byte[] salt, byte[] password, byte[] iv, Stream dataStream, bool isEncrypted)
        {
            dataStream.Seek(0, SeekOrigin.Begin);
            using var target = new MemoryStream();
            if (isEncrypted)
                await EncryptionFactory.EncryptAsync(dataStream, target, salt, password, iv);
            else
                await dataStream.CopyToAsync(target);
            return target.ToArray();
        }

        /// <summary>
        /// Writes the data stream to a temporary file beside filePath, reads it back to check that it
        /// holds the same data, and only then puts it in place of filePath; a failed write or check
        /// leaves the old file untouched.
        /// </summary>
        public static async Task SaveToDiskWithVerificationAsync(this string filePath, byte[] salt, byte[] password, byte[] iv, Stream dataStream)
        {
            bool isEncrypted = password != null && EncryptionFactory.IsEncrypted(filePath);
            byte[] bytes = await GetEncryptedStream(salt, password, iv, dataStream, isEncrypted);
            string tempFilePath = filePath + ".tmp";
            try
            {
                await File.WriteAllBytesAsync(tempFilePath, bytes);

                byte[] expected = await GetEncryptedStream(salt, password, iv, dataStream, false);
                byte[] written;
                using (var fileStream = new FileStream(tempFilePath, FileMode.Open, FileAccess.Read))
                using (var readBack = new MemoryStream())
                {
                    if (isEncrypted)
                        await EncryptionFactory.DecryptAsync(fileStream, readBack, salt, password, iv);
                    else
                        await fileStream.CopyToAsync(readBack);
                    written = readBack.ToArray();
                }

                if (!written.SequenceEqual(expected))
                    throw new IOException($"Verification of '{filePath}' failed: the data read back differs from the data written.");

                File.Move(tempFilePath, filePath, true);
            }
            finally
            {
                if (File.Exists(tempFilePath))
                    File.Delete(tempFilePath);
            }
        }
    }
}
