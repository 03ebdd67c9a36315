/*
 * Decides whether a shortcut row is shown from five bound values: friendly name, key gesture,
 * mouse-mode flag, filter text and advanced-mode flag. The row is visible only when both the mode
 * check and the text filter pass.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Solridex.InScribe.ValueConverters
{
    public class ShortcutControlVisibilityMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other number of inputs shows the row rather than hiding it.
            if (values == null || values.Length != 5)
            {
                return Visibility.Visible;
            }

            var friendlyName = values[0] as string ?? string.Empty;
            var keyGestureDisplay = (values[1] as KeyGesture)?.DisplayString ?? string.Empty;
            // Missing or non-bool flags count as false.
            var isMouseMode = (values[2] as bool?).GetValueOrDefault();
            var filterText = values[3] as string;
            var showInAdvancedMode = (values[4] as bool?).GetValueOrDefault();

            // Rows flagged for advanced mode appear only while mouse mode is on, and all other
            // rows pass this check.
            var isVisibleByMode = isMouseMode || !showInAdvancedMode;

            bool isVisibleByFilter;
            if (!string.IsNullOrWhiteSpace(filterText))
            {
                // The filter is a case-insensitive substring match on the name or the gesture
                // text, so "ctrl" matches a gesture shown as "Ctrl+S". Blank filter text lets
                // every row through.
                if (friendlyName.IndexOf(filterText, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    isVisibleByFilter = true;
                }
                else if (keyGestureDisplay.IndexOf(filterText, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    isVisibleByFilter = true;
                }
                else
                {
                    isVisibleByFilter = false;
                }
            }
            else
            {
                isVisibleByFilter = true;
            }

            if (isVisibleByMode && isVisibleByFilter)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
