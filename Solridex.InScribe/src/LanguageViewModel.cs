/*
 * Describes a language for display by its code, its name and a package URI.
 */
using System;

namespace Solridex.InScribe;

public class LanguageViewModel
{
    public string Code { get; set; }

    public string Name { get; set; }

    public Uri Package { get; set; }
}
