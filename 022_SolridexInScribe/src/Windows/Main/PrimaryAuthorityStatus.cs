namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The state of the display authority the main window asks for: none held, held (Active),
    /// held by another display (Busy), or asked for with no answer in time (Unresponsive).
    /// </summary>
    public enum PrimaryAuthorityStatus
    {
        None,
        Active,
        Busy,
        Unresponsive
    }
}
