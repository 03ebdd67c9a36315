/*
 * Wraps the keys read from, or written to, the JSON keys member.
 */
using System.Collections.Generic;

namespace Solridex.OAuth2.Jwk
{
    public class JwkDataList
    {
        public JwkDataList() { }

        public List<JwkData> Keys { get; set; }
    }
}
