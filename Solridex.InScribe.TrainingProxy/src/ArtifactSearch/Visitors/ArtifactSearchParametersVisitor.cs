/*
 * Collects the values entered for search header fields into one ArtifactSearchParameters object. A
 * caller applies the visitor to each field in turn. Each Visit overload picks a shared data
 * visitor by the field's property, uses it to convert the IData, stores the result on
 * SearchParameters and returns it. HasCriteria records whether the gathered parameters can be
 * used: it is null until the first field is visited, becomes true on a supported property, and
 * stays false from the first unsupported field or property onward. SearchParameters and
 * HasCriteria are only meaningful after every field has been visited.
 */
using System;
using System.Diagnostics;
using Solridex.Model.HeaderConfiguration.DataVisitors;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.TrainingProxy.ArtifactSearch.Visitors
{
    /// <summary>
    /// Keeps state across calls, so one instance serves exactly one search. Each Visit returns the
    /// converted value, or null when the field is rejected.
    /// </summary>
    internal class ArtifactSearchParametersVisitor : IFieldVisitor<object, IData>
    {
        /// <summary>
        /// These hold the shared singleton converters that turn an IData into the typed value each
        /// search property expects. The visitor keeps references to them rather than creating its
        /// own.
        /// </summary>
        private readonly DateDataVisitor dateDataVisitor;
        private readonly IntegerDataVisitor integerDataVisitor;
        private readonly MomentDataVisitor momentDataVisitor;
        private readonly StringDataVisitor stringDataVisitor;
        private readonly TraceSource traceSource;
        private readonly UriDataVisitor uriDataVisitor;
        /// <summary>
        /// This backs HasCriteria, and null here means no field has been visited yet.
        /// </summary>
        private bool? _HasCriteria;

        /// <summary>
        /// The client id is put on the new parameters at once, so Client is set even if no field is
        /// ever visited.
        /// </summary>
        public ArtifactSearchParametersVisitor(Uri clientId, TraceSource traceSource)
        {
            this.traceSource = traceSource;
            dateDataVisitor = DateDataVisitor.Instance;
            stringDataVisitor = StringDataVisitor.Instance;
            integerDataVisitor = IntegerDataVisitor.Instance;
            momentDataVisitor = MomentDataVisitor.Instance;

            uriDataVisitor = UriDataVisitor.Instance;
            SearchParameters = new ArtifactSearchParameters
            {
                Client = clientId
            };
        }

        public bool? HasCriteria
        {
            get => _HasCriteria;
            // Writes only while the current value is null or true, so once false, later writes are
            // ignored. For example, FirstName sets true, a HeaderField then sets false, and a
            // following LastName leaves it false.
            private set
            {
                if (_HasCriteria.GetValueOrDefault(true))
                {
                    _HasCriteria = value;
                }
            }
        }

        public ArtifactSearchParameters SearchParameters { get; }

        public object Visit(PatientField field, IData data)
        {
            object retval;

            // Every supported case stores the converted value even when it is null and still sets
            // HasCriteria to true. An empty field therefore counts as a criterion, except for
            // AppointmentDate below.
            switch (field.Property)
            {
                case PatientFieldProperty.Birthdate:
                {
                    var patientBirthDate = data.ApplyVisitor(dateDataVisitor);
                    SearchParameters.Birthdate = patientBirthDate;
                    HasCriteria = true;
                    retval = patientBirthDate;
                    break;
                }

                case PatientFieldProperty.FirstName:
                {
                    var patientFirstName = data.ApplyVisitor(stringDataVisitor);
                    SearchParameters.FirstName = patientFirstName;
                    HasCriteria = true;
                    retval = patientFirstName;
                    break;
                }

                case PatientFieldProperty.LastName:
                {
                    var patientLastName = data.ApplyVisitor(stringDataVisitor);
                    SearchParameters.LastName = patientLastName;
                    HasCriteria = true;
                    retval = patientLastName;
                    break;
                }

                case PatientFieldProperty.Gender:
                {
                    var patientGender = data.ApplyVisitor(stringDataVisitor);
                    SearchParameters.Gender = patientGender;
                    HasCriteria = true;
                    retval = patientGender;
                    break;
                }

                case PatientFieldProperty.Id:
                {
                    var patientId = data.ApplyVisitor(stringDataVisitor);
                    SearchParameters.PatientID = patientId;
                    HasCriteria = true;
                    retval = patientId;
                    break;
                }

                // Unlike the other cases, a null date leaves both PatientAppointmentDate and
                // HasCriteria untouched, so an empty appointment date adds no criterion. A
                // non-null value is unwrapped with a cast before it is stored.
                case PatientFieldProperty.AppointmentDate:
                {
                    var patientAppointmentDate = data.ApplyVisitor(dateDataVisitor);
                    if (patientAppointmentDate != null)
                    {
                        SearchParameters.PatientAppointmentDate = (DateTime) patientAppointmentDate;
                        HasCriteria = true;
                    }

                    retval = patientAppointmentDate;
                    break;
                }

                case PatientFieldProperty.FullName:
                {
                    var result = data.ApplyVisitor(stringDataVisitor);
                    SearchParameters.Fullname = result;
                    HasCriteria = true;
                    retval = result;
                    break;
                }

                // Properties without a case here, such as AppointmentTime, which the
                // results visitor does handle, make the whole search unusable rather than being
                // ignored.
                default:
                    traceSource.TraceEvent(TraceEventType.Warning, 0,
                        "PatientField not implemented for search parameter: {0}", field.Property);
                    HasCriteria = false;
                    retval = null;
                    break;
            }

            return retval;
        }

        public object Visit(PatientVisitField field, IData data)
        {
            object retval;

            // Patient-visit properties map to the Appointment-prefixed parameters, which keeps
            // them apart from the patient and order properties with the same names. For example,
            // AppointmentDate here fills AppointmentAppointmentDate, not PatientAppointmentDate.
            switch (field.Property)
            {
                case PatientVisitFieldProperty.SchedulingResource:
                {
                    // The scheduling resource is converted as a URI, not as text.
                    var result = data.ApplyVisitor(uriDataVisitor);
                    SearchParameters.SchedulingResourceUser = result;
                    HasCriteria = true;
                    retval = result;
                    break;
                }

                case PatientVisitFieldProperty.AppointmentDate:
                {
                    var appointmentAppointmentDate = data.ApplyVisitor(dateDataVisitor);
                    // This appointment date is stored even when null, unlike the patient
                    // AppointmentDate case.
                    SearchParameters.AppointmentAppointmentDate = appointmentAppointmentDate;
                    HasCriteria = true;
                    retval = appointmentAppointmentDate;
                    break;
                }

                case PatientVisitFieldProperty.OrderNumber:
                {
                    var result = data.ApplyVisitor(stringDataVisitor);
                    SearchParameters.AppointmentOrderNumber = result;
                    HasCriteria = true;
                    retval = result;
                    break;
                }

                case PatientVisitFieldProperty.AccountNumber:
                {
                    var result = data.ApplyVisitor(stringDataVisitor);
                    SearchParameters.AppointmentAccountNumber = result;
                    HasCriteria = true;
                    retval = result;
                    break;
                }

                case PatientVisitFieldProperty.AdmissionDate:
                {
                    var result = data.ApplyVisitor(dateDataVisitor);
                    SearchParameters.AppointmentAdmissionDate = result;
                    HasCriteria = true;
                    retval = result;
                    break;
                }

                case PatientVisitFieldProperty.PatientAge:
                {
                    // Age is taken as an integer entered by the user, whereas the results visitor
                    // works it out from the birthdate and the appointment date.
                    var patientAge = data.ApplyVisitor(integerDataVisitor);
                    SearchParameters.Age = patientAge;
                    HasCriteria = true;
                    retval = patientAge;
                    break;
                }

                // As in the patient overload, any other property rejects the whole search.
                // Examples are AppointmentTime or ClientLocationName, which the results visitor
                // can still display.
                default:
                    traceSource.TraceEvent(TraceEventType.Warning, 0,
                        "PatientVisitField not implemented for search parameter: {0}", field.Property);
                    HasCriteria = false;
                    retval = null;
                    break;
            }

            return retval;
        }

        public object Visit(OrderField field, IData data)
        {
            object retval;

            // Only order number, accession number and observed date are searchable. Description,
            // OrderingPhysician and OrderStatus, which appear in results, fall to the default and
            // disqualify the search.
            switch (field.Property)
            {
                case OrderFieldProperty.OrderNumber:
                {
                    var result = data.ApplyVisitor(stringDataVisitor);
                    SearchParameters.OrderOrderNumber = result;
                    HasCriteria = true;
                    retval = result;
                    break;
                }

                case OrderFieldProperty.AccessionNumber:
                {
                    var result = data.ApplyVisitor(stringDataVisitor);
                    SearchParameters.OrderAccessionNumber = result;
                    HasCriteria = true;
                    retval = result;
                    break;
                }

                case OrderFieldProperty.DateObserved:
                {
                    var result = data.ApplyVisitor(dateDataVisitor);
                    SearchParameters.OrderDateObserved = result;
                    HasCriteria = true;
                    retval = result;
                    break;
                }

                default:
                    traceSource.TraceEvent(TraceEventType.Warning, 0,
                        "OrderField not implemented for search parameter: {0}", field.Property);
                    HasCriteria = false;
                    retval = null;
                    break;
            }

            return retval;
        }

        public object Visit(HeaderField field, IData data)
        {
            // Header fields are rejected whatever their property, so including even one makes
            // HasCriteria false for the whole search.
            traceSource.TraceEvent(TraceEventType.Warning, 0,
                "Header field not permitted as a search parameter: {0}", field.Property);
            HasCriteria = false;
            return null;
        }

        public object Visit(UnknownField field, IData data)
        {
            // The warning names the field by its Source and Attribute. The field is rejected the
            // same way as a header field.
            traceSource.TraceEvent(TraceEventType.Warning, 0,
                "UnknownField attempted for search parameter: {0}.{1}", field.Source,
                field.Attribute);
            HasCriteria = false;
            return null;
        }
    }
}
