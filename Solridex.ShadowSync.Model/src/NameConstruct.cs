namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// The parts of a person's name. FullName is kept as sent, not built from the other parts.
    /// </summary>
    public class NameConstruct
    {
        public string? FullName { get; set; }
        public string? First { get; set; }
        public string? Middle { get; set; }
        public string? Last { get; set; }
        public string? Prefix { get; set; }
        public string? Suffix { get; set; }
        public bool? UseCommaBeforeSuffix { get; set; }
    }
}
