/*
 * Names a field by a Source and Attribute string pair and hands visitors a typed field object
 * built from that pair. Each ApplyVisitor call parses the pair again: Source selects one of four
 * field kinds, and Attribute must parse as that kind's property enum. Any other pair becomes an
 * UnknownField that carries the raw strings, so visitors always receive a field. Equality compares
 * both strings ordinally and case-sensitively.
 */
using Solridex.Model.HeaderConfiguration.Fields;
using System;

namespace Solridex.Model.HeaderConfiguration;

public class Field : IEquatable<Field>
{
    public string Source { get; set; }
    public string Attribute { get; set; }

    public bool Equals(Field other)
    {
        return other != null
            && string.Equals(Source, other.Source)
            && string.Equals(Attribute, other.Attribute);
    }

    public override bool Equals(object obj) => Equals(obj as Field);

    public override int GetHashCode()
    {
        // Equal fields give equal strings, so their hashes agree; pairs such as ("a.b","c") and
        // ("a","b.c") share a hash, but Equals still tells them apart.
        return string.Format("{0}.{1}", Source, Attribute).GetHashCode();
    }

    /// <summary>
    /// Returns false with a null field when Source is not a known kind or Attribute is not a member
    /// of that kind's enum.
    /// </summary>
    private bool TryParseIntoKnownField(out IField field)
    {
        // Matching is case-sensitive, so "patient" or a null Source falls through to the failure
        // path.
        switch (Source)
        {
            case "Patient":
                PatientFieldProperty patient;

                // Enum.TryParse without ignoreCase is case-sensitive and also accepts numeric
                // strings.
                if (Enum.TryParse<PatientFieldProperty>(
                    Attribute,
                    out patient))
                {
                    field = new PatientField
                    {
                        Property = patient
                    };

                    return true;
                }
                // Each break leaves the switch, reaching the shared failure path below.
                break;
            case "PatientVisit":
                PatientVisitFieldProperty visit;

                if (Enum.TryParse<PatientVisitFieldProperty>(
                    Attribute,
                    out visit))
                {
                    field = new PatientVisitField
                    {
                        Property = visit
                    };

                    return true;
                }
                break;
            case "Order":
                OrderFieldProperty order;

                if (Enum.TryParse<OrderFieldProperty>(
                    Attribute,
                    out order))
                {
                    field = new OrderField
                    {
                        Property = order
                    };

                    return true;
                }
                break;
            case "Header":
                HeaderFieldProperty header;

                if (Enum.TryParse<HeaderFieldProperty>(
                    Attribute,
                    out header))
                {
                    field = new HeaderField
                    {
                        Property = header
                    };

                    return true;
                }
                break;
        }

        // The out parameter must be assigned on every path that returns false.
        field = null;

        return false;
    }

    public T ApplyVisitor<T>(IFieldVisitor<T> visitor)
    {
        // The fallback keeps unrecognised pairs visitable instead of failing.
        if (!TryParseIntoKnownField(out IField field))
        {
            field = new UnknownField(Source, Attribute);
        }

        return field.ApplyVisitor(visitor);
    }

    public TResult ApplyVisitor<TResult, TState>(
            IFieldVisitor<TResult, TState> visitor,
            TState state)
    {
        // Same parse-or-fallback as the single-argument overload, with state passed through to the
        // visitor.
        if (!TryParseIntoKnownField(out IField field))
        {
            field = new UnknownField(Source, Attribute);
        }

        return field.ApplyVisitor(visitor, state);
    }
}
