/*
 * Identifies one patient-visit attribute by a PatientVisitFieldProperty value. It gives value
 * equality, a hash code consistent with that equality, visitor dispatch and conversion to a Field
 * whose Source is PatientVisit. The static members hold one ready-made instance for each enum
 * member, named after it and declared in the same order. Several names also occur in other field
 * kinds, such as OrderNumber, Description, AppointmentDate and URI, but instances of different
 * kinds never compare equal and produce different tags.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.Fields
{
    public class PatientVisitField : IField, IEquatable<PatientVisitField>
    {
        /// <summary>
        /// This is the only state, and equality, hashing and ToField all derive from it, so
        /// changing it after the object is stored in a hash set or dictionary leaves the object
        /// under a stale hash.
        /// </summary>
        public PatientVisitFieldProperty Property { get; set; }

        /// <summary>
        /// Calls the IFieldVisitor overload for PatientVisitField, so a visitor handles this kind
        /// without type checks.
        /// </summary>
        public T ApplyVisitor<T>(IFieldVisitor<T> visitor) => visitor.Visit(this);
        /// <summary>
        /// Passes state untouched to the matching two-argument overload.
        /// </summary>
        public TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state) => visitor.Visit(this, state);
        /// <summary>
        /// Compares Property alone; a null other makes other?.Property null, which never equals a
        /// set enum value, so the result is false.
        /// </summary>
        public bool Equals(PatientVisitField other) => other?.Property == Property;
        /// <summary>
        /// The as cast yields null for any other type, so PatientVisitField.OrderNumber never
        /// equals OrderField.OrderNumber or an UnknownField built from the same text.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as PatientVisitField);
        /// <summary>
        /// Hashes the full type name plus the member name, for example
        /// Solridex.Model.HeaderConfiguration.Fields.PatientVisitField.Bed, so equal instances
        /// share a hash.
        /// </summary>
        public override int GetHashCode() => String.Format("{0}.{1}", typeof(PatientVisitField).FullName, Property).GetHashCode();
        /// <summary>
        /// Builds a new Field on each call with Source "PatientVisit" and the enum name, so
        /// AppointmentDateAndTime becomes PatientVisit.AppointmentDateAndTime.
        /// </summary>
        public Field ToField() => new Field { Source = Sources.PatientVisit, Attribute = Property.ToString() };

        /// <summary>
        /// readonly fixes only these references; Property remains settable, so a change made
        /// through a shared instance is seen by every holder.
        /// </summary>
        public static readonly PatientVisitField AccountNumber = new PatientVisitField { Property = PatientVisitFieldProperty.AccountNumber };
        public static readonly PatientVisitField AdmissionDate = new PatientVisitField { Property = PatientVisitFieldProperty.AdmissionDate };
        public static readonly PatientVisitField AdmittingPhysician = new PatientVisitField { Property = PatientVisitFieldProperty.AdmittingPhysician };
        public static readonly PatientVisitField AdmittingPhysicianName = new PatientVisitField { Property = PatientVisitFieldProperty.AdmittingPhysicianName };
        /// <summary>
        /// Distinct from PatientField.AppointmentDate: the tags are PatientVisit.AppointmentDate
        /// versus Patient.AppointmentDate, and Equals between them is false.
        /// </summary>
        public static readonly PatientVisitField AppointmentDate = new PatientVisitField { Property = PatientVisitFieldProperty.AppointmentDate };
        public static readonly PatientVisitField AppointmentDateAndTime = new PatientVisitField { Property= PatientVisitFieldProperty.AppointmentDateAndTime };
        public static readonly PatientVisitField AppointmentTime = new PatientVisitField { Property = PatientVisitFieldProperty.AppointmentTime };
        public static readonly PatientVisitField AttendingPhysician = new PatientVisitField { Property = PatientVisitFieldProperty.AttendingPhysician };
        public static readonly PatientVisitField AttendingPhysicianName = new PatientVisitField { Property = PatientVisitFieldProperty.AttendingPhysicianName };
        public static readonly PatientVisitField Bed = new PatientVisitField { Property = PatientVisitFieldProperty.Bed };
        public static readonly PatientVisitField Room = new PatientVisitField { Property = PatientVisitFieldProperty.Room };
        public static readonly PatientVisitField Facility = new PatientVisitField { Property = PatientVisitFieldProperty.Facility };
        public static readonly PatientVisitField PatientLocation = new PatientVisitField { Property = PatientVisitFieldProperty.PatientLocation };
        public static readonly PatientVisitField AppointmentStatusId = new PatientVisitField { Property = PatientVisitFieldProperty.AppointmentStatusId };
        public static readonly PatientVisitField AppointmentClientCode = new PatientVisitField { Property = PatientVisitFieldProperty.AppointmentClientCode };
        public static readonly PatientVisitField ClientLocationURI = new PatientVisitField { Property = PatientVisitFieldProperty.ClientLocationURI };
        public static readonly PatientVisitField ClientLocationId = new PatientVisitField { Property = PatientVisitFieldProperty.ClientLocationId };
        public static readonly PatientVisitField ClientLocationName = new PatientVisitField { Property = PatientVisitFieldProperty.ClientLocationName };
        public static readonly PatientVisitField ConsultingPhysician = new PatientVisitField { Property = PatientVisitFieldProperty.ConsultingPhysician };
        public static readonly PatientVisitField ConsultingPhysicianName = new PatientVisitField { Property = PatientVisitFieldProperty.ConsultingPhysicianName };
        public static readonly PatientVisitField Description = new PatientVisitField { Property = PatientVisitFieldProperty.Description };
        public static readonly PatientVisitField DischargeDate = new PatientVisitField { Property = PatientVisitFieldProperty.DischargeDate };
        public static readonly PatientVisitField Floor = new PatientVisitField { Property = PatientVisitFieldProperty.Floor };
        /// <summary>
        /// Converts to PatientVisit.OrderNumber, not Order.OrderNumber as OrderField.OrderNumber
        /// does, so the two tags never collide.
        /// </summary>
        public static readonly PatientVisitField OrderNumber = new PatientVisitField { Property = PatientVisitFieldProperty.OrderNumber };
        public static readonly PatientVisitField PatientAge = new PatientVisitField { Property = PatientVisitFieldProperty.PatientAge };
        public static readonly PatientVisitField PatientClass = new PatientVisitField { Property = PatientVisitFieldProperty.PatientClass };
        public static readonly PatientVisitField PatientType = new PatientVisitField { Property = PatientVisitFieldProperty.PatientType };
        public static readonly PatientVisitField PrimaryCarePhysician = new PatientVisitField { Property = PatientVisitFieldProperty.PrimaryCarePhysician };
        public static readonly PatientVisitField PrimaryCarePhysicianName = new PatientVisitField { Property = PatientVisitFieldProperty.PrimaryCarePhysicianName };
        public static readonly PatientVisitField ReferringPhysician = new PatientVisitField { Property = PatientVisitFieldProperty.ReferringPhysician };
        public static readonly PatientVisitField ReferringPhysicianName = new PatientVisitField { Property = PatientVisitFieldProperty.ReferringPhysicianName };
        public static readonly PatientVisitField SchedulingResource = new PatientVisitField { Property = PatientVisitFieldProperty.SchedulingResource };
        public static readonly PatientVisitField SchedulingResourceName = new PatientVisitField { Property = PatientVisitFieldProperty.SchedulingResourceName };
        /// <summary>
        /// The five user fields convert to PatientVisit.UserField1 through PatientVisit.UserField5.
        /// </summary>
        public static readonly PatientVisitField UserField1 = new PatientVisitField { Property = PatientVisitFieldProperty.UserField1 };
        public static readonly PatientVisitField UserField2 = new PatientVisitField { Property = PatientVisitFieldProperty.UserField2 };
        public static readonly PatientVisitField UserField3 = new PatientVisitField { Property = PatientVisitFieldProperty.UserField3 };
        public static readonly PatientVisitField UserField4 = new PatientVisitField { Property = PatientVisitFieldProperty.UserField4 };
        public static readonly PatientVisitField UserField5 = new PatientVisitField { Property = PatientVisitFieldProperty.UserField5 };
        public static readonly PatientVisitField DictationCount = new PatientVisitField { Property = PatientVisitFieldProperty.DictationCount };
        public static readonly PatientVisitField TranscriptionCount = new PatientVisitField { Property = PatientVisitFieldProperty.TranscriptionCount };
        /// <summary>
        /// URI also appears in PatientField and OrderField; only the Source part of the tag tells
        /// them apart.
        /// </summary>
        public static readonly PatientVisitField URI = new PatientVisitField { Property = PatientVisitFieldProperty.URI };
        public static readonly PatientVisitField PatientVisitType = new PatientVisitField { Property = PatientVisitFieldProperty.PatientVisitType };
    }
}
