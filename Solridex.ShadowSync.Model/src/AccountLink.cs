namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// Links one client, location, user or associate to another by URI; both ends are optional.
    /// </summary>
    public class AccountLink
    {
        /// <summary>	
        /// The Source Client/Location/User/Associate
        /// </summary>
        public Uri? Source { get; set; }

        /// <summary>
        /// The Target Client/Location/User/Associate
        /// </summary>
        public Uri? Target { get; set; }
    }
}
