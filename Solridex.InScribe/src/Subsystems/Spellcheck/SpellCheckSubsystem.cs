using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Dictionary;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Subsystems.Spellcheck
{
    /// <summary>
    /// The options dialog's spell check actions: putting the spell check options back to their
    /// defaults, and merging the user's custom dictionaries into one file.
    /// </summary>
    public class SpellCheckSubsystem
    {
        private readonly SettingsSubsystem settingsSubsystem;
        private readonly DictionarySubsystem dictionarySubsystem;

        public SpellCheckSubsystem(SettingsSubsystem settingsSubsystem, DictionarySubsystem dictionarySubsystem)
        {
            this.settingsSubsystem = settingsSubsystem;
            this.dictionarySubsystem = dictionarySubsystem;
        }

        /// <summary>The options return to their defaults; the dictionaries become the installed defaults.</summary>
        public void ResetSpellcheckSettingsToDefault()
        {
            var user = settingsSubsystem.GetInScribeUserSettingsWithDefaults();
            user.SpellcheckSettings = new SpellcheckSettings { Dictionaries = dictionarySubsystem.GetDefaultDictionaryFileSettings().ToList() };
            settingsSubsystem.UpdateInScribeUserSettings(user);
        }

        /// <summary>
        /// Writes the words of every user dictionary, once each, into the first one and removes the
        /// others, so the user is left with a single custom dictionary.
        /// </summary>
        public async Task MergeCustomDictionariesAsync(CancellationToken cancellationToken)
        {
            var files = (await dictionarySubsystem.GetUserDictionaryFilesAsync(cancellationToken)).ToList();
            if (files.Count < 2)
                return;
            var words = (await Task.WhenAll(files.Select(i => dictionarySubsystem.GetDictionaryFileWordsAsync(i, cancellationToken))))
                .SelectMany(i => i)
                .Where(i => !string.IsNullOrWhiteSpace(i))
                .Distinct()
                .ToList();
            await dictionarySubsystem.UpdateDictionaryFileWordsAsync(files[0], words, cancellationToken);
            foreach (var file in files.Skip(1))
                File.Delete(file.FilePath);
        }
    }
}
