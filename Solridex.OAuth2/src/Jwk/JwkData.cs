/*
 * Holds one JSON Web Key as strings and string lists; JwkDataSerializer fills the named properties
 * from their own members and keeps every other member in KeyTypeParameters.
 */
using System.Collections.Generic;

namespace Solridex.OAuth2.Jwk
{
    public class JwkData
    {
        public JwkData() { }

        public string KeyType { get; set; }

        public string KeyId { get; set; }

        public string Use { get; set; }

        public string Algorithm { get; set; }

        public IReadOnlyList<string> KeyOperations { get; set; }

        public IReadOnlyList<string> CertificateChain { get; set; }

        public string CertificateThumbprintSHA1 { get; set; }

        public string CertificateThumbprintSHA256 { get; set; }

        /// <summary>
        /// Never null after construction, so the deserializer can Add to it directly.
        /// </summary>
        public Dictionary<string, string> KeyTypeParameters { get; set; } = new Dictionary<string, string>();
    }
}
