using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Solridex.Encryption
{
    /// <summary>
    /// AES with a key taken from a password and a salt (PBKDF2 when deriveKey is set, else the password bytes as they are).
    /// Used by EncryptionFactory for the database file, credentials and audio files.
    /// </summary>
    public sealed class CryptoProvider : IDisposable
    {
        private readonly Aes aes;

        public CryptoProvider(byte[] password, byte[] salt, byte[] iv, bool deriveKey)
        {
            aes = Aes.Create();
            aes.Key = deriveKey ? Rfc2898DeriveBytes.Pbkdf2(password, salt, 1000, HashAlgorithmName.SHA256, 32) : password;
            aes.IV = iv;
        }

        public CryptoTransform CreateEncryptor() => new CryptoTransform(aes.CreateEncryptor());

        public CryptoTransform CreateDecryptor() => new CryptoTransform(aes.CreateDecryptor());

        public string Encrypt(string unencryptedString)
        {
            using var transform = aes.CreateEncryptor();
            var bytes = Encoding.UTF8.GetBytes(unencryptedString);
            return Convert.ToBase64String(transform.TransformFinalBlock(bytes, 0, bytes.Length));
        }

        public string Decrypt(string encryptedString)
        {
            using var transform = aes.CreateDecryptor();
            var bytes = Convert.FromBase64String(encryptedString);
            return Encoding.UTF8.GetString(transform.TransformFinalBlock(bytes, 0, bytes.Length));
        }

        public void Dispose() => aes.Dispose();
    }

    /// <summary>
    /// One encryptor or decryptor; the streams it hands out leave the wrapped stream open.
    /// </summary>
    public sealed class CryptoTransform : IDisposable
    {
        private readonly ICryptoTransform transform;

        internal CryptoTransform(ICryptoTransform transform) => this.transform = transform;

        public Stream GetEncryptingStream(Stream target) => new CryptoStream(target, transform, CryptoStreamMode.Write, leaveOpen: true);

        public Stream GetDecryptingStream(Stream source) => new CryptoStream(source, transform, CryptoStreamMode.Read, leaveOpen: true);

        public void Dispose() => transform.Dispose();
    }
}
