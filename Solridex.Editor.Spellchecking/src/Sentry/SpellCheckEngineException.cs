/*
 * Carries the numeric engine error code. The message-only constructor uses -1, and a missing
 * message becomes "Spellcheck Engine Error: <code>".
 */
using System;

namespace Solridex.Editor.Spellchecking.Sentry
{
    public class SpellcheckEngineException : Exception
    {
        public int ErrorCode { get; private set; }

        public SpellcheckEngineException(int errorCode, string message = null) : base(message ?? $"Spellcheck Engine Error: {errorCode}")
        {
            this.ErrorCode = errorCode;
        }

        public SpellcheckEngineException(string message) : base(message)
        {
            this.ErrorCode = -1;
        }
    }
}
