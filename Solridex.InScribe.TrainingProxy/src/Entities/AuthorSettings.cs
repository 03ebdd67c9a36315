/*
 * Holds one author's settings with nullable values, so an unset flag or timeout stays different
 * from false or zero. It also holds Uri links to the author and to the preferred transcription
 * format. AuthorSettingsURL is derived from Id on first read and cached.
 */
using System;

using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class AuthorSettings
    {
        private System.Uri _AuthorSettingsURL = null;

        public System.Uri Id { get; set; }
        /// <summary>
        /// Null means no value was supplied; this class does not fix the unit of the timeout.
        /// </summary>
        public System.Nullable<int> SessionTimeout { get; set; }
        public System.Nullable<bool> CanSaveMobilePassword { get; set; }
        public System.Nullable<bool> CanResumeMobileSession { get; set; }
        public System.Nullable<bool> CanSaveInSyncPassword { get; set; }
        public System.Nullable<bool> CanDictate { get; set; }
        public System.Nullable<bool> CanAccessSearchAll { get; set; }
        public System.Uri PreferredTranscriptionFormat { get; set; }
        public System.Nullable<bool> RequiresAdditionalSignature { get; set; }

        public System.Uri Author { get; set; }


        public System.Uri AuthorSettingsURL
        {
            get
            {
                if (_AuthorSettingsURL is null)
                    _AuthorSettingsURL = Id.ToLocationUri();
                return _AuthorSettingsURL;
            }
            set => _AuthorSettingsURL = value;
        }

    }

}
