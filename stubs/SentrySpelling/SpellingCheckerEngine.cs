// Stands in for the Sentry spelling engine's native API (not served): sessions, lexicons kept as
// plain word lists, checking a word, suggestions and compressing a word list into a lexicon file.
// The engine needs a licence key before it opens a session. This stand-in holds no key list to
// verify a key against, so it accepts none: every session request is refused as unlicensed.
using System.Text;

namespace Solridex.Editor.Spellchecking.Sentry;

public static class SpellingCheckerEngine
{
    public const short GeneralError = -1;
    public const short InvalidSessionError = -2;
    public const short FileOpenError = -3;
    public const short InvalidWordError = -19;
    public const short UnlicensedError = -21;
    /// <summary>CheckWord result for a word that no open lexicon holds.</summary>
    public const short MisspelledWord = 1;
    public const int MaxWordLength = 63;

    private sealed class Session
    {
        public readonly Dictionary<short, HashSet<string>> Lexicons = new();
        public short NextLexId;
        public SortedSet<string> Compressing;
        public string CompressTarget;
    }

    private static readonly object Sync = new();
    private static readonly Dictionary<short, Session> Sessions = new();
    private static short _nextSessionId;
    private static short _defaultSessionId = -1;
    private static bool _licensed;
    private static Encoding _encoding = Encoding.UTF8;

    public static void SetKey(uint key)
    {
        // No key can be verified here, so any key (and the absence of one) leaves the engine unlicensed.
        lock (Sync) _licensed = false;
    }

    /// <summary>1 selects ISO-8859-1 for lexicon files; anything else UTF-8.</summary>
    public static void SetCharSet(int charSet)
    {
        lock (Sync) _encoding = charSet == 1 ? Encoding.Latin1 : Encoding.UTF8;
    }

    public static short OpenSession()
    {
        lock (Sync)
        {
            if (!_licensed) return UnlicensedError;
            var id = _nextSessionId++;
            Sessions[id] = new Session();
            return id;
        }
    }

    /// <summary>The shared session, opened on first use.</summary>
    public static short GetSid()
    {
        lock (Sync)
        {
            if (_defaultSessionId >= 0) return _defaultSessionId;
            var id = OpenSession();
            if (id >= 0) _defaultSessionId = id;
            return id;
        }
    }

    public static short CloseSession(short sid)
    {
        lock (Sync) return Sessions.Remove(sid) ? (short)0 : InvalidSessionError;
    }

    public static short OpenLex(short sid, string path, int memoryBudget)
    {
        lock (Sync)
        {
            if (!Sessions.TryGetValue(sid, out var session)) return InvalidSessionError;
            if (!File.Exists(path)) return FileOpenError;
            // The first token of each line is the word; a second token (an override) is not kept.
            var words = File.ReadLines(path, _encoding)
                .Select(l => l.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries))
                .Where(t => t.Length > 0)
                .Select(t => t[0]);
            var id = session.NextLexId++;
            session.Lexicons[id] = new HashSet<string>(words, StringComparer.Ordinal);
            return id;
        }
    }

    public static short CloseLex(short sid, short lexId)
    {
        lock (Sync)
        {
            if (!Sessions.TryGetValue(sid, out var session)) return InvalidSessionError;
            return session.Lexicons.Remove(lexId) ? (short)0 : GeneralError;
        }
    }

    /// <summary>Returns 0 when an open lexicon holds the word, MisspelledWord when none does.</summary>
    public static short CheckWord(short sid, string word, bool caseSensitive)
    {
        lock (Sync)
        {
            if (!Sessions.TryGetValue(sid, out var session)) return InvalidSessionError;
            var comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var found = session.Lexicons.Values.Any(l => l.Contains(word) || !caseSensitive && l.Any(w => string.Equals(w, word, comparison)));
            return found ? (short)0 : MisspelledWord;
        }
    }

    /// <summary>Lexicon words within two edits of the word, closest first; null for a bad session.</summary>
    public static string[] Suggest(short sid, string word, int maxCount)
    {
        lock (Sync)
        {
            if (!Sessions.TryGetValue(sid, out var session)) return null;
            return session.Lexicons.Values.SelectMany(l => l).Distinct()
                .Select(w => (w, d: Distance(word.ToLowerInvariant(), w.ToLowerInvariant())))
                .Where(x => x.d <= 2)
                .OrderBy(x => x.d).ThenBy(x => x.w, StringComparer.Ordinal)
                .Take(maxCount).Select(x => x.w).ToArray();
        }
    }

    public static short CompressLexInit(short sid, string outputFile, string suffixFile, int languageId, ref uint failLine)
    {
        lock (Sync)
        {
            if (!Sessions.TryGetValue(sid, out var session)) return InvalidSessionError;
            failLine = 0;
            session.Compressing = new SortedSet<string>(StringComparer.Ordinal);
            session.CompressTarget = outputFile;
            return 0;
        }
    }

    /// <summary>
    /// Adds a word list to the lexicon being built. A line whose word is longer than MaxWordLength
    /// is rejected with InvalidWordError and its 1-based number in failLine; nothing of that file is kept.
    /// </summary>
    public static short CompressLexFile(short sid, string inputFile, ref uint failLine)
    {
        lock (Sync)
        {
            if (!Sessions.TryGetValue(sid, out var session) || session.Compressing == null) return InvalidSessionError;
            if (!File.Exists(inputFile)) return FileOpenError;
            var words = new List<string>();
            uint lineNumber = 0;
            foreach (var line in File.ReadLines(inputFile, _encoding))
            {
                lineNumber++;
                var tokens = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0) continue;
                if (tokens[0].Length > MaxWordLength)
                {
                    failLine = lineNumber;
                    return InvalidWordError;
                }
                words.Add(line.Trim());
            }
            session.Compressing.UnionWith(words);
            return 0;
        }
    }

    public static short CompressLexEnd(short sid)
    {
        lock (Sync)
        {
            if (!Sessions.TryGetValue(sid, out var session) || session.Compressing == null) return InvalidSessionError;
            File.WriteAllLines(session.CompressTarget, session.Compressing, _encoding);
            session.Compressing = null;
            return 0;
        }
    }

    public static short CompressLexAbort(short sid)
    {
        lock (Sync)
        {
            if (!Sessions.TryGetValue(sid, out var session)) return InvalidSessionError;
            session.Compressing = null;
            if (session.CompressTarget != null && File.Exists(session.CompressTarget)) File.Delete(session.CompressTarget);
            return 0;
        }
    }

    private static int Distance(string a, string b)
    {
        var row = Enumerable.Range(0, b.Length + 1).ToArray();
        for (var i = 1; i <= a.Length; i++)
        {
            var diagonal = row[0];
            row[0] = i;
            for (var j = 1; j <= b.Length; j++)
            {
                var above = row[j];
                row[j] = Math.Min(Math.Min(row[j] + 1, row[j - 1] + 1), diagonal + (a[i - 1] == b[j - 1] ? 0 : 1));
                diagonal = above;
            }
        }
        return row[b.Length];
    }
}
