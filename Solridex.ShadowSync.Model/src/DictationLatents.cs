/*
 * Wraps a nullable list of LatentInformation entries for a dictation.
 */
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
    public class DictationLatents
    {
        public List<LatentInformation>? Latents { get; set; }
    }
}
