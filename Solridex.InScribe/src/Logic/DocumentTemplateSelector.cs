/*
 * Picks the most specific template for a document type, user and location. A candidate whose user
 * and location both equal the arguments wins at once. Otherwise a null user or location on a
 * candidate acts as a wildcard.
 */
using Solridex.InScribe.Subsystems.Database.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solridex.InScribe.Logic
{
    public static class DocumentTemplateSelector
    {
        public static ClientUserDocumentTemplate FindMatch(IEnumerable<ClientUserDocumentTemplate> candidates,
            Uri documentType, Uri user, Uri location)
        {
            if (null == documentType)
            {
                return null;
            }

            ClientUserDocumentTemplate bestCandidate = null;

            // Only templates of the requested document type take part. Uri equality compares
            // values, not references.
            foreach (ClientUserDocumentTemplate candidate in candidates.Where(i => i.DocumentType == documentType))
            {
                Uri candidateUser = candidate.User;
                Uri candidateLocation = candidate.Location;
                if (user == candidateUser && location == candidateLocation)
                {
                    return candidate;
                }

                bool isNoUser = candidateUser == null;
                bool isNoLocation = candidateLocation == null;
                if ((isNoUser || candidateUser == user) &&
                    (isNoLocation || candidateLocation == location))
                {
                    // Preference order: a user-specific match replaces the current best, with the
                    // last one winning. A location-only match replaces a best that has no user.
                    // Given user U and location L, candidates (null,null), (null,L), (U,null) end
                    // with (U,null).
                    if (bestCandidate == null)
                    {
                        bestCandidate = candidate;
                    }
                    else if (!isNoUser)
                    {
                        bestCandidate = candidate;
                    }
                    else if (!isNoLocation && bestCandidate.User == null)
                    {
                        bestCandidate = candidate;
                    }
                }
            }

            return bestCandidate;
        }
    }
}
