/*
 * Holds a client's settings as nullable flags, so an unset flag is different from false. It also
 * holds the preferred transcription format and the owning client as Uris. ClientSettingsURL is
 * derived from Id on first read and cached.
 */
using System;


using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class ClientSettings
    {
        private System.Uri _ClientSettingsURL = null;
        public System.Uri Id { get; set; }
        /// <summary>
        /// These share names with the AuthorSettings flags, but the two classes store them
        /// separately, and nothing here combines them.
        /// </summary>
        public System.Nullable<bool> CanSaveMobilePassword { get; set; }
        public System.Nullable<bool> CanSaveInSyncPassword { get; set; }
        public System.Uri PreferredTranscriptionFormat { get; set; }
        public System.Nullable<bool> UseProblemList { get; set; }
        public System.Nullable<bool> IsBenchmarkKBEnabled { get; set; }
        public System.Nullable<bool> ShowCommentOnCopy { get; set; }

        public System.Uri Client { get; set; }

        public System.Uri ClientSettingsURL
        {
            get
            {
                if (_ClientSettingsURL is null)
                    _ClientSettingsURL = Id.ToLocationUri();
                return _ClientSettingsURL;
            }
            set => _ClientSettingsURL = value;
        }

    }

}
