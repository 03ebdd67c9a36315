namespace Solridex.Model.HeaderConfiguration
{
    /// <summary>
    /// Enumeration of field data types
    /// </summary>
    public enum FieldDataType
    {
        /// <summary>
        /// Free text format
        /// </summary>
        Text = 0,
        /// <summary>
        /// Integer
        /// </summary>
        Integer = 1,
        /// <summary>
        /// Date only
        /// </summary>
        Date = 2,
        /// <summary>
        /// Time only
        /// </summary>
        Time = 3,
        /// <summary>
        /// Date and Time
        /// </summary>
        Moment = 4,
        /// <summary>
        /// Uniform Resource Identifier
        /// </summary>
        Uri = 5,
        /// <summary>
        /// Personal name format
        /// </summary>
        Name = 6,
    }
}
