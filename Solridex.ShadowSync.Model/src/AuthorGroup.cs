/*
 * An author group with a Uri id, a name and a description.
 */
namespace Solridex.ShadowSync.Model
{
    public class AuthorGroup
    {
        public Uri? Id { get; set; }

        public string? Name { get; set; }

        public string? Description { get; set; }
    }
}
