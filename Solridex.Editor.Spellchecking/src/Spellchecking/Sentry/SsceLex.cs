/*
 * Opens a dictionary inside an engine session and closes it on Dispose, throwing if the engine
 * returns a negative lexicon id. The explicit short cast yields that id.
 */
using System;
using Solridex.Editor.Spellchecking.Sentry;

namespace Solridex.Editor.Spellchecking.Spellchecking.Sentry
{
    internal class SsceLex : IDisposable
    {
        private short _sid;

        public short Id { get; private set; }

        public SsceLex(short sid, string path)
        {
            this._sid = sid;

            this.Id = SpellingCheckerEngine.OpenLex(this._sid, path, -1);
            if (this.Id <= -1)
            {
                throw SentrySpellchecker.CreateSpellcheckException(this.Id, "dictionary: " + path);
            }
        }

        public static explicit operator short(SsceLex lex)
        {
            return lex.Id;
        }

        public void Dispose()
        {
            if (this.Id > -1)
            {
                SpellingCheckerEngine.CloseLex(this._sid, this.Id);
                // Resetting to -1 makes repeated Dispose calls do nothing.
                this.Id = -1;
            }
        }
    }
}
