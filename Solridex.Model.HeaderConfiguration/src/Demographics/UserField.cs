using System;
using System.Collections.Generic;
using System.Linq;

namespace Solridex.Model.HeaderConfiguration.Demographics
{
    /// <summary>
    /// This interface has been deprecated
    /// </summary>
    [Obsolete("This functionality has been replaced by DemographicControl.", false)]
    public class UserField : IDemographicField
    {
        /// <summary>
        /// Fixed ids for user fields 1 to 5, picked by index in the constructor below. Changing
        /// these values breaks stored references.
        /// </summary>
        public static readonly Uri UserField1Id = new Uri("http://solridex.com/Model/HeaderConfiguration/Demographics/UserField/1");
        public static readonly Uri UserField2Id = new Uri("http://solridex.com/Model/HeaderConfiguration/Demographics/UserField/2");
        public static readonly Uri UserField3Id = new Uri("http://solridex.com/Model/HeaderConfiguration/Demographics/UserField/3");
        public static readonly Uri UserField4Id = new Uri("http://solridex.com/Model/HeaderConfiguration/Demographics/UserField/4");
        public static readonly Uri UserField5Id = new Uri("http://solridex.com/Model/HeaderConfiguration/Demographics/UserField/5");

        /// <summary>
        /// Parameterless constructor, so serializers can create the object and set its properties.
        /// </summary>
        public UserField() { }

        /// <summary>
        /// Index must be 1 to 5, and choices must not be null because ToList is called on it.
        /// </summary>
        public UserField(int index, string label, bool isRequired, IEnumerable<string> choices)
        {
            switch (index)
            {
                case 1:
                    Id = UserField1Id;
                    break;
                case 2:
                    Id = UserField2Id;
                    break;
                case 3:
                    Id = UserField3Id;
                    break;
                case 4:
                    Id = UserField4Id;
                    break;
                case 5:
                    Id = UserField5Id;
                    break;
                default:
                    // Any index outside 1 to 5 throws before any property is set.
                    throw new InvalidOperationException("Invalid User Field Index: " + index);
            }
            Index = index;
            Label = label;
            IsRequired = isRequired;
            // Copies the choices into a new list, so later changes to the source sequence have no
            // effect.
            Choices = choices.ToList();
        }

        /// <summary>
        /// Id which can be used to identify this definition in subsequent calls to Managers and Agents
        /// </summary>
        public Uri Id { get; set; }
        /// <summary>
        /// Ordering index of this field on a sparsely populated list
        /// </summary>
        public int? Index { get; set; }
        /// <summary>
        /// Field name to be displayed for selection
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// Indicates whether this field must be populated prior to committing the document
        /// </summary>
        public bool? IsRequired { get; set; }
        /// <summary>
        /// List of options to display
        /// </summary>
        public List<String> Choices { get; set; }
    }
}
