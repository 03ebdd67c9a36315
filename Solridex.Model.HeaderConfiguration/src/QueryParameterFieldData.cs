/*
 * Extends field data with an optional operator, left null when unset.
 */
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.Model.HeaderConfiguration;

public class QueryParameterFieldData : FieldData
{
    public QueryParameterFieldDataOperator? Operator { get; set; }
}
