namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// The kind of security product that a SecurityData entry reports on.
    /// </summary>
    public enum SecurityDataType
    {
        AntiVirus,
        AntiSpyware,
        Firewall
    }
}
