/*
 * Describes one dictation and its context: Uri references to client, user, location, document
 * type, source and patient visit, timing and audio details, user fields, and flattened patient and
 * visit demographics. It also carries lists of orders, associates and signers, together with two
 * replacement flags. Unlike most references in this model, Id is an int rather than a Uri.
 */
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
    public class DictationInfo
    {

        /// <summary>
        /// <b>Use DictationSearchController</b>
        /// </summary>
        public string? AccountNumber { get; set; }

        /// <summary>
        /// <b>Use the PatientVisit property when identifying artifacts.</b>
        /// </summary>
        [Obsolete("Use the PatientVisit property when identifying artifacts.")]
        public Uri? Appointment { get; set; }
        /// <summary>
        /// This takes the place of the obsolete Appointment Uri above, which still compiles but
        /// raises a warning when used.
        /// </summary>
        public Uri? PatientVisit { get; set; }

        /// <summary>
        /// <b>Use VisitController</b>
        /// </summary>
        public DateTimeOffset? AppointmentDate { get; set; }
        public string? AudioFilePath { get; set; }
        public Uri? Client { get; set; }
        public UserFieldsConstruct? Data { get; set; }
        public DateTimeOffset? DateDictated { get; set; }
        public TimeSpan? DictationLength { get; set; }
        public Uri? DictationSource { get; set; }
        public Uri? DocumentType { get; set; }
        public int? Id { get; set; }
        public string? InTouchFileRateId { get; set; }
        public bool? IsStat { get; set; }
        public Uri? Location { get; set; }

        /// <summary>
        /// <b>Should only be used for Client_Dictations_SearchController.</b>
        /// </summary>
        [Obsolete("Should only be used for Client_Dictations_SearchController.")]
        public string? OrderNumber { get; set; }
        /// <summary>
        /// Patient is a plain string here, not the Patient object that Appointment uses.
        /// </summary>
        public string? Patient { get; set; }
        public string? ReceiptCode { get; set; }
        public string? SourceMachineName { get; set; }
        public Uri? User { get; set; }

        /// <summary>
        /// <b>This is only here to prevent us from completely breaking InTouch. It's not used.</b>
        /// </summary>
        public string? Comment { get; set; }
        public List<DictationOrderInfo>? Orders { get; set; }
        public List<DictationAssociateInfo>? Associates { get; set; }
        public List<DictationSignatureInfo>? Signers { get; set; }
        /// <summary>
        /// These flags sit beside the Associates and Signers lists, but nothing in this class ties
        /// a flag to its list.
        /// </summary>
        public bool? EnableAssociateReplacement { get; set; }
        public bool? EnableSignatureReplacement { get; set; }

        /// <summary>
        /// These demographics are stored inline rather than being reached through the Patient or
        /// PatientVisit reference.
        /// </summary>
        public string? PatientFullName { get; set; }
        public string? Gender { get; set; }
        public DateTimeOffset? AdmitDate { get; set; }
        public DateTimeOffset? DischargeDate { get; set; }
        public DateTimeOffset? Birthdate { get; set; }
        public string? Bed { get; set; }
        public string? Floor { get; set; }
    }
}
