using System;
using Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.TrainingProxy.Fields
{
    /// <summary>
    /// Pairs a search column's field with one typed value; a null value gives data holding null.
    /// </summary>
    internal static class FieldDataFactory
    {
        internal static FieldData CreateTextFieldData(IField field, string value)
            => new FieldData { Field = field.ToField(), Data = new TextData { Data = value } };

        internal static FieldData CreateIntegerFieldData(IField field, int? value)
            => new FieldData { Field = field.ToField(), Data = new IntegerData { Data = value } };

        /// <summary>
        /// Keeps the calendar day of the value as recorded, in its own offset.
        /// </summary>
        internal static FieldData CreateDateFieldData(IField field, DateTimeOffset? value)
            => new FieldData { Field = field.ToField(), Data = new DateData { Data = value?.Date } };

        /// <summary>
        /// Keeps the time of day of the value as recorded, in its own offset.
        /// </summary>
        internal static FieldData CreateTimeFieldData(IField field, DateTimeOffset? value)
            => new FieldData { Field = field.ToField(), Data = new TimeData { Data = value?.TimeOfDay } };

        internal static FieldData CreateMomentFieldData(IField field, DateTimeOffset? value)
            => new FieldData { Field = field.ToField(), Data = new MomentData { Data = value } };
    }

    internal static class DateMath
    {
        /// <summary>
        /// Whole years from since to date, counting a year only once its anniversary is reached.
        /// </summary>
        internal static int YearsSince(DateTimeOffset date, DateTimeOffset since)
        {
            int years = date.Year - since.Year;
            if (date.Month < since.Month || (date.Month == since.Month && date.Day < since.Day))
            {
                years--;
            }
            return years;
        }
    }
}
