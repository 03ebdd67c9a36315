/*
 * Reports whether the job already holds a value for a given field. Each Visit overload switches on
 * the field's property, reads the matching job or patient member, and passes it to one of three
 * Check overloads. Strings must contain non-whitespace text, while dates and URIs only need to be
 * non-null. Properties not listed, and unknown fields, report false; order fields always report
 * true.
 */
using System;
using Solridex.InScribe.Subsystems.Job;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    public class JobHasDataFieldVisitor : IFieldVisitor<bool>
    {
        /// <summary>
        /// The job is read on every Visit call, so each answer reflects its values at the moment of
        /// the call.
        /// </summary>
        private Job job;

        public JobHasDataFieldVisitor(Job job)
        {
            this.job = job;
        }

        /// <summary>
        /// Example: null, "" and "   " give false, while " x " gives true.
        /// </summary>
        private bool Check(string? value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Only presence counts; any non-null date, however old, counts as data.
        /// </summary>
        private bool Check(DateTimeOffset? value)
        {
            return value != null;
        }

        private bool Check(Uri? value)
        {
            return value != null;
        }

        /// <summary>
        /// Unknown fields never count as filled.
        /// </summary>
        public bool Visit(UnknownField field)
        {
            return false;
        }

        public bool Visit(HeaderField field)
        {
            switch (field.Property)
            {
                case HeaderFieldProperty.Author:
                    return Check(job.Author);
                case HeaderFieldProperty.DateDictated:
                    // The cast makes the DateTimeOffset? overload apply, so this check tests only
                    // for null.
                    return Check((DateTimeOffset?)job.DateDictated);
                case HeaderFieldProperty.DocumentType:
                    return Check(job.DocumentType);
                case HeaderFieldProperty.Location:
                    return Check(job.Location);
                case HeaderFieldProperty.PatientLetter:
                    return Check(job.PatientLetter);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Order fields report true without reading the job.
        /// </summary>
        public bool Visit(OrderField field)
        {
            return true;
        }

        public bool Visit(PatientVisitField field)
        {
            switch (field.Property)
            {
                case PatientVisitFieldProperty.AccountNumber:
                    return Check(job.AccountNumber);
                case PatientVisitFieldProperty.AdmissionDate:
                    return Check(job.AdmitDate);
                case PatientVisitFieldProperty.AppointmentDate:
                    return Check((DateTimeOffset?)job.AppointmentDate);
                case PatientVisitFieldProperty.AppointmentDateAndTime:
                    // Both parts must be present: an appointment date with a null time gives
                    // false.
                    return Check((DateTimeOffset?)job.AppointmentDate) && Check((DateTimeOffset?)job.AppointmentTime);
                case PatientVisitFieldProperty.Bed:
                    return Check(job.Bed);
                case PatientVisitFieldProperty.Description:
                    return Check(job.Description);
                case PatientVisitFieldProperty.DischargeDate:
                    return Check(job.DischargeDate);
                case PatientVisitFieldProperty.Floor:
                    return Check(job.Floor);
                case PatientVisitFieldProperty.OrderNumber:
                    return Check(job.OrderNumber);
                case PatientVisitFieldProperty.UserField1:
                    return Check(job.UserField1);
                case PatientVisitFieldProperty.UserField2:
                    return Check(job.UserField2);
                case PatientVisitFieldProperty.UserField3:
                    return Check(job.UserField3);
                case PatientVisitFieldProperty.UserField4:
                    return Check(job.UserField4);
                case PatientVisitFieldProperty.UserField5:
                    return Check(job.UserField5);
                default:
                    return false;
            }
        }

        public bool Visit(PatientField field)
        {
            // Without a patient, every patient field reports false, and the switch below never
            // dereferences a null Patient.
            if (job.Patient == null)
            {
                return false;
            }

            // Patient properties not listed here, such as LastName, fall to the default and report
            // false.
            switch (field.Property)
            {
                case PatientFieldProperty.Birthdate:
                    return Check((DateTimeOffset?)job.Patient.Birthdate);
                case PatientFieldProperty.FirstName:
                    return Check(job.Patient.FirstName);
                case PatientFieldProperty.FullName:
                    return Check(job.Patient.FullName);
                case PatientFieldProperty.Gender:
                    return Check(job.Patient.Gender);
                case PatientFieldProperty.Id:
                    return Check(job.Patient.Id);
                case PatientFieldProperty.MiddleName:
                    return Check(job.Patient.MiddleName);
                default:
                    return false;
            }
        }
    }
}
