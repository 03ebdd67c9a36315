/*
 * Maps each field to a single uppercase letter or digit, or to '\0' when the field has none. The
 * result depends only on the field's kind and property; no state is kept. Apart from 'E', which
 * three properties share as noted below, each character returned belongs to exactly one property
 * across all overloads.
 */
using System;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    public class JumpKeyFieldVisitor : IFieldVisitor<Char>
    {
        /// <summary>
        /// '\0' marks a field with no character; order and unknown fields always get it.
        /// </summary>
        public Char Visit(OrderField field)
        {
            return '\0';
        }

        public Char Visit(UnknownField field)
        {
            return '\0';
        }

        public Char Visit(HeaderField field)
        {
            // Header keys: Author A, DateDictated D, DocumentType W, Location L, PatientLetter P.
            switch (field.Property)
            {
                case HeaderFieldProperty.Author:
                    return 'A';
                case HeaderFieldProperty.DateDictated:
                    return 'D';
                case HeaderFieldProperty.DocumentType:
                    return 'W';
                case HeaderFieldProperty.Location:
                    return 'L';
                case HeaderFieldProperty.PatientLetter:
                    return 'P';
                default:
                    return '\0';
            }
        }

        public Char Visit(PatientVisitField field)
        {
            switch (field.Property)
            {
                case PatientVisitFieldProperty.OrderNumber:
                    return 'O';
                // The five user fields take the digits 1 to 5 rather than letters.
                case PatientVisitFieldProperty.UserField1:
                    return '1';
                case PatientVisitFieldProperty.UserField2:
                    return '2';
                case PatientVisitFieldProperty.UserField3:
                    return '3';
                case PatientVisitFieldProperty.UserField4:
                    return '4';
                case PatientVisitFieldProperty.UserField5:
                    return '5';
                // AppointmentDate and AppointmentDateAndTime share 'E', and so does the patient
                // LastName below, so one key can match more than one field.
                case PatientVisitFieldProperty.AppointmentDate:
                    return 'E';
                case PatientVisitFieldProperty.AppointmentDateAndTime:
                    return 'E';
                case PatientVisitFieldProperty.AppointmentTime:
                    return 'T';
                case PatientVisitFieldProperty.AccountNumber:
                    return 'C';
                case PatientVisitFieldProperty.AdmissionDate:
                    return 'J';
                case PatientVisitFieldProperty.Bed:
                    return 'H';
                case PatientVisitFieldProperty.DischargeDate:
                    return 'K';
                case PatientVisitFieldProperty.Floor:
                    return 'F';
                // Visit properties not listed, such as Description, get '\0'.
                default:
                    return '\0';
            }
        }

        public Char Visit(PatientField field)
        {
            // Patient keys: Id I, LastName E, Birthdate B, FullName N, Gender G; FirstName,
            // MiddleName and other patient properties fall to '\0'.
            switch (field.Property)
            {
                case PatientFieldProperty.Id:
                    return 'I';
                case PatientFieldProperty.LastName:
                    return 'E';
                case PatientFieldProperty.Birthdate:
                    return 'B';
                case PatientFieldProperty.FullName:
                    return 'N';
                case PatientFieldProperty.Gender:
                    return 'G';
                default:
                    return '\0';
            }
        }
    }
}
