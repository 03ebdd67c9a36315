using System;

namespace Solridex.InScribe.Subsystems.Action.Entities
{
    /// <summary>
    /// Acts as a reference to either an action group or an action.
    ///
    /// If it is a reference to an action group, the Label will be
    /// the human readable name.
    ///
    /// If it is a reference to an action, the Label will be
    /// minimally qualified name, meaning it lacks qualification if
    /// it is local to the action group. The FullLabel will always
    /// be a fully qualified path that either identifies the action
    /// group globally if it is an action group reference, or the
    /// action globally if it is an action reference.
    /// </summary>
    public class ActionReference
    {
        /// <summary>
        /// The unique identifier of the action group or action reference. In
        /// either case, this means a URI.
        /// </summary>
        public string Id
        {
            // Set by the code that builds the reference; nothing in this class checks that the
            // value is a URI.
            get;
            set;
        }

        /// <summary>
        /// The unique identifier of the action group that this action belongs to. Will be null for a
        /// reference to an action group. Is a URI.
        /// </summary>
        public string Group
        {
            // Null marks a reference to an action group; any other value marks a reference to an
            // action.
            get;
            set;
        }

        /// <summary>
        /// The label of the action group, the minimally qualfied label if a
        /// reference to an action.
        /// </summary>
        public string Label
        {
            // For an action inside its own group this omits the group qualification, so it is not
            // unique on its own.
            get;
            set;
        }

        /// <summary>
        /// The fully qualified label, a path that identifies root action group
        /// or action of this reference.
        /// </summary>
        public string FullLabel
        {
            // Use this rather than Label when a reference must be identified across action groups.
            get;
            set;
        }
    }
}
