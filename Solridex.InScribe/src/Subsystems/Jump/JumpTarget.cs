using System.Collections.Generic;
using System.Windows;

namespace Solridex.InScribe.Subsystems.Jump
{
    /// <summary>
    /// One place a jump can go: the key that picks it, the identifier handed back to
    /// SelectTargetAsync in the identifier chain, the element it focuses, and the targets one
    /// key further down.
    /// </summary>
    public class JumpTarget
    {
        public JumpTarget(char keyChar, string identifier, UIElement uiElement)
        {
            KeyChar = keyChar;
            Identifier = identifier;
            UIElement = uiElement;
        }

        public char KeyChar { get; }

        public string Identifier { get; }

        public UIElement UIElement { get; }

        public List<JumpTarget> ChildTargets { get; } = new List<JumpTarget>();
    }
}
