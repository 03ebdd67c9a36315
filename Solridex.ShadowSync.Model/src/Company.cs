/*
 * A company with a code, a name, an active flag and a GenAI-enabled flag.
 */
namespace Solridex.ShadowSync.Model
{
    public class Company
    {
        public string? Code { get; set; }
        public string? Name { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsGenAIEnabled { get; set; }
    }
}
