using System.Collections.Generic;
using System.Linq;
using Solridex.GrammarCheck;

namespace Solridex.InScribe.Subsystems.GrammarError
{
    /// <summary>
    /// Keeps, for each session, the grammar findings of the paragraphs checked in it.
    /// </summary>
    public class GrammarErrorSubsystem
    {
        private readonly Dictionary<Session.Session, List<GrammarError>> grammarErrors = new Dictionary<Session.Session, List<GrammarError>>();

        /// <summary>Keeps the findings of one checked paragraph for the session.</summary>
        public void AddGrammarErrors(Session.Session session, string paragraph, IEnumerable<GrammarFinding> findings)
        {
            if (!grammarErrors.TryGetValue(session, out var errors))
            {
                grammarErrors[session] = errors = new List<GrammarError>();
            }
            errors.AddRange(findings.Select(i => new GrammarError(paragraph, i.Offset, i.Length, i.Message)));
        }

        /// <summary>The session's findings, in the order they were found.</summary>
        public List<GrammarError> GetUnignoredGrammarErrors(Session.Session session)
        {
            return grammarErrors.GetValueOrDefault(session)?.ToList() ?? new List<GrammarError>();
        }
    }
}
