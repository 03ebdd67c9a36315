/*
 * Names a document author; Unknown is one shared instance with the name Unknown.
 */
namespace Solridex.Atom;

public class Person
{
    public static readonly Person Unknown = new Person("Unknown");

    public Person()
    {
    }

    public Person(string name)
    {
        Name = name;
    }

    public string Name { get; set; }
}
