/*
 * Opens an engine session after setting the license key and closes it on Dispose, throwing when
 * the engine returns a negative session id. Casting to short yields the id.
 */
using System;
using Solridex.Editor.Spellchecking.Sentry;

namespace Solridex.Editor.Spellchecking.Spellchecking.Sentry
{
    internal class SsceSid : IDisposable
    {
        public short Id { get; private set; }

        public SsceSid()
        {
            SpellingCheckerEngine.SetKey(SentrySpellchecker.GetSsceLicenseKey());
            this.Id = SpellingCheckerEngine.OpenSession();
            if (this.Id <= -1)
            {
                throw SentrySpellchecker.CreateSpellcheckException(this.Id);
            }
        }

        public static explicit operator short(SsceSid sid)
        {
            return sid.Id;
        }

        public void Dispose()
        {
            if (this.Id > -1)
            {
                SpellingCheckerEngine.CloseSession(this.Id);
                // Resetting to -1 makes a second Dispose skip CloseSession.
                this.Id = -1;
            }
        }
    }
}
