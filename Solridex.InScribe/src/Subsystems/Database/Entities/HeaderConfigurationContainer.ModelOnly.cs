using Solridex.Model.HeaderConfiguration;
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// Represents a header configuration container with an identifier and its corresponding header
    /// configuration model.
    /// </summary>
    /// <remarks>This class acts as a lightweight data container, grouping a unique identifier with a
    /// header configuration. It can be used to manage or transfer header configuration data between different
    /// components of the application.</remarks>
    public class HeaderConfigurationContainer
    {
        /// <summary>
        /// Gets or sets the unique identifier for the resource.
        /// </summary>
        public Uri Id { get; set; }

        /// <summary>
        /// Gets or sets the header configuration model used to define the structure and behavior of the header
        /// section.
        /// </summary>
        /// <remarks>The header configuration model determines how headers are rendered and processed
        /// within the application. Assigning a new configuration allows for customization of header styles, version
        /// codes, and form setting placements. Ensure that the configuration is compatible with the consuming
        /// components to avoid rendering issues.</remarks>
        public Configuration Model { get; set; }
    }
}
