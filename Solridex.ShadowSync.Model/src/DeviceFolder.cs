using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// A tree node: Folders nests child folders to any depth, so walking it needs recursion and can
    /// run into deep nesting.
    /// </summary>
    public class DeviceFolder
    {
        /// <summary>
        /// A list of configurations associated with a specified device folder
        /// </summary>
        public List<DeviceFolderConfigurationOption>? Configurations { get; set; }

        /// <summary>
        /// The device folder description
        /// </summary>
        public string? Description { get; set; }

        /// <summary>
        /// A list of device folders
        /// </summary>
        public List<DeviceFolder>? Folders { get; set; }

        /// <summary>
        /// The device folder identifier
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// The device folder name
        /// </summary>
        public string? Name { get; set; }
    }
}
