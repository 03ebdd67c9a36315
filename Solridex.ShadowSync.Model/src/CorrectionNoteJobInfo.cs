/*
 * Carries only an integer status, whose values are not defined in this type.
 */
namespace Solridex.ShadowSync.Model
{
    public class CorrectionNoteJobInfo
    {
        public int? Status { get; set; }
    }
}
