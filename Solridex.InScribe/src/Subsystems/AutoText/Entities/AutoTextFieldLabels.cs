/*
 * Supplies the display labels that GetAutoTextFields pairs with bracketed placeholders; some
 * placeholders there get fixed labels instead.
 */
namespace Solridex.InScribe.Subsystems.AutoText.Entities
{
    public class AutoTextFieldLabels
    {
        public string Encounter { get; set; }
        /// <summary>
        /// Labels the [SERVICE DATE] placeholder.
        /// </summary>
        public string AppointmentDate { get; set; }
        public string AppointmentTime { get; set; }
        public string BirthDate { get; set; }
        /// <summary>
        /// Labels the [PHYSICIAN NAME] placeholder.
        /// </summary>
        public string Dictator { get; set; }
        public string Gender { get; set; }
        public string OrderNumber { get; set; }
        public string PatientId { get; set; }
        public string PatientName { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public string PatientLetter { get; set; }
        /// <summary>
        /// Labels the [DICTATION DATE] placeholder.
        /// </summary>
        public string DateDictated { get; set; }
    }
}
