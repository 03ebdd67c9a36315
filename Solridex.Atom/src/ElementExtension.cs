/*
 * Describes an extra named, namespaced element with a string value to add to a document.
 */
namespace Solridex.Atom;

public class ElementExtension
{
    public ElementExtension()
    {

    }

    public ElementExtension(string localName, string ns, object value)
    {
        LocalName = localName;
        Namespace = ns;
        // Stores the value's ToString result, so a null value stays null.
        Value = value != null ? value.ToString() : null;
    }

    public string Namespace { get; set; }
    public string LocalName { get; set; }
    public string Value { get; set; }
}
