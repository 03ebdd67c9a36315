/*
 * Wraps CryptoProvider to encrypt and decrypt streams and strings, and derives a salt from a file
 * name. Each call builds its own provider from the caller's password, salt and IV and disposes it
 * before returning, so nothing is shared between calls. Encrypted files are recognised only by
 * their extension.
 */
using Solridex.Encryption;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Security.Cryptography;
using System;

namespace Solridex.InScribe;
public static class EncryptionFactory
{
    public const string EncryptionExtension = ".enc";

    public static bool IsEncrypted(string filename)
    {
        // The comparison is ordinal, so "notes.ENC" does not count as encrypted.
        return string.Equals(Path.GetExtension(filename), EncryptionExtension, StringComparison.Ordinal);
    }

    public static byte[] GetSalt(string key)
    {
        // The salt comes from the bare file name, lowercased and trimmed, so "C:\x\Report.enc" and
        // "report.txt" give the same salt.
        var saltKey = Path.GetFileNameWithoutExtension(key).ToLower().Trim();
        return Encoding.UTF8.GetBytes(saltKey);
    }

    public static async Task EncryptAsync(Stream source, Stream target, byte[] salt, byte[] password, byte[] iv)
    {
        using (var crypto = new CryptoProvider(password, salt, iv, true))
        using (var encryptor = crypto.CreateEncryptor())
        using (var stream = encryptor.GetEncryptingStream(target))
        {
            await source.CopyToAsync(stream);
        }

        // This flush runs only after the using block has disposed the encrypting stream.
        await target.FlushAsync();
    }

    public static async Task DecryptAsync(Stream source, Stream target, byte[] salt, byte[] password, byte[] iv)
    {
        using (var crypto = new CryptoProvider(password, salt, iv, true))
        using (var decryptor = crypto.CreateDecryptor())
        using (var stream = decryptor.GetDecryptingStream(source))
        {
            await stream.CopyToAsync(target);
        }

        await target.FlushAsync();
    }

    public static string Decrypt(string encryptedString, byte[] salt, byte[] password, byte[] iv)
    {
        using var crypto = new CryptoProvider(password, salt, iv, true);
        return crypto.Decrypt(encryptedString);
    }

    public static string Encrypt(string unencryptedString, byte[] salt, byte[] password, byte[] iv)
    {
        using var crypto = new CryptoProvider(password, salt, iv, true);
        return crypto.Encrypt(unencryptedString);
    }
}
