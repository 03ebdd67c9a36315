/*
 * Three operators with implicit values Match 0, Minimum 1 and MaximumExclusive 2.
 */
namespace Solridex.Model.HeaderConfiguration
{
    public enum QueryParameterFieldDataOperator
    {
        Match,
        Minimum,
        MaximumExclusive
    }
}
