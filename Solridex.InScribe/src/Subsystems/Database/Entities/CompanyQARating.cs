namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;

    /// <summary>
    /// Defines a QA Rating.
    /// </summary>
    public class CompanyQARating : IEntity
    {
        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="CompanyQARating"/>.
        /// </summary>
        public Uri Id { get; set; }

        /// <summary>
        /// Gets or sets the Category.
        /// </summary>
        public Uri Category { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Points.
        /// </summary>
        public decimal? Points { get; set; }

        /// <summary>
        /// Gets or sets the SortOrder.
        /// </summary>
        public int? SortOrder { get; set; }

        /// <summary>
        /// Gets or sets the IsActive.
        /// </summary>
        public bool? IsActive { get; set; }

        /// <summary>
        /// Gets or sets the Shortcut. This can be used to quickly select a grade without using the mouse in InScribe or other editors.
        /// </summary>
        public string Shortcut { get; set; }

        /// <summary>
        /// Gets or sets the QACategoryURL.
        /// </summary>
        public Uri QACategoryURL { get; set; }

        /// <summary>
        /// Gets or sets the QAProgramURL.
        /// </summary>
        public Uri QAProgramURL { get; set; }
    }
}
