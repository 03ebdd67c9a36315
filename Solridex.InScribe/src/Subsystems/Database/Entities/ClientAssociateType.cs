namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;

    /// <summary>
    /// Defines a Client's AssociateType.
    /// </summary>
    public class ClientAssociateType : IEntity
    {
        /// <summary>
        /// Gets or sets the ClientCode.
        /// </summary>
        public string ClientCode { get; set; }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="ClientAssociateType"/>.
        /// </summary>
        public Uri Id { get; set; }
    }
}
