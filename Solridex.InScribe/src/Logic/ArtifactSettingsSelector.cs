/*
 * Decides artifact search and display behaviour from pool settings, search settings and, for one
 * check, the user's QA level. Where pool settings exist and hold a value, that value overrides the
 * search settings; otherwise the search setting applies, and a missing value means false. The
 * async check instead reads a per-document-type flag from the caching subsystem.
 */
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings.Entities;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Job;

namespace Solridex.InScribe.Logic
{
    public static class ArtifactSettingsSelector
    {
        public static bool ShouldApplyFirstPatientVisitArtifact(
            PoolSettings poolSettings, SearchSettings searchSettings)
        {
            // Null-coalescing order decides the result. A null pool object or pool value falls
            // back to the search setting, and a null search setting gives false. With the pool
            // value false and the search setting true, the result is false; with no pool settings,
            // the result is true. searchSettings must be non-null whenever the pool value does not
            // decide.
            return poolSettings?.AlwaysLoadFirstPatientVisitArtifact ?? searchSettings.AutoLoadFirstAppointment ?? false;

        }

        public static bool ShouldShowSinglePatientRelatedArtifact(PoolSettings poolSettings, SearchSettings searchSettings)
        {
            return poolSettings?.AlwaysShowSinglePatientRelatedArtifact ?? searchSettings.ShowSinglePatientRelatedArtifacts ?? false;
        }

        public static bool ShouldShowSinglePatientArtifact(PoolSettings poolSettings, SearchSettings searchSettings)
        {
            return poolSettings?.AlwaysShowSinglePatientArtifact ?? searchSettings.ShowSinglePatientForPartialMatch ?? false;
        }

        public static bool ShouldShowSinglePatientArtifactFromAuthorListing(
            PoolSettings poolSettings, SearchSettings searchSettings)
        {
            return poolSettings?.AlwaysShowSinglePatientArtifactFromAuthorListing ?? searchSettings.ShowSinglePatientArtifactFromAuthorListing ?? false;
        }

        public static bool ShouldSearchForPatientRelatedArtifactsOnLoad(
            PoolSettings poolSettings, SearchSettings searchSettings, Session session, DatabaseSubsystem databaseSubsystem)
        {
            if (poolSettings?.AlwaysSearchForPatientRelatedArtifactsOnLoad != null)
            {
                return poolSettings.AlwaysSearchForPatientRelatedArtifactsOnLoad.Value;
            }

            // Without settings for the session's user, no QA level is known, so the search is off.
            if (!databaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out CompanyUserSettings companyUserSettings))
            {
                return false;
            }

            // A QA level that maps to no status URI also turns the search off.
            if (!ServiceProxy.QALevelStatusUri.TryGetQALevelStatusUri(companyUserSettings.QALevel, out System.Uri qaLevelUri))
            {
                return false;
            }

            // The transcription level and the QA levels (1–5 and outsourced QA) each read their
            // own search setting. Any other status URI falls through to false.
            switch (qaLevelUri.ToString())
            {
                case "http://atom.solridex.com/QALevelStatus/Transcription":
                    return searchSettings.SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel ?? false;
                case "http://atom.solridex.com/QALevelStatus/QALevel1":
                case "http://atom.solridex.com/QALevelStatus/QALevel2":
                case "http://atom.solridex.com/QALevelStatus/QALevel3":
                case "http://atom.solridex.com/QALevelStatus/QALevel4":
                case "http://atom.solridex.com/QALevelStatus/QALevel5":
                case "http://atom.solridex.com/QALevelStatus/OutsourceQA":
                    return searchSettings.SearchForPatientRelatedArtifactsOnLoadAtQALevel ?? false;
            }

            return false;
        }

        public static async Task<bool> ShouldApplyAllArtifactFieldsAsync(System.Uri documentType, CachingSubsystem cachingSubsystem, DatabaseSubsystem databaseSubsystem, CancellationToken cancellationToken)
        {
            // The lookup is skipped for a null document type. A type the database does not know
            // gives false without reaching the cache.
            if (documentType == null ||
                !databaseSubsystem.TryGetClientDocumentType(documentType, out ClientDocumentType clientDocumentType))
            {
                return false;
            }

            // Cancellation through the token propagates from this call rather than producing
            // false.
            var clientDocumentTypeSettingsEntity = await cachingSubsystem.GetClientDocumentTypeSettingsAsync(clientDocumentType, cancellationToken);

            return clientDocumentTypeSettingsEntity.UpdateAllArtifactFieldsOnApply ?? false;
        }
    }
}
