/*
 * Tells whether a key press should count as typing a visible character. It returns true only when
 * no modifier or Shift alone is held and the key is a letter, a digit, a numeric-pad key, Space,
 * Tab or one of the listed punctuation and operator keys. Any other modifier combination returns
 * false.
 */
namespace Solridex.Editor.TelerikEx.Keyboard;

using System.Windows.Input;

public static class KeyboardHelpers
{
    /// <summary>
    /// Determines whether [is key visible character] [the specified key].
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="keyboardDevice">Device to look at modifiers for</param>
    /// <returns>True/False</returns>
    public static bool IsKeyVisibleCharacter(Key key, KeyboardDevice keyboardDevice)
    {
        // Modifiers must equal None or Shift exactly. Shift+A returns true, Ctrl+A returns false,
        // and Ctrl+Shift+A also returns false because the combined flags match neither value.
        if ((keyboardDevice.Modifiers == ModifierKeys.None) || (keyboardDevice.Modifiers == ModifierKeys.Shift))
        {
            switch (key)
            {
                case Key.A:
                case Key.B:
                case Key.C:
                case Key.D:
                case Key.E:
                case Key.F:
                case Key.G:
                case Key.H:
                case Key.I:
                case Key.J:
                case Key.K:
                case Key.L:
                case Key.M:
                case Key.N:
                case Key.O:
                case Key.P:
                case Key.Q:
                case Key.R:
                case Key.S:
                case Key.T:
                case Key.U:
                case Key.V:
                case Key.W:
                case Key.X:
                case Key.Y:
                case Key.Z:
                // Tab is counted as a visible character even though it prints no glyph.
                case Key.Tab:

                case Key.D0:
                case Key.D1:
                case Key.D2:
                case Key.D3:
                case Key.D4:
                case Key.D5:
                case Key.D6:
                case Key.D7:
                case Key.D8:
                case Key.D9:

                // Numeric-pad digits are accepted regardless of NumLock state, because only the
                // Key value is checked.
                case Key.NumPad0:
                case Key.NumPad1:
                case Key.NumPad2:
                case Key.NumPad3:
                case Key.NumPad4:
                case Key.NumPad5:
                case Key.NumPad6:
                case Key.NumPad7:
                case Key.NumPad8:
                case Key.NumPad9:

                case Key.Space:
                case Key.OemQuotes:
                case Key.OemPeriod:
                case Key.OemQuestion:
                case Key.OemSemicolon:
                case Key.Oem3:

                case Key.OemPlus:
                case Key.OemComma:
                case Key.OemMinus:
                case Key.OemOpenBrackets:
                case Key.Oem5:
                case Key.OemCloseBrackets:

                case Key.Divide:
                case Key.Multiply:
                case Key.Add:
                case Key.Subtract:
                case Key.Decimal:
                case Key.OemBackslash:

                    return true;
            }
        }

        // Every key outside the list, and every key pressed with Ctrl, Alt or Windows held,
        // returns false.
        return false;
    }
}
