/*
 * Describes a document type by code, name, signature requirement, and client and header
 * configuration links, with two addresses derived lazily from Id. Its own address is Id converted
 * directly. The settings address comes from TrainingModelUriFactory.GetDocumentTypeSettingsId.
 * Both are cached on first read, so set Id before reading them or reset them to null.
 */
using Solridex.InScribe.TrainingProxy.Extensions;

namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class DocumentType
    {
        private Uri? _DocumentTypeURL;
        private Uri? _DocumentTypeSettingsURL;

        public Uri? Id { get; set; }
        public string? Code { get; set; }
        public string? Name { get; set; }
        /// <summary>
        /// DocumentTypeSettings also has a RequiresAdditionalSignature property. The two are
        /// separate properties, and nothing here keeps them equal.
        /// </summary>
        public bool? RequiresAdditionalSignature { get; set; }

        public Uri? DocumentTypeURL
        {
            get
            {
                if (_DocumentTypeURL == null)
                {
                    _DocumentTypeURL = Id!.ToLocationUri();
                }
                return _DocumentTypeURL;
            }
            set
            {
                _DocumentTypeURL = value!;
            }
        }

        public Uri? Client { get; set; }
        public Uri? HeaderConfiguration { get; set; }

        public Uri? DocumentTypeSettingsURL
        {
            get
            {
                if (_DocumentTypeSettingsURL == null)
                {
                    _DocumentTypeSettingsURL = TrainingModelUriFactory.GetDocumentTypeSettingsId(Id!).ToLocationUri();
                }
                return _DocumentTypeSettingsURL;
            }
            set
            {
                _DocumentTypeSettingsURL = value!;
            }
        }
    }
}
