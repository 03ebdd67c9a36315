/*
 * Builds tooltip text by looking up the shortcut whose dictionary key is the converter parameter
 * and combining its display text with its key gesture text. When the dictionary is empty, the key
 * is absent, or the item has no display text, the parameter's own string is returned instead.
 */
using Solridex.InScribe.Windows.Shortcuts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Solridex.InScribe.ValueConverters
{
    public class ShortcutToKeyGestureTooltip : IValueConverter
    {
        public object Convert(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Dictionary<string, ShortcutViewModel> shortcuts && shortcuts.Count > 0)
            {
                var key = parameter as string;
                if (shortcuts.TryGetValue(key, out var item))
                {
                    var keyGesture = item.Key;
                    if (keyGesture != null)
                    {
                        // An empty DisplayString falls back to the gesture's culture-specific
                        // text, using the binding's culture.
                        var keyGestureString = string.IsNullOrWhiteSpace(keyGesture.DisplayString) ? keyGesture.GetDisplayStringForCulture(culture) : keyGesture.DisplayString;

                        // With no usable gesture text, the display text is returned alone.
                        if (string.IsNullOrWhiteSpace(keyGestureString))
                        {
                            if (!string.IsNullOrEmpty(item.Display))
                            {
                                return item.Display;
                        }
                    }
                    else
                        {
                            if (!string.IsNullOrEmpty(item.Display))
                            {
                                // For example, a display of "Save" with gesture text "Ctrl+S"
                                // gives "Save (Ctrl+S)".
                                return $"{item.Display} ({keyGestureString})";
                        }
                    }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(item.Display))
                        {
                            return item.Display;
                        }
                    }
                }
            }
            return parameter?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
