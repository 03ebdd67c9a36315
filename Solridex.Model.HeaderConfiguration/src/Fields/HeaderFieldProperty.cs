/*
 * Header attributes; implicit values run from DateDictated 0 to PatientLetter 4.
 */
namespace Solridex.Model.HeaderConfiguration.Fields
{
    public enum HeaderFieldProperty
    {
        DateDictated,
        Author,
        DocumentType,
        Location,
        PatientLetter
    }
}
