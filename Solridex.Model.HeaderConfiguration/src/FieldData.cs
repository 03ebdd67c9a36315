/*
 * Pairs a Field with its IData value. Equality treats two null members as equal and otherwise uses
 * the members' own Equals.
 */
using System;

namespace Solridex.Model.HeaderConfiguration;

public class FieldData : IEquatable<FieldData>
{
    public Field Field { get; set; }
    public IData Data { get; set; }

    public bool Equals(FieldData other)
    {
        if (other == null)
        {
            return false;
        }

        // A null member on one side only makes the instances unequal.
        bool left = (this.Field == null && other.Field == null)
            || ((this.Field != null) && this.Field.Equals(other.Field));
        bool right = (this.Data == null && other.Data == null)
            || ((this.Data != null) && this.Data.Equals(other.Data));

        return left && right;
    }
}
