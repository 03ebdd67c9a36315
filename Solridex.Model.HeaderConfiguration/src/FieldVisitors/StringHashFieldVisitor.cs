/*
 * Turns any field into a "Source.Attribute" tag by first converting it with ToField, so
 * PatientField.FirstName gives "Patient.FirstName" and an unknown field with source "Lab" and
 * attribute "Code" gives "Lab.Code".
 */
using Solridex.Model.HeaderConfiguration.Fields;
using System;

namespace Solridex.Model.HeaderConfiguration.FieldVisitors
{
    public class StringHashFieldVisitor : IFieldVisitor<string>
    {
        private string GetTag(Field field) { return String.Format("{0}.{1}", field.Source, field.Attribute); }

        public string Visit(OrderField field) { return GetTag(field.ToField()); }
        public string Visit(HeaderField field) { return GetTag(field.ToField()); }
        public string Visit(UnknownField field) { return GetTag(field.ToField()); }
        public string Visit(PatientVisitField field) { return GetTag(field.ToField()); }
        public string Visit(PatientField field) { return GetTag(field.ToField()); }
    }
}
