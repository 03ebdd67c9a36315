// Stand-in for Telerik's rich text box context menu (Telerik.Windows.Controls.RichTextBoxUI.Menus):
// before it shows, the menu raises Showing with its groups so handlers can drop or add groups.
// Nothing is drawn.
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls.RichTextBoxUI.Menus
{
    public interface IContextMenu
    {
        void Show(System.Windows.Point location, RadRichTextBox owner);
    }

    public enum ContextMenuGroupType
    {
    }

    public class ContextMenuGroup : List<object>
    {
        public ContextMenuGroup() { }

        public ContextMenuGroup(ContextMenuGroupType type) => Type = type;

        public ContextMenuGroupType Type { get; }
    }

    public class ContextMenuGroupCollection : Collection<ContextMenuGroup>
    {
    }

    public class ContextMenuEventArgs : EventArgs
    {
        public ContextMenuEventArgs(ContextMenuGroupCollection groups) => ContextMenuGroupCollection = groups;

        public ContextMenuGroupCollection ContextMenuGroupCollection { get; }
    }

    public class ContextMenu : IContextMenu
    {
        public event EventHandler<ContextMenuEventArgs> Showing;

        /// <summary>The groups offered the last time the menu was shown, after the handlers ran.</summary>
        public ContextMenuGroupCollection LastShownGroups { get; private set; }

        public void Show(System.Windows.Point location, RadRichTextBox owner)
        {
            var args = new ContextMenuEventArgs(new ContextMenuGroupCollection());
            Showing?.Invoke(this, args);
            LastShownGroups = args.ContextMenuGroupCollection;
        }
    }
}
