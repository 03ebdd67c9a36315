using System.Windows.Input;

namespace Solridex.InScribe
{
    public static partial class ModelFactory
    {
        /// <summary>A gesture of the key with the modifiers (WPF refuses a letter or digit with no modifier or Shift only).</summary>
        public static KeyGesture CreateKeyGesture(Key key, ModifierKeys modifiers)
        {
            return new KeyGesture(key, modifiers);
        }
    }
}
