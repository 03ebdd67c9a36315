using System.Collections.Generic;
using System.Linq;
using Solridex.GrammarCheck;

namespace Solridex.InScribe.Subsystems.GrammarError
{
    /// <summary>
    /// Keeps, for each session, the grammar findings of the paragraphs checked in it and the
    /// findings the user ignored; only the findings not ignored count.
    /// </summary>
    public class GrammarErrorSubsystem
    {
        private readonly Dictionary<Session.Session, List<GrammarError>> grammarErrors = new Dictionary<Session.Session, List<GrammarError>>();
        private readonly Dictionary<Session.Session, HashSet<GrammarError>> ignoredGrammarErrors = new Dictionary<Session.Session, HashSet<GrammarError>>();

        /// <summary>Keeps the findings of one checked paragraph for the session.</summary>
        public void AddGrammarErrors(Session.Session session, string paragraph, IEnumerable<GrammarFinding> findings)
        {
            if (!grammarErrors.TryGetValue(session, out var errors))
            {
                grammarErrors[session] = errors = new List<GrammarError>();
            }
            errors.AddRange(findings.Select(i => new GrammarError(paragraph, i.Offset, i.Length, i.Message)));
        }

        /// <summary>The user ignores a finding: it no longer counts in the session.</summary>
        public void IgnoreGrammarError(Session.Session session, GrammarError grammarError)
        {
            if (!ignoredGrammarErrors.TryGetValue(session, out var ignored))
            {
                ignoredGrammarErrors[session] = ignored = new HashSet<GrammarError>();
            }
            ignored.Add(grammarError);
        }

        /// <summary>The session's findings that the user has not ignored, in the order they were found.</summary>
        public List<GrammarError> GetUnignoredGrammarErrors(Session.Session session)
        {
            var ignored = ignoredGrammarErrors.GetValueOrDefault(session) ?? new HashSet<GrammarError>();
            return grammarErrors.GetValueOrDefault(session)?.Where(i => !ignored.Contains(i)).ToList() ?? new List<GrammarError>();
        }
    }
}
