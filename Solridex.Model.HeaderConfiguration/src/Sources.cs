/*
 * Names the source strings that ToField writes for patient, visit, order and header fields;
 * UnknownField may carry any other source text.
 */
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.Model.HeaderConfiguration.FieldVisitors;
using System.Collections.Concurrent;

namespace Solridex.Model.HeaderConfiguration
{
    public static class Sources
    {
        public const string Patient = "Patient";
        public const string PatientVisit = "PatientVisit";
        public const string Order = "Order";
        public const string Header = "Header";
    }
}
