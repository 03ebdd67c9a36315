/*
 * Plain data holders for keyboard shortcuts: each Shortcut pairs an Id with a KeyGesture, and
 * Shortcuts keeps custom ones in a list.
 */
namespace Solridex.InScribe.Subsystems.Shortcuts.Entities;

public class Shortcut {
    public string Id {
        get;
        set;
    }

    public System.Windows.Input.KeyGesture KeyGesture {
        get;
        set;
    }

}

public class Shortcuts {
    public System.Collections.Generic.List<Shortcut> CustomShortcuts {
        get;
        set;
    }

    public Shortcuts() {
        CustomShortcuts = new System.Collections.Generic.List<Shortcut>();
    }
}
