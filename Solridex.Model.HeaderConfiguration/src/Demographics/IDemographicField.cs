using System;

namespace Solridex.Model.HeaderConfiguration.Demographics
{
    /// <summary>
    /// This interface has been deprecated
    /// </summary>
    [Obsolete("This functionality has been replaced by DemographicControl.", false)]
    public interface IDemographicField
    {
        /// <summary>
        /// Id which can be used to identify this definition in subsequent calls to Managers and Agents
        /// </summary>
        Uri Id { get; set; }
        /// <summary>
        /// Field name to be displayed for selection
        /// </summary>
        string Label { get; set; }
        /// <summary>
        /// Indicates whether this field must be populated prior to committing the document
        /// </summary>
        bool? IsRequired { get; set; }
    }
}
