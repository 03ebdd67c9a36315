/*
 * Represents an author resource through its Id and name fields, and exposes five Uri properties
 * that are worked out on demand. AuthorURL converts Id directly with ToLocationUri. The other four
 * first ask TrainingModelUriFactory for a related resource Id built from this Id, then convert
 * that. Each result is cached in its own private field on first read, so Id should be assigned
 * before any of them is read. Assigning a property stores the given value in place of the derived
 * one.
 */
using System;


using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class Author
    {
        public System.Uri Id { get; set; }

        /// <summary>
        /// These are the cache fields for the derived URLs, and null marks a value not yet
        /// computed. Setting a property to null makes the next read derive it again from the
        /// current Id.
        /// </summary>
        private System.Uri _AuthorURL = null;
        private System.Uri _AuthorSettingsURL = null;
        private System.Uri _AssociatesURL = null;
        private System.Uri _AuthenticatorsURL = null;
        private System.Uri _DictationTemplatesURL = null;

        public string FirstName { get; set; }

        public string FullName { get; set; }

        public string LastName { get; set; }

        public System.Uri AuthorURL
        {
            get
            {
                if (_AuthorURL is null)
                    _AuthorURL = Id.ToLocationUri();
                return _AuthorURL;
            }
            set => _AuthorURL = value;
        }

        public System.Uri AuthorSettingsURL
        {
            get
            {
                if (_AuthorSettingsURL is null)
                    _AuthorSettingsURL = TrainingModelUriFactory.GetAuthorSettingsId(this.Id).ToLocationUri();
                return _AuthorSettingsURL;
            }
            set => _AuthorSettingsURL = value;
        }

        public System.Uri AssociatesURL
        {
            get
            {
                if (_AssociatesURL is null)
                    _AssociatesURL = TrainingModelUriFactory.GetAuthorAssociatesId(this.Id).ToLocationUri();
                return _AssociatesURL;
            }
            set => _AssociatesURL = value;
        }

        public System.Uri AuthenticatorsURL
        {
            get
            {
                if (_AuthenticatorsURL is null)
                    _AuthenticatorsURL = TrainingModelUriFactory.GetAuthorAuthenticatorsId(this.Id).ToLocationUri();
                return _AuthenticatorsURL;
            }
            set => _AuthenticatorsURL = value;
        }

        public System.Uri DictationTemplatesURL
        {
            get
            {
                if (_DictationTemplatesURL is null)
                    _DictationTemplatesURL = TrainingModelUriFactory.GetAuthorDictationTemplatesId(this.Id).ToLocationUri();
                return _DictationTemplatesURL;
            }
            set => _DictationTemplatesURL = value;
        }

        /// <summary>
        /// Client is declared as a public field rather than a property, unlike the other public
        /// members of this class.
        /// </summary>
        public System.Uri Client;

    }

}
