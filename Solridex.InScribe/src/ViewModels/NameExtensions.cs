using System;
using System.Linq;

namespace Solridex.InScribe
{
    /// <summary>
    /// Builds clinician display names from name parts, and splits a patient's full name into
    /// parts. A name with neither first nor last name gives null, so callers fall back to the full
    /// name.
    /// </summary>
    public static class NameExtensions
    {
        /// <summary>"First Middle Last Suffix", or "First Middle Last, Suffix" with the comma flag.</summary>
        public static string GetClinicianFullName(string firstName, string middleName, string lastName, string suffix, bool useCommaBeforeSuffix)
        {
            if (string.IsNullOrWhiteSpace(firstName) && string.IsNullOrWhiteSpace(lastName)) return null;
            return AddSuffix(Join(" ", firstName, middleName, lastName), suffix, useCommaBeforeSuffix);
        }

        /// <summary>"Last Suffix, First Middle" (or "Last, Suffix, First Middle" with the comma flag).</summary>
        public static string GetClinicianByLastNameAndFirstName(string firstName, string middleName, string lastName, string suffix, bool useCommaBeforeSuffix)
        {
            if (string.IsNullOrWhiteSpace(firstName) && string.IsNullOrWhiteSpace(lastName)) return null;
            return Join(", ", AddSuffix(lastName?.Trim(), suffix, useCommaBeforeSuffix), Join(" ", firstName, middleName));
        }

        /// <summary>
        /// Reads the full name as "First [Middle...] Last[, Suffix]": one word is the last name,
        /// the words between the first and the last are the middle name. The flag is true when a
        /// comma-separated suffix was found, else null.
        /// </summary>
        public static void GetNameParts(this Subsystems.Job.Patient patient, out string firstName, out string middleName, out string lastName, out bool? useCommaBeforeSuffix)
        {
            string name = patient.FullName ?? string.Empty;
            useCommaBeforeSuffix = null;
            int comma = name.IndexOf(',');
            if (comma >= 0)
            {
                name = name.Substring(0, comma);
                useCommaBeforeSuffix = true;
            }
            var words = name.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            firstName = words.Length > 1 ? words[0] : null;
            lastName = words.Length > 0 ? words[words.Length - 1] : null;
            middleName = words.Length > 2 ? string.Join(" ", words.Skip(1).Take(words.Length - 2)) : null;
        }

        private static string AddSuffix(string name, string suffix, bool useCommaBeforeSuffix)
        {
            if (string.IsNullOrWhiteSpace(suffix)) return name;
            return name + (useCommaBeforeSuffix ? ", " : " ") + suffix.Trim();
        }

        private static string Join(string separator, params string[] parts)
        {
            return string.Join(separator, parts.Where(i => !string.IsNullOrWhiteSpace(i)).Select(i => i.Trim()));
        }
    }
}
