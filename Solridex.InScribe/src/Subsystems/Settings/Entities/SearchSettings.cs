/*
 * Holds patient search options as nullable flags. The constructor sets five of them to false.
 * ShowSinglePatientArtifactFromAuthorListing is backed by a field left null, and its first read
 * derives a value from the obsolete AutoLoadFirstPatientFromDictatorListing and caches it.
 */
using System;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class SearchSettings
    {
        private bool? _ShowSinglePatientArtifactFromAuthorListing;


        public SearchSettings()
        {
            ShowSinglePatientRelatedArtifacts = false;
            ShowSinglePatientForPartialMatch = false;
            AutoLoadFirstAppointment = false;
            _ShowSinglePatientArtifactFromAuthorListing = null;
            SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel = false;
            SearchForPatientRelatedArtifactsOnLoadAtQALevel = false;
        }


        public bool? ShowSinglePatientRelatedArtifacts { get; set; }

        public bool? ShowSinglePatientForPartialMatch { get; set; }

        public bool? AutoLoadFirstAppointment { get; set; }

        public bool? SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel { get; set; }

        public bool? SearchForPatientRelatedArtifactsOnLoadAtQALevel { get; set; }

        public bool? ShowSinglePatientArtifactFromAuthorListing
        {
            get
            {
                if (!_ShowSinglePatientArtifactFromAuthorListing.HasValue)
                {
                    // Inverts the obsolete flag and treats null as false. Obsolete true gives
                    // false, while obsolete false or null gives true. The result is stored in the
                    // field, so later changes to the obsolete flag no longer affect it.
                    _ShowSinglePatientArtifactFromAuthorListing = !(AutoLoadFirstPatientFromDictatorListing ?? false);
                }
                return _ShowSinglePatientArtifactFromAuthorListing;
            }
            set
            {
                // Assigning null clears the cached value, so the next read derives it again from
                // the obsolete flag.
                _ShowSinglePatientArtifactFromAuthorListing = value;
            }
        }

        /// <summary>
        /// Replaced with ShowSinglePatientArtifactFromAuthorListing
        /// </summary>
        [Obsolete("Replaced with ShowSinglePatientArtifactFromAuthorListing")]
        public bool? AutoLoadFirstPatientFromDictatorListing { get; set; }
    }
}
