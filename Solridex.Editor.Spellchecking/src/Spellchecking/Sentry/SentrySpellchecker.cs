/*
 * Finds spelling problems in plain text by walking its words with a regular expression, checking
 * each against a change list, a doubled-word rule, ignore lists and skip settings, and only then
 * against the native engine. A single engine session and the lexicons opened in it are created
 * lazily by OpenSession and torn down by CloseSession whenever the language, dictionaries or user
 * dictionary change, so the next check reads them afresh. All shared state sits behind one lock,
 * and the Changed and WordAdded events are raised after that lock is released. CheckAllText
 * repeats CheckText from just past each finding until EndOfFile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.Spellchecking.Sentry;

namespace Solridex.Editor.Spellchecking.Spellchecking.Sentry
{
    /// <summary>
    /// The editor's spellchecker on the Sentry engine. One engine session holds the active
    /// dictionaries; it is opened on the first check and closed again by Restart, so changed
    /// dictionaries are read anew. Text lexicons (.tlx) are compiled to a temp file first.
    /// </summary>
    public class SentrySpellchecker : ISpellchecker, ISpellcheckerOptions, IDisposable
    {
        /// <summary>
        /// Upper bound on suggestions asked of the engine, both by GetSuggestions and by CheckText.
        /// </summary>
        private const int MaxSuggestions = 10;
        private const string CompiledDictionaryExtension = ".clx";
        /// <summary>
        /// A word is a run of letters or digits, optionally joined by single apostrophes: "don't"
        /// is one word, while in "'tis" the leading apostrophe is dropped and the match "tis"
        /// starts one character in.
        /// </summary>
        private static readonly Regex WordPattern = new Regex(@"[\p{L}\p{N}]+(?:'[\p{L}\p{N}]+)*");

        /// <summary>
        /// Guards the session, the opened lexicons, both lists, the settings and the dictionaries.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Ordinal comparison, so "Teh" and "teh" are separate entries; the same holds for
        /// _changeAll.
        /// </summary>
        private readonly HashSet<string> _ignoreAll = new HashSet<string>(StringComparer.Ordinal);
        private readonly Dictionary<string, string> _changeAll = new Dictionary<string, string>(StringComparer.Ordinal);
        /// <summary>
        /// Compiled-dictionary holders and lexicons in the order they were opened; CloseSession
        /// disposes them from the end.
        /// </summary>
        private readonly List<IDisposable> _opened = new List<IDisposable>();
        private SpellcheckSettings _settings = new SpellcheckSettings();
        private List<DictionaryFile> _dictionaries = new List<DictionaryFile>();
        private string _language = "en-US";
        /// <summary>
        /// Null whenever no session is open; OpenSession tests it to decide whether to open one.
        /// </summary>
        private SsceSid _session;

        public event EventHandler Changed;
        public event EventHandler WordAdded;

        /// <summary>
        /// The engine's licence key. This build holds none, so 0 (no key) is returned and the
        /// engine refuses to open sessions.
        /// </summary>
        public static uint GetSsceLicenseKey() => 0;

        /// <summary>
        /// Maps a language tag such as "en-US" to the engine's numeric language id (its LCID).
        /// </summary>
        public static int GetSsceLanguageId(string langId)
        {
            // A null or empty tag falls back to "en-US"; a tag CultureInfo does not know throws
            // CultureNotFoundException.
            return CultureInfo.GetCultureInfo(string.IsNullOrEmpty(langId) ? "en-US" : langId).LCID;
        }

        public static SpellcheckEngineException CreateSpellcheckException(int errorCode, string message = null)
        {
            // Without a message the exception carries only the code and no formatted text.
            return new SpellcheckEngineException(errorCode, message == null ? null : $"Spellcheck Engine Error: {errorCode}, {message}");
        }

        public string Language
        {
            set
            {
                lock (_sync)
                {
                    // Closing the session matters because OpenSession compiles text lexicons for
                    // _language, so the new language takes effect on the next check.
                    _language = value;
                    CloseSession();
                }
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// When set, each misspelling found by CheckText carries its suggestions.
        /// </summary>
        public bool ProvideSuggestions { get; set; } = true;

        public List<string> GetSuggestions(string word)
        {
            lock (_sync)
            {
                var sid = OpenSession();
                var suggestions = SpellingCheckerEngine.Suggest(sid, word, MaxSuggestions);
                // A null list is read as a dead session, unlike CheckText, which turns a null into
                // an empty list.
                if (suggestions == null) throw CreateSpellcheckException(SpellingCheckerEngine.InvalidSessionError);
                return suggestions.ToList();
            }
        }

        public List<CheckResult> CheckAllText(string text, IEnumerable<string> ignoreList, Dictionary<string, string> changeList)
        {
            // Copied once so a lazy sequence is not enumerated again on every CheckText call.
            var ignored = ignoreList?.ToList();
            var results = new List<CheckResult>();
            // Each call resumes just past the last finding; a misspelling "teh" at 4 resumes at 7.
            // Change-list hits also advance, because the text itself is never edited here.
            for (var result = CheckText(text, ignored, changeList, 0);
                 result.Status != CheckResultStatus.EndOfFile;
                 result = CheckText(text, ignored, changeList, result.Position + result.Word.Length))
            {
                results.Add(result);
            }
            return results;
        }

        /// <summary>
        /// Returns the first finding at or after startIndex: a change-list hit (AutoCorrect, with its
        /// Replacement), a doubled word (DoubleWord) or a misspelling (Misspelled); EndOfFile when
        /// the rest of the text holds none. The editor's spellcheck loops read these under their own
        /// names (ChangeAll, Double, Repeated, Done, Success...), which are the same values.
        /// </summary>
        public CheckResult CheckText(string text, IEnumerable<string> ignoreList, Dictionary<string, string> changeList = null, int startIndex = 0)
        {
            lock (_sync)
            {
                var sid = OpenSession();
                var ignored = new HashSet<string>(ignoreList ?? Enumerable.Empty<string>(), StringComparer.Ordinal);
                Match previous = null;
                // Matching starts at startIndex; a start equal to text.Length simply finds
                // nothing. previous is updated even when a word is skipped through continue,
                // because the iterator still runs.
                for (var match = WordPattern.Match(text, startIndex); match.Success; previous = match, match = match.NextMatch())
                {
                    var word = match.Value;
                    var result = new CheckResult { Word = word, Position = match.Index };
                    // The caller's changeList is consulted first, so its replacement wins over
                    // _changeAll. These hits are reported before the ignore lists are tested.
                    if ((changeList != null && changeList.TryGetValue(word, out var replacement)) || _changeAll.TryGetValue(word, out replacement))
                    {
                        result.Status = CheckResultStatus.AutoCorrect;
                        result.Replacement = replacement;
                        return result;
                    }
                    // Only words matched within this call count, compared case-insensitively, with
                    // nothing but whitespace between them: "The the" is doubled at the second
                    // word, while "the, the" is not.
                    if (_settings.ReportDoubledWords && previous != null
                        && string.Equals(previous.Value, word, StringComparison.OrdinalIgnoreCase)
                        && string.IsNullOrWhiteSpace(text.Substring(previous.Index + previous.Length, match.Index - previous.Index - previous.Length)))
                    {
                        result.Status = CheckResultStatus.DoubleWord;
                        return result;
                    }
                    // Ignored and skipped words never reach the engine, but they can still be
                    // reported as change-list hits or doubled words above.
                    if (ignored.Contains(word) || _ignoreAll.Contains(word) || IsSkipped(word))
                    {
                        continue;
                    }
                    var code = SpellingCheckerEngine.CheckWord(sid, word, _settings.CaseSensitive);
                    // The engine's result is negative on an error, zero for a correct word and
                    // positive for a misspelling.
                    if (code < 0) throw CreateSpellcheckException(code);
                    if (code == 0)
                    {
                        continue;
                    }
                    result.Status = CheckResultStatus.Misspelled;
                    // A misspelling's Replacement is the word itself until the user chooses
                    // otherwise.
                    result.Replacement = word;
                    if (ProvideSuggestions)
                    {
                        result.Suggestions = SpellingCheckerEngine.Suggest(sid, word, MaxSuggestions)?.ToList() ?? new List<string>();
                    }
                    return result;
                }
                // The empty Word keeps Position + Word.Length at text.Length, which ends the
                // CheckAllText loop.
                return new CheckResult { Word = string.Empty, Position = text.Length, Status = CheckResultStatus.EndOfFile };
            }
        }

        public void AddToUserDictionary(string word)
        {
            lock (_sync)
            {
                // The word goes to the file chosen by UserDictionaryPath, and the session closes
                // so the next check reads the file again.
                File.AppendAllLines(UserDictionaryPath(), new[] { word }, Encoding.UTF8);
                CloseSession();
            }
            WordAdded?.Invoke(this, EventArgs.Empty);
        }

        public void RemoveFromUserDictionary(string word)
        {
            lock (_sync)
            {
                var path = UserDictionaryPath();
                // Only lines whose trimmed text equals the word exactly are dropped; a tabbed
                // "word<TAB>Type:other" line never matches.
                File.WriteAllLines(path, File.ReadAllLines(path, Encoding.UTF8).Where(l => l.Trim() != word), Encoding.UTF8);
                CloseSession();
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void AddToChangeAll(string word, string word2)
        {
            // An existing mapping for word is overwritten. The session stays open because this
            // list is read on each check.
            lock (_sync) _changeAll[word] = word2;
        }

        public void RemoveFromChangeAll(string word)
        {
            lock (_sync) _changeAll.Remove(word);
        }

        public void ResetChangeAll()
        {
            lock (_sync) _changeAll.Clear();
        }

        public void AddToIgnoreAll(string word)
        {
            lock (_sync) _ignoreAll.Add(word);
        }

        public void RemoveFromIgnoreAll(string word)
        {
            lock (_sync) _ignoreAll.Remove(word);
        }

        /// <summary>
        /// Closes the session and its dictionaries; the next check opens them again.
        /// </summary>
        public void Restart()
        {
            lock (_sync) CloseSession();
        }

        /// <summary>
        /// One entry per line: a plain word is an Ignore entry (accepted as spelled); "word&lt;TAB&gt;Type:other"
        /// holds the other entry types.
        /// </summary>
        public IEnumerable<DictionaryEntry> GetDictionaryWords(string dictionaryPath)
        {
            // Blank lines are skipped, and each line is trimmed and split on the first field
            // separated by a tab.
            return File.ReadAllLines(dictionaryPath, Encoding.UTF8)
                .Where(l => !string.IsNullOrWhiteSpace(l))
                .Select(l => l.Trim().Split('\t'))
                .Select(p =>
                {
                    var entry = new DictionaryEntry { Word = p[0], Type = DictionaryEntryType.Ignore };
                    // The split allows at most two parts, so a replacement may itself contain
                    // colons.
                    var rest = p.Length > 1 ? p[1].Split(new[] { ':' }, 2) : null;
                    // An unparsable type leaves the entry as Ignore with no Replacement.
                    if (rest != null && Enum.TryParse(rest[0], out DictionaryEntryType type))
                    {
                        entry.Type = type;
                        entry.Replacement = rest.Length > 1 ? rest[1] : null;
                    }
                    return entry;
                })
                .ToList();
        }

        public void SetDictionaryWords(string dictionaryPath, IEnumerable<DictionaryEntry> words)
        {
            // Ignore entries are written as plain words and the rest in the tabbed form, matching
            // what GetDictionaryWords reads back.
            File.WriteAllLines(dictionaryPath,
                words.Select(e => e.Type == DictionaryEntryType.Ignore ? e.Word : $"{e.Word}\t{e.Type}:{e.Replacement}"),
                Encoding.UTF8);
            Restart();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public SpellcheckSettings GetSettings()
        {
            // Copies in both directions, so callers never share the live settings object.
            lock (_sync) return new SpellcheckSettings(_settings);
        }

        public void SetSettings(SpellcheckSettings settings)
        {
            lock (_sync) _settings = new SpellcheckSettings(settings);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerable<DictionaryFile> GetDictionaries()
        {
            lock (_sync) return _dictionaries.ToArray();
        }

        public void SetDictionaries(IEnumerable<DictionaryFile> dictionaries)
        {
            lock (_sync)
            {
                // The caller's sequence is copied, so later changes to it do not reach the
                // spellchecker.
                _dictionaries = dictionaries.ToList();
                CloseSession();
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void AddDictionary(DictionaryFile dictionary)
        {
            lock (_sync)
            {
                _dictionaries.Add(dictionary);
                CloseSession();
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            // After disposal the object still works, since the next check opens a new session.
            Restart();
        }

        /// <summary>
        /// Opens the session and the active dictionaries on first use; without a licence key the
        /// engine refuses and SsceSid throws SpellcheckEngineException.
        /// </summary>
        private short OpenSession()
        {
            // An open session is reused; opening is lazy and happens only once until CloseSession.
            if (_session != null) return _session.Id;
            _session = new SsceSid();
            try
            {
                foreach (var dictionary in _dictionaries.Where(d => d.IsActive))
                {
                    var path = dictionary.FilePath;
                    // Files not ending in ".clx" (compared without regard to case) are compiled
                    // first, and the holder stays in _opened so its compiled file lasts as long as
                    // the lexicon reading it.
                    if (!string.Equals(Path.GetExtension(path), CompiledDictionaryExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        var compiled = new CachedJitCompiledDictionary(path, _language);
                        _opened.Add(compiled);
                        path = compiled.CompiledFile;
                    }
                    _opened.Add(new SsceLex(_session.Id, path));
                }
            }
            catch
            {
                // A partial open is fully released and _session is nulled, so the next call tries
                // again from scratch.
                CloseSession();
                throw;
            }
            return _session.Id;
        }

        /// <summary>
        /// Callers must hold _sync; every caller shown does.
        /// </summary>
        private void CloseSession()
        {
            // Lexicons close before the compiled files they read are deleted, and before the session.
            for (var i = _opened.Count - 1; i >= 0; i--)
            {
                _opened[i].Dispose();
            }
            _opened.Clear();
            _session?.Dispose();
            _session = null;
        }

        private string UserDictionaryPath()
        {
            // The default user dictionary wins; otherwise the first user dictionary in the list is
            // used.
            var dictionary = _dictionaries.FirstOrDefault(d => d.IsUserDefaultDictionary)
                ?? _dictionaries.FirstOrDefault(d => d.IsUserDictionary)
                ?? throw new SpellcheckEngineException("No user dictionary is set.");
            return dictionary.FilePath;
        }

        private bool IsSkipped(string word)
        {
            // Each rule is guarded by its setting: "123" is a number, "NASA" is all caps (a single
            // "A" is not), any word starting in upper case is capitalized, and "abCd" is mixed
            // case. word[0] is safe because matches are never empty.
            return (_settings.IgnoreNumbers && word.All(char.IsDigit))
                || (_settings.IgnoreWordsWithDigits && word.Any(char.IsDigit))
                || (_settings.IgnoreWordsInAllCaps && word.Length > 1 && word.Any(char.IsLetter) && !word.Any(char.IsLower))
                || (_settings.IgnoreCapitalizedWords && char.IsUpper(word[0]))
                || (_settings.IgnoreMixedCaseWords && word.Skip(1).Any(char.IsUpper) && word.Any(char.IsLower));
        }
    }
}
