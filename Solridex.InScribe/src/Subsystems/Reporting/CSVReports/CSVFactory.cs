namespace Solridex.InScribe.Subsystems.Reporting.CSVReports
{
    /// <summary>
    /// Builds quoted CSV fields. Every field is wrapped in double quotes, so embedded commas and
    /// line breaks stay inside one field; callers pass prependComma=false only for the first field
    /// of a row.
    /// </summary>
    public static class CSVFactory
    {
        /// <summary>
        /// A null value becomes an empty quoted field, so the column count of a row never changes.
        /// </summary>
        private static string EmptyField(bool prependComma)
        {
            return $"{(prependComma ? "," : "")}\"\"";
        }

        /// <summary>
        /// Processes a string field for CSV output, optionally prepending a comma.
        /// </summary>
        /// <param name="s">The string value.</param>
        /// <param name="prependComma">Whether to prepend a comma before the field.</param>
        /// <returns>A CSV-safe string for the field.</returns>
        public static string ProcessField(string s, bool prependComma)
        {
            if (s != null)
            {
                // Embedded quotes are doubled as CSV requires: the value a"b is written as "a""b".
                string outString = s.Replace("\"", "\"\"");
                return $"{(prependComma ? "," : "")}\"{outString}\"";
            }
            else
            {
                return EmptyField(prependComma);
            }
        }

        /// <summary>
        /// Processes a nullable value field for CSV output, optionally prepending a comma.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="n">The value to process.</param>
        /// <param name="stringFormat">Optional format string for the value.</param>
        /// <param name="prependComma">Whether to prepend a comma before the field.</param>
        /// <returns>A CSV-safe string for the field.</returns>
        public static string? ProcessField<T>(T? n, string? stringFormat, bool prependComma)
        {
            if (n != null)
            {
                if (stringFormat != null)
                {
                    // The format string is applied with the current culture, so decimal separators
                    // follow the machine's settings.
                    string outStr = string.Format(stringFormat, n);
                    return ProcessField(outStr, prependComma);
                }
                else
                {
                    // With no format, the value's own ToString is used. Either way the result
                    // passes through the string overload, so it is quoted and escaped the same
                    // way.
                    return ProcessField(n.ToString(), prependComma);
                }
            }
            else
            {
                return EmptyField(prependComma);
            }
        }

        /// <summary>
        /// Processes a nullable value field for CSV output, optionally prepending a comma.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="n">The value to process.</param>
        /// <param name="prependComma">Whether to prepend a comma before the field.</param>
        /// <returns>A CSV-safe string for the field.</returns>
        public static string? ProcessField<T>(T? n, bool prependComma)
        {
            // The type argument is given explicitly so this call binds to the generic overload and
            // not the string one.
            return ProcessField<T>(n, null, prependComma);
        }
    }
}
