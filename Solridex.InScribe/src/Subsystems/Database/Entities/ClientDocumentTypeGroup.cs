namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;

    /// <summary>
    /// Contains a collection of associates.
    /// </summary>
    public class ClientDocumentTypeGroup : IEntity
    {
        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="ClientDocumentTypeGroup"/>.
        /// </summary>
        public Uri Id { get; set; }

        /// <summary>
        /// Gets or sets the group name.
        /// </summary>
        public string Name { get; set; }
    }
}
