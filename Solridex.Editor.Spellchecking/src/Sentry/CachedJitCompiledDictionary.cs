/*
 * Compiles a plain word-list dictionary into a uniquely named .clx file in the temp folder when
 * constructed, and deletes that file when disposed or finalized. The constructor walks the engine
 * through license key, character set, session id, CompressLexInit, CompressLexFile and
 * CompressLexEnd, and calls CompressLexAbort if compression fails. On a -19 result with no
 * two-word lines in the source, it keeps dropping the reported line and recompressing a trimmed
 * copy until the engine accepts it or no words remain.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using Solridex.Editor.Spellchecking.Spellchecking.Sentry;

namespace Solridex.Editor.Spellchecking.Sentry
{
    /// <summary>
    /// Copies an uncompiled dictionary to temp
    /// and compiles it as we go.
    /// 
    /// NOTE: Spellchecker must be initialized
    /// before calling the constructor for
    /// this type.
    /// </summary>
    internal class CachedJitCompiledDictionary : IDisposable
    {
        /// <summary>
        /// Set once Done runs, so deletion is attempted only once across Dispose and the finalizer.
        /// </summary>
        private bool _deleted;
        private string _sourceFile;
        private string _compiledFile;
        /// <summary>
        /// Matches a line holding exactly two whitespace-separated tokens, such as "colour color",
        /// but not "colour" or "a b c".
        /// </summary>
        private static readonly Regex RE_HAS_SPACES = new Regex(@"^\s*\S+\s+\S+\s*$", RegexOptions.Singleline);

        public string SourceFile => _sourceFile;
        public string CompiledFile => _compiledFile;
        public string LangId { get; private set; }

        /// <summary>
        /// False after release, and also if the compiled file has been removed from disk some other
        /// way.
        /// </summary>
        public bool IsAlive => !_deleted && File.Exists(_compiledFile);

        public CachedJitCompiledDictionary(string sourceFile, string langId)
        {
            _sourceFile = Path.GetFullPath(sourceFile);
            // For a source named "en.tlx" this gives "<temp>\en-<32 uppercase hex digits>.clx", so
            // instances built from the same source get separate files.
            _compiledFile = Path.Combine(
                Path.GetTempPath(),
                Path.GetFileNameWithoutExtension(_sourceFile) + "-" + Guid.NewGuid().ToString("N").ToUpperInvariant() + ".clx"
            );
            this.LangId = langId;


            SpellingCheckerEngine.SetKey(SentrySpellchecker.GetSsceLicenseKey());
            SpellingCheckerEngine.SetCharSet(1);
            var sid = SpellingCheckerEngine.GetSid();
            // A negative value is an engine error code and is raised as SpellcheckEngineException.
            if (sid < 0) throw new SpellcheckEngineException(sid);

            uint failLine = 0;
            var result = SpellingCheckerEngine.CompressLexInit(sid, _compiledFile, null, SentrySpellchecker.GetSsceLanguageId(this.LangId), ref failLine);
            if (result < 0)
            {
                throw new SpellcheckEngineException(result);
            }

            // Failures from here on abort the open compression before rethrowing, while an Init
            // failure above throws without an abort.
            try
            {
                result = SpellingCheckerEngine.CompressLexFile(sid, _sourceFile, ref failLine);
                // Handle override entries that are ignored if there is no space AND no entry in the body
                if (result == -19)
                {
                    var encoding = System.Text.Encoding.GetEncoding("iso-8859-1");
                    var srcLines = File.ReadAllLines(_sourceFile, encoding).ToList();
                    // The retry runs only when no line has exactly two tokens.
                    if (!srcLines.Any(w => RE_HAS_SPACES.IsMatch(w)))
                    {
                        // Try removing the failed entry
                        while (true)
                        {
                            int iFailLine = (int)failLine;
                            iFailLine--;
                            if (iFailLine < 0 || iFailLine > srcLines.Count) break;
                            srcLines.RemoveAt(iFailLine);

                            // The trimmed, non-blank words become both the next temp input and the
                            // list that the next failLine indexes into.
                            var allWords = srcLines
                                .Select(w => w.Trim())
                                .Where(w => !string.IsNullOrWhiteSpace(w))
                                .ToArray()
                            ;
                            srcLines = allWords.ToList();
                            if (!allWords.Any()) break;

                            var tmpInp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                            File.WriteAllLines(tmpInp, allWords, encoding);
                            failLine = 0;
                            result = SpellingCheckerEngine.CompressLexFile(sid, tmpInp, ref failLine);
                            File.Delete(tmpInp);
                            // Any result other than -19 ends the loop, and a negative one is then
                            // thrown below.
                            if (result != -19) break;
                        }
                    }
                }
                if (result < 0) throw new SpellcheckEngineException(result);

                SpellingCheckerEngine.CompressLexEnd(sid);
            }
            catch
            {
                SpellingCheckerEngine.CompressLexAbort(sid);
                throw;
            }
        }


        /// <summary>
        /// The flag is set before the delete, so a delete that throws is not retried by later
        /// calls.
        /// </summary>
        private void Done()
        {
            if (_deleted) return;
            _deleted = true;
            if (File.Exists(_compiledFile))
            {
                File.Delete(_compiledFile);
            }
        }

        public void Dispose()
        {
            Done();
            GC.SuppressFinalize(this);
        }

        ~CachedJitCompiledDictionary()
        {
            Done();
        }

    }
}
