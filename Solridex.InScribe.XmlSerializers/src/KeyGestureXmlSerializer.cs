/*
 * Converts a WPF KeyGesture to and from text such as "Ctrl+Shift+F5". Reading splits the text on
 * '+' and matches each token case-insensitively to a key or a modifier. It ORs the modifiers
 * together and builds a gesture whose display string is rebuilt from the tokens it read. Writing
 * uses the gesture's own display string when there is one, and otherwise composes one from its
 * modifiers and key. Names produced on write, such as "Control", "Up", "]" or "F5", are tokens
 * that the reader accepts.
 */
using Solridex.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers;

/// <summary>
/// Serialize a KeyGesture object - Implementing for compiled XML serialization
/// </summary>
public class KeyGestureXmlSerializer : IXmlSerializer<KeyGesture>
{
    /// <inheritdoc />
    public Task<KeyGesture> DeserializeAsync(XmlReader xmlReader)
    {
        // ReadElementContentAsString consumes the whole element, so the reader ends up past its
        // end tag.
        var value = xmlReader.ReadElementContentAsString();
        // Because the text is split on '+', a plus sign cannot itself be a key token. Empty text,
        // or "Ctrl++", yields an empty token, and that token falls to the default branch.
        var parts = value.Split('+');
        // Starts with None so the list is never empty when the modifiers are ORed together below.
        // None is zero and adds no flag.
        var modifierKeys = new List<ModifierKeys> { ModifierKeys.None };
        // Holds the last key token read. Key.None here means the text named no key.
        Key key = Key.None;
        // Tokens are handled left to right, and each one either sets the key, adds a modifier or
        // aborts. For example, "Alt+F4" adds Alt and then sets F4.
        foreach (var part in parts)
        {
            // Tokens are upper-cased, so "ctrl+a" and "Ctrl+A" give the same gesture. When there
            // are several key tokens, the last one wins, so "A+B" keeps B.
            switch (part.ToUpperInvariant())
            {
                // Punctuation tokens map to the Oem keys that both writers turn back into the same
                // characters, so "]", "[", ";" and the others round-trip.
                case "]":
                    key = Key.Oem6;
                    break;
                case ".":
                    key = Key.OemPeriod;
                    break;
                case ",":
                    key = Key.OemComma;
                    break;
                case "[":
                    key = Key.Oem4;
                    break;
                case "=":
                    key = Key.OemPlus;
                    break;
                case "\\":
                    key = Key.Oem5;
                    break;
                // Digit tokens map to the top-row keys D0 to D9.
                case "0":
                    key = Key.D0;
                    break;
                case "1":
                    key = Key.D1;
                    break;
                case "2":
                    key = Key.D2;
                    break;
                case "3":
                    key = Key.D3;
                    break;
                case "4":
                    key = Key.D4;
                    break;
                case "5":
                    key = Key.D5;
                    break;
                case "6":
                    key = Key.D6;
                    break;
                case "7":
                    key = Key.D7;
                    break;
                case "8":
                    key = Key.D8;
                    break;
                case "9":
                    key = Key.D9;
                    break;
                case ";":
                    key = Key.OemSemicolon;
                    break;
                case "`":
                    key = Key.Oem3;
                    break;
                case "?":
                    key = Key.Oem2;
                    break;
                // Each letter token maps onto the Key member of the same name.
                case "A":
                    key = Key.A;
                    break;
                case "B":
                    key = Key.B;
                    break;
                case "C":
                    key = Key.C;
                    break;
                case "D":
                    key = Key.D;
                    break;
                case "E":
                    key = Key.E;
                    break;
                case "F":
                    key = Key.F;
                    break;
                case "G":
                    key = Key.G;
                    break;
                case "H":
                    key = Key.H;
                    break;
                case "I":
                    key = Key.I;
                    break;
                case "J":
                    key = Key.J;
                    break;
                case "K":
                    key = Key.K;
                    break;
                case "L":
                    key = Key.L;
                    break;
                case "M":
                    key = Key.M;
                    break;
                case "N":
                    key = Key.N;
                    break;
                case "O":
                    key = Key.O;
                    break;
                case "P":
                    key = Key.P;
                    break;
                case "Q":
                    key = Key.Q;
                    break;
                case "R":
                    key = Key.R;
                    break;
                case "S":
                    key = Key.S;
                    break;
                case "T":
                    key = Key.T;
                    break;
                case "U":
                    key = Key.U;
                    break;
                case "V":
                    key = Key.V;
                    break;
                case "W":
                    key = Key.W;
                    break;
                case "X":
                    key = Key.X;
                    break;
                case "Y":
                    key = Key.Y;
                    break;
                case "Z":
                    key = Key.Z;
                    break;
                // Named keys are matched by their upper-cased names. For example, "Up", written
                // from Key.Up, reads back through "UP".
                case "UP":
                    key = Key.Up;
                    break;
                case "DOWN":
                    key = Key.Down;
                    break;
                case "RIGHT":
                    key = Key.Right;
                    break;
                case "LEFT":
                    key = Key.Left;
                    break;
                case "HOME":
                    key = Key.Home;
                    break;
                case "BACK":
                    key = Key.Back;
                    break;
                case "TAB":
                    key = Key.Tab;
                    break;
                case "SPACE":
                    key = Key.Space;
                    break;
                case "RETURN":
                    key = Key.Return;
                    break;
                case "END":
                    key = Key.End;
                    break;
                case "DELETE":
                    key = Key.Delete;
                    break;
                // Function keys F1 to F12 are recognised here.
                case "F1":
                    key = Key.F1;
                    break;
                case "F2":
                    key = Key.F2;
                    break;
                case "F3":
                    key = Key.F3;
                    break;
                case "F4":
                    key = Key.F4;
                    break;
                case "F5":
                    key = Key.F5;
                    break;
                case "F6":
                    key = Key.F6;
                    break;
                case "F7":
                    key = Key.F7;
                    break;
                case "F8":
                    key = Key.F8;
                    break;
                case "F9":
                    key = Key.F9;
                    break;
                case "F10":
                    key = Key.F10;
                    break;
                case "F11":
                    key = Key.F11;
                    break;
                case "F12":
                    key = Key.F12;
                    break;
                // Modifier tokens are appended to the list rather than set. A repeated one, as in
                // "Ctrl+Ctrl+A", therefore appears twice in the list and twice in the display
                // string, though the OR result stays the same.
                case "WINDOWS":
                    modifierKeys.Add(ModifierKeys.Windows);
                    break;
                // Both spellings are accepted, because the reader's own display string uses "Ctrl"
                // while the writer composes "Control".
                case "CTRL":
                case "CONTROL":
                    modifierKeys.Add(ModifierKeys.Control);
                    break;
                case "ALT":
                    modifierKeys.Add(ModifierKeys.Alt);
                    break;
                case "SHIFT":
                    modifierKeys.Add(ModifierKeys.Shift);
                    break;
                // Any unrecognised or empty token ends parsing at once, discards the modifiers
                // already read and gives a gesture with Key.None.
                default:
                    return Task.FromResult(new KeyGesture(Key.None));
            }
        }
        // Built up as modifier prefixes followed by the key text. For example, "Ctrl+Shift+"
        // followed by "S" gives "Ctrl+Shift+S".
        string displayStringFinal = string.Empty;
        // Without a key, the display string stays empty whatever modifiers were read.
        if (key != Key.None)
        {
            // Modifiers appear in the order they were read, so "Shift+Ctrl+A" gives the display
            // string "Shift+Ctrl+A". The initial None entry matches no case and adds nothing.
            foreach (ModifierKeys modifierKey in modifierKeys)
            {
                switch (modifierKey)
                {
                    case ModifierKeys.Alt:
                        displayStringFinal += "Alt+";
                        break;
                    case ModifierKeys.Control:
                        displayStringFinal += "Ctrl+";
                        break;
                    case ModifierKeys.Shift:
                        displayStringFinal += "Shift+";
                        break;
                    case ModifierKeys.Windows:
                        displayStringFinal += "Windows+";
                        break;
                }
            }
            // Punctuation and digit keys get their character back. For example, Key.Oem4 appends
            // "[" and Key.D7 appends "7".
            switch(key)
            {
                case Key.Oem6:
                    displayStringFinal += "]";
                    break;
                case Key.OemPeriod:
                    displayStringFinal += ".";
                    break;
                case Key.OemComma:
                    displayStringFinal += ",";
                    break;
                case Key.Oem4:
                    displayStringFinal += "[";
                    break;
                case Key.OemPlus:
                    displayStringFinal += "=";
                    break;
                case Key.Oem5:
                    displayStringFinal += "\\";
                    break;
                case Key.D0:
                    displayStringFinal += "0";
                    break;
                case Key.D1:
                    displayStringFinal += "1";
                    break;
                case Key.D2:
                    displayStringFinal += "2";
                    break;
                case Key.D3:
                    displayStringFinal += "3";
                    break;
                case Key.D4:
                    displayStringFinal += "4";
                    break;
                case Key.D5:
                    displayStringFinal += "5";
                    break;
                case Key.D6:
                    displayStringFinal += "6";
                    break;
                case Key.D7:
                    displayStringFinal += "7";
                    break;
                case Key.D8:
                    displayStringFinal += "8";
                    break;
                case Key.D9:
                    displayStringFinal += "9";
                    break;
                case Key.OemSemicolon:
                    displayStringFinal += ";";
                    break;
                case Key.Oem3:
                    displayStringFinal += "`";
                    break;
                case Key.Oem2:
                    displayStringFinal += "?";
                    break;
                // Letter keys print their enum name, which is the letter itself, so Key.Q gives
                // "Q".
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
                    displayStringFinal += key.ToString();
                    break;
                // Named keys and function keys append their enum name, so Key.F5 gives "F5" and
                // Key.Space gives "Space".
                default:
                    displayStringFinal += key.ToString();
                    break;
            }
        }
        if (modifierKeys.Count > 0)
        {
            // ORs every collected flag together, so [None, Control, Shift] gives Control|Shift.
            // Duplicate entries leave the result unchanged.
            var actualMods = modifierKeys.Aggregate((key1, key2) => key1 | key2);
            // The display string passed here is what the gesture reports later. The write side
            // writes it back out unchanged whenever it is non-empty.
            var finalKeyGesture = new KeyGesture(key, actualMods, displayStringFinal);
            if (finalKeyGesture is not null)
            {
                return Task.FromResult(finalKeyGesture);
            }
        }
        return null;
    }

    /// <inheritdoc />
    public Task SerializeAsync(KeyGesture element, XmlWriter xmlWriter)
    {
        // The text written is the gesture's display string or, when that is empty, a string
        // composed here from the gesture's modifiers and key.
        var displayStringFinal = string.Empty;
        if (string.IsNullOrEmpty(element.DisplayString))
        {
            // Each flag is tested separately, so several can be set at once and each one adds its
            // own prefix.
            var modifiers = element.Modifiers;
            // Prefixes come in a fixed Alt, Control, Shift, Windows order whatever order the flags
            // were set in. For example, Shift|Control gives "Control+Shift+" before the key.
            if (modifiers.HasFlag(ModifierKeys.Alt))
            {
                displayStringFinal = "Alt+";
            }
            if (modifiers.HasFlag(ModifierKeys.Control))
            {
                displayStringFinal += "Control+";
            }
            if (modifiers.HasFlag(ModifierKeys.Shift))
            {
                displayStringFinal += "Shift+";
            }
            if (modifiers.HasFlag(ModifierKeys.Windows))
            {
                displayStringFinal += "Windows+";
            }
            // Punctuation and digit keys are written as their characters, matching the reader's
            // tokens, so Key.Oem6 gives "]".
            if (element.Key == Key.Oem6)
            {
                displayStringFinal += "]";
            }
            else if (element.Key == Key.OemPeriod)
            {
                displayStringFinal += ".";
            }
            else if (element.Key == Key.OemComma)
            {
                displayStringFinal += ",";
            }
            else if (element.Key == Key.Oem4)
            {
                displayStringFinal += "[";
            }
            else if (element.Key == Key.OemPlus)
            {
                displayStringFinal += "=";
            }
            else if (element.Key == Key.Oem5)
            {
                displayStringFinal += "\\";
            }
            else if (element.Key == Key.D0)
            {
                displayStringFinal += "0";
            }
            else if (element.Key == Key.D1)
            {
                displayStringFinal += "1";
            }
            else if (element.Key == Key.D2)
            {
                displayStringFinal += "2";
            }
            else if (element.Key == Key.D3)
            {
                displayStringFinal += "3";
            }
            else if (element.Key == Key.D4)
            {
                displayStringFinal += "4";
            }
            else if (element.Key == Key.D5)
            {
                displayStringFinal += "5";
            }
            else if (element.Key == Key.D6)
            {
                displayStringFinal += "6";
            }
            else if (element.Key == Key.D7)
            {
                displayStringFinal += "7";
            }
            else if (element.Key == Key.D8)
            {
                displayStringFinal += "8";
            }
            else if (element.Key == Key.D9)
            {
                displayStringFinal += "9";
            }
            else if (element.Key == Key.OemSemicolon)
            {
                displayStringFinal += ";";
            }
            else if (element.Key == Key.Oem3)
            {
                displayStringFinal += "`";
            }
            else if (element.Key == Key.Oem2)
            {
                displayStringFinal += "?";
            }
            else
            {
                // Every other key writes its enum name, so Key.A gives "A" and Key.F12 gives
                // "F12".
                displayStringFinal += element.Key.ToString();
            }
        }
        else
        {
            // Use display string on save first.
            displayStringFinal = element.DisplayString;
        }
        // Reconstruct to make sure the display string is correct. Ex: the reserved symbols are lost on lose focus when typing, so returns an empty string.
        var finalKeyGesture = new KeyGesture(element.Key, element.Modifiers, displayStringFinal);
        // Writes the rebuilt gesture's display string as the element text, then ends the element
        // the caller opened.
        xmlWriter.WriteString(finalKeyGesture.DisplayString);
        xmlWriter.WriteEndElement();
        return Task.FromResult(0);
    }
}
