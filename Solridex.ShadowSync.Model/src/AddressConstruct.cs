namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// A postal address; every line is optional and written only when set.
    /// </summary>
    public class AddressConstruct
    {
        public string? Address1 { get; set; }
        public string? Address2 { get; set; }
        public string? Address3 { get; set; }
        public string? City { get; set; }
        public string? State { get; set; }
        public string? ZipCode { get; set; }
        public string? Country { get; set; }
    }
}
