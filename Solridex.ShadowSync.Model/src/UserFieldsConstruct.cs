namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// The client-defined user fields, exchanged in the UserFields namespace.
    /// </summary>
    public class UserFieldsConstruct
    {
        public string? UserField1 { get; set; }
        public string? UserField2 { get; set; }
        public string? UserField3 { get; set; }
        public string? UserField4 { get; set; }
        public string? UserField5 { get; set; }
        public string? OrderNumber { get; set; }
    }
}
