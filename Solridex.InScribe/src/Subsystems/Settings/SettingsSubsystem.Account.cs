using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Subsystems.Settings
{
    /// <summary>
    /// The signed-in user's account details as the options screen uses them: the stored user,
    /// the Benchmark KB credentials, the recalled-jobs choice and the save-dialog folders.
    /// </summary>
    public partial class SettingsSubsystem
    {
        private const string LastVisitedFoldersKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\ComDlg32\LastVisitedPidlMRU";

        /// <summary>The stored user (see GetInScribeUserSettingsWithDefaults).</summary>
        public User GetCurrentUser() => GetInScribeUserSettingsWithDefaults();

        /// <summary>
        /// The stored user, named <paramref name="userName"/> when it had no name yet.
        /// </summary>
        public Task<User> GetOrCreateUserAsync(string userName, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var user = GetInScribeUserSettingsWithDefaults();
            user.UserName ??= userName;
            return Task.FromResult(user);
        }

        /// <summary>
        /// The account tool's executable from the "InScribe" settings; a relative path is taken
        /// from the program's folder. Null when not configured.
        /// </summary>
        public string RegistrationAssistantExecutablePath
        {
            get
            {
                var value = GetSetting(nameof(RegistrationAssistantExecutablePath));
                return string.IsNullOrWhiteSpace(value) ? null : Path.Combine(AppContext.BaseDirectory, value);
            }
        }

        /// <summary>
        /// Stores the Benchmark KB user name and password typed on the options screen; an empty
        /// password clears the stored one.
        /// </summary>
        public void UpdateBenchmarkKBCredentials(string userName, string rawPassword)
        {
            var user = GetInScribeUserSettingsWithDefaults();
            user.BenchmarkUserName = userName;
            user.BenchmarkPassword = string.IsNullOrEmpty(rawPassword) ? null : new NetworkCredential(string.Empty, rawPassword).SecurePassword;
        }

        /// <summary>Stores whether recalled jobs are fetched again.</summary>
        public void RestoreRecalledJobs(bool retrieveRecalledJobs)
        {
            GetInScribeUserSettingsWithDefaults().RetrieveRecalledJobs = retrieveRecalledJobs;
        }

        /// <summary>
        /// Forgets the folders the open/save dialogs remember for this program: the entries of the
        /// shell's last-visited list that name this executable, and their places in its order.
        /// </summary>
        public void ClearCommonDirectories()
        {
            using var key = Registry.CurrentUser.OpenSubKey(LastVisitedFoldersKey, writable: true);
            if (key == null)
            {
                return;
            }

            // Each entry starts with the program's file name (UTF-16, zero-terminated).
            var exeName = Path.GetFileName(Environment.ProcessPath ?? string.Empty);
            var removed = key.GetValueNames()
                .Where(i => i != "MRUListEx" && key.GetValue(i) is byte[] data && StartsWithName(data, exeName))
                .ToList();
            foreach (var name in removed)
            {
                key.DeleteValue(name, throwOnMissingValue: false);
            }

            // MRUListEx is the order: 32-bit entry numbers ending with 0xFFFFFFFF.
            if (removed.Count > 0 && key.GetValue("MRUListEx") is byte[] order)
            {
                var kept = Enumerable.Range(0, order.Length / 4)
                    .Select(i => BitConverter.ToUInt32(order, i * 4))
                    .TakeWhile(i => i != uint.MaxValue)
                    .Where(i => !removed.Contains(i.ToString()))
                    .Append(uint.MaxValue)
                    .SelectMany(BitConverter.GetBytes)
                    .ToArray();
                key.SetValue("MRUListEx", kept, RegistryValueKind.Binary);
            }
        }

        private static bool StartsWithName(byte[] data, string name)
        {
            var bytes = Encoding.Unicode.GetBytes(name + "\0");
            return name.Length > 0 && data.Length >= bytes.Length
                && string.Equals(Encoding.Unicode.GetString(data, 0, bytes.Length), name + "\0", StringComparison.OrdinalIgnoreCase);
        }
    }
}
