/*
 * Identifies one patient attribute by a PatientFieldProperty value. It provides visitor dispatch,
 * equality on Property alone, a hash built from the type and member names, and conversion to a
 * Field whose Source is Patient. The static members are shared instances whose Property stays
 * settable, so a change made through one is seen everywhere.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.Fields
{
    public class PatientField : IField, IEquatable<PatientField>
    {
        public PatientFieldProperty Property { get; set; }

        public T ApplyVisitor<T>(IFieldVisitor<T> visitor) => visitor.Visit(this);
        public TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state) => visitor.Visit(this, state);
        public bool Equals(PatientField other) => other?.Property == Property;
        public override bool Equals(object obj) => Equals(obj as PatientField);
        /// <summary>
        /// For Birthdate the hashed text is
        /// Solridex.Model.HeaderConfiguration.Fields.PatientField.Birthdate, consistent with
        /// Equals.
        /// </summary>
        public override int GetHashCode() => String.Format("{0}.{1}", typeof(PatientField).FullName, Property).GetHashCode();
        /// <summary>
        /// AppointmentDate becomes Patient.AppointmentDate, while PatientVisitField.AppointmentDate
        /// becomes PatientVisit.AppointmentDate, so the tags of the two kinds stay apart.
        /// </summary>
        public Field ToField() => new Field { Source = Sources.Patient, Attribute = Property.ToString() };

        public static readonly PatientField AppointmentDate = new PatientField { Property = PatientFieldProperty.AppointmentDate };
        public static readonly PatientField AppointmentTime = new PatientField { Property = PatientFieldProperty.AppointmentTime };
        public static readonly PatientField Birthdate = new PatientField { Property = PatientFieldProperty.Birthdate };
        public static readonly PatientField FirstName = new PatientField { Property = PatientFieldProperty.FirstName };
        public static readonly PatientField FullName = new PatientField { Property = PatientFieldProperty.FullName };
        public static readonly PatientField Gender = new PatientField { Property = PatientFieldProperty.Gender };
        public static readonly PatientField Id = new PatientField { Property = PatientFieldProperty.Id };
        public static readonly PatientField LastName = new PatientField { Property = PatientFieldProperty.LastName };
        public static readonly PatientField URI = new PatientField { Property = PatientFieldProperty.URI };
    }
}
