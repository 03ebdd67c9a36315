/*
 * Models an Atom text value. PlainText wraps a string, and implicit conversions let a string be
 * assigned wherever a Text or PlainText is expected.
 */
namespace Solridex.Atom;

/// <summary>
/// Represents the atom:text construct.  See http://atompub.org/rfc4287.html#rfc.section.3.1
/// </summary>
public abstract class Text
{
    public static implicit operator Text(string text)
    {
        return new PlainText(text);
    }
}

public class PlainText : Text
{
    public PlainText(string text)
    {
        this.Text = text;
    }

    public string Text { get; set; }

    public static implicit operator PlainText(string text)
    {
        return new PlainText(text);
    }

    public override string ToString()
    {
        return this.Text;
    }
}
