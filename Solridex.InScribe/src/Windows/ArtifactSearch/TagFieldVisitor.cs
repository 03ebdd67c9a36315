/*
 * Builds a "Source.Attribute" tag for any field kind. Each Visit first converts the field to its
 * general Field form, so the tag depends only on that form's Source and Attribute.
 */
using System;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.ArtifactSearch;

public class TagFieldVisitor : IFieldVisitor<string>
{
    /// <summary>
    /// A source X with attribute Y gives "X.Y"; a null part becomes empty, as in "X.".
    /// </summary>
    public string GetTag(Field field)
    {
        return $"{field.Source}.{field.Attribute}";
    }

    public string Visit(OrderField field)
    {
        return GetTag(field.ToField());
    }

    public string Visit(HeaderField field)
    {
        return GetTag(field.ToField());
    }

    public string Visit(UnknownField field)
    {
        return GetTag(field.ToField());
    }

    public string Visit(PatientVisitField field)
    {
        return GetTag(field.ToField());
    }

    public string Visit(PatientField field)
    {
        return GetTag(field.ToField());
    }
}
