/*
 * A user within a client, with a Uri Id, a structured name, client code, dictation id, user name,
 * login and a scheduling resource Uri.
 */
namespace Solridex.ShadowSync.Model
{
    public class ClientUser
    {
        public Uri? Id { get; set; }
        public NameConstruct? Name { get; set; }
        public string? ClientCode { get; set; }
        public string? DictationId { get; set; }
        public string? UserName { get; set; }
        public Uri? WorklistSchedulingResource { get; set; }
        public string? UserLogin { get; set; }
    }
}
