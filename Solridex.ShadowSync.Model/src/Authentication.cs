/*
 * Records one authentication: a name, Uri references to the authorizer and authenticator, an
 * Attestation, and an optional signing timestamp.
 */
using System;

namespace Solridex.ShadowSync.Model
{
    public class Authentication
    {
        public string? Name { get; set; }

        public Uri? Authorizer { get; set; }
        public Uri? Authenticator { get; set; }

        public Attestation? Attestation { get; set; }

        public DateTimeOffset? DateSigned { get; set; }
    }
}
