/*
 * Reads the values of configured header fields out of one artifact search result row and wraps
 * each one as FieldData. Each Visit overload picks the patient, patient-visit or order part of the
 * row and selects the member that matches the field's property. It then passes that member to the
 * FieldDataFactory method for its type. A missing part of the row yields FieldData holding null
 * rather than an exception. Patient-visit fields also resolve the visit's location against the
 * supplied location list. Unmapped properties, header fields and unknown fields produce a trace
 * warning and a null return, which callers must handle.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Solridex.Core;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.InScribe.TrainingProxy.Fields;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.TrainingProxy.ArtifactSearch.Visitors
{
    /// <summary>
    /// Unlike the parameters visitor, this takes no IData, since every value comes from the row
    /// given at construction. Showing another row needs a new instance.
    /// </summary>
    public class ArtifactSearchResultsVisitor : IFieldVisitor<FieldData>
    {
        private readonly ArtifactSearchRow artifactSearchRow;
        /// <summary>
        /// Used to turn a visit's Location and Client pair into a Location entity. It is scanned
        /// linearly on every patient-visit field visited.
        /// </summary>
        private readonly List<Location> locations;
        private readonly TraceSource traceSource;


        public ArtifactSearchResultsVisitor(ArtifactSearchRow artifactRow, List<Location> locations, TraceSource traceSource)
        {
            this.traceSource = traceSource;
            artifactSearchRow = artifactRow;
            this.locations = locations;
        }

        public FieldData Visit(PatientField field)
        {
            // Patient may be null, and each case reads it through ?. so a missing patient gives
            // FieldData with a null value.
            var patient = artifactSearchRow.Patient;

            switch (field.Property)
            {
                case PatientFieldProperty.Birthdate:
                    return FieldDataFactory.CreateDateFieldData(field, patient?.Birthdate);

                case PatientFieldProperty.FirstName:
                    return FieldDataFactory.CreateTextFieldData(field, patient?.FirstName);

                case PatientFieldProperty.Gender:
                    return FieldDataFactory.CreateTextFieldData(field, patient?.Gender);

                case PatientFieldProperty.Id:
                    return FieldDataFactory.CreateTextFieldData(field, patient?.Code);

                case PatientFieldProperty.LastName:
                    return FieldDataFactory.CreateTextFieldData(field, patient?.LastName);

                case PatientFieldProperty.AppointmentDate:
                    return FieldDataFactory.CreateDateFieldData(field, patient?.AppointmentDate);

                case PatientFieldProperty.FullName:
                    return FieldDataFactory.CreateTextFieldData(field, patient?.FullName);

                case PatientFieldProperty.AppointmentTime:
                    // Passes the same patient AppointmentDate value as the AppointmentDate case,
                    // but to the time factory instead of the date factory.
                    return FieldDataFactory.CreateTimeFieldData(field, patient?.AppointmentDate);

                default:
                    traceSource.TraceEvent(TraceEventType.Warning, 0,
                        @"PatientField not implemented for search results: {0}", field.Property);
                    return null;
            }
        }

        public FieldData Visit(PatientVisitField field)
        {
            var patient = artifactSearchRow.Patient;
            var visit = artifactSearchRow.PatientVisit;
            // The lookup runs only when the visit has both a Location and a Client, and it matches
            // on Id and Client together. It runs on every call, even for properties that don't use
            // it. With no match, FirstOrDefault yields null, and ClientLocationId and
            // ClientLocationName get null data.
            var location = visit != null && visit.Location != null && visit.Client != null
                ? locations.FirstOrDefault(l => l.Id == visit.Location && l.Client == visit.Client)
                : null;

            switch (field.Property)
            {
                case PatientVisitFieldProperty.AppointmentDateAndTime:
                    // The three appointment properties all read visit.AppointmentDate and differ
                    // only in which factory method wraps it.
                    return FieldDataFactory.CreateMomentFieldData(field, visit?.AppointmentDate);

                case PatientVisitFieldProperty.AppointmentDate:
                    return FieldDataFactory.CreateDateFieldData(field, visit?.AppointmentDate);

                case PatientVisitFieldProperty.AppointmentTime:
                    return FieldDataFactory.CreateTimeFieldData(field, visit?.AppointmentDate);

                case PatientVisitFieldProperty.OrderNumber:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.OrderNumber);

                case PatientVisitFieldProperty.UserField1:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.UserField1);

                case PatientVisitFieldProperty.UserField2:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.UserField2);

                case PatientVisitFieldProperty.UserField3:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.UserField3);

                case PatientVisitFieldProperty.UserField4:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.UserField4);

                case PatientVisitFieldProperty.UserField5:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.UserField5);

                case PatientVisitFieldProperty.Description:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.Description);

                case PatientVisitFieldProperty.ClientLocationId:
                    // This reports the matched Location's LocationId, not the visit.Location value
                    // that was used to find it.
                    return FieldDataFactory.CreateIntegerFieldData(field, location?.LocationId);

                case PatientVisitFieldProperty.ClientLocationName:
                    return FieldDataFactory.CreateTextFieldData(field, location?.Name);

                case PatientVisitFieldProperty.AccountNumber:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.AccountNumber);

                case PatientVisitFieldProperty.ReferringPhysician:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.ReferringPhysician);

                case PatientVisitFieldProperty.AttendingPhysician:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.AttendingPhysician);

                case PatientVisitFieldProperty.ConsultingPhysician:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.ConsultingPhysician);

                case PatientVisitFieldProperty.AdmittingPhysician:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.AdmittingPhysician);

                case PatientVisitFieldProperty.Floor:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.Floor);

                case PatientVisitFieldProperty.Bed:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.Bed);

                case PatientVisitFieldProperty.AdmissionDate:
                    return FieldDataFactory.CreateDateFieldData(field, visit?.AdmitDate);

                case PatientVisitFieldProperty.DischargeDate:
                    return FieldDataFactory.CreateDateFieldData(field, visit?.DischargeDate);

                case PatientVisitFieldProperty.PatientClass:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.PatientClass);

                case PatientVisitFieldProperty.PatientType:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.PatientType);

                case PatientVisitFieldProperty.PrimaryCarePhysician:
                    return FieldDataFactory.CreateTextFieldData(field, visit?.PrimaryCarePhysician);

                case PatientVisitFieldProperty.PatientAge:
                    // Age is computed from the visit's appointment date and the patient's
                    // birthdate with DateMath.YearsSince, so it is tied to the appointment rather
                    // than the current date. If either date is missing, the field gets null data
                    // instead.
                    var patientVisit = visit?.AppointmentDate;
                    var patientBirthDate = patient?.Birthdate;
                    return patientVisit.HasValue && patientBirthDate.HasValue
                        ? FieldDataFactory.CreateIntegerFieldData(field, DateMath.YearsSince(patientVisit.Value, patientBirthDate.Value))
                        : FieldDataFactory.CreateIntegerFieldData(field, null);

                default:
                    traceSource.TraceEvent(TraceEventType.Warning, 0,
                        @"PatientVisitField not implemented for search results: {0}", field.Property);
                    return null;
            }
        }

        public FieldData Visit(OrderField field)
        {
            // The row's PatientOrder may be null. OrderStatus exposes the status code as text.
            var patientOrder = artifactSearchRow.PatientOrder;

            switch (field.Property)
            {
                case OrderFieldProperty.OrderNumber:
                    return FieldDataFactory.CreateTextFieldData(field, patientOrder?.OrderNumber);

                case OrderFieldProperty.Description:
                    return FieldDataFactory.CreateTextFieldData(field, patientOrder?.Description);

                case OrderFieldProperty.OrderingPhysician:
                    return FieldDataFactory.CreateTextFieldData(field, patientOrder?.OrderingPhysician);

                case OrderFieldProperty.OrderStatus:
                    return FieldDataFactory.CreateTextFieldData(field, patientOrder?.OrderStatusCode);

                case OrderFieldProperty.AccessionNumber:
                    return FieldDataFactory.CreateTextFieldData(field, patientOrder?.AccessionNumber);

                case OrderFieldProperty.DateObserved:
                    return FieldDataFactory.CreateDateFieldData(field, patientOrder?.DateObserved);

                default:
                    traceSource.TraceEvent(TraceEventType.Warning, 0,
                        @"OrderField not implemented for search results: {0}", field.Property);
                    return null;
            }
        }

        /// <summary>
        /// This is implemented explicitly, so this overload and the next can only be reached
        /// through an IFieldVisitor&lt;FieldData&gt; reference. Both reject the field with a
        /// warning and return null.
        /// </summary>
        FieldData IFieldVisitor<FieldData>.Visit(HeaderField field)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0,
                @"Header field not permitted in a search result: {0}", field.Property);
            return null;
        }

        FieldData IFieldVisitor<FieldData>.Visit(UnknownField field)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0,
                @"UnknownField attempted for search result: {0}.{1}", field.Source, field.Attribute);
            return null;
        }
    }
}
