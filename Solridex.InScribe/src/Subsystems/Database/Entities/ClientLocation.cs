namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;

    /// <summary>
    /// Defines the columns for a Client's Location.
    /// </summary>
    public class ClientLocation : IEntity
    {
        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="ClientLocation"/>.
        /// </summary>
        public Uri Id { get; set; }

        /// <summary>
        /// Gets or sets the Code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the LocationId.
        /// </summary>
        public int? LocationId { get; set; }

        /// <summary>
        /// Gets or sets the LocationURL.
        /// </summary>
        public Uri LocationURL { get; set; }
    }
}
