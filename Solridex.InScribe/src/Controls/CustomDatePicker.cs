/*
 * Extends the WPF DatePicker so an optional MinimumDate and MaximumDate both limit the calendar's
 * visible range and clamp SelectedDate whenever either bound or the selection changes. Typed text
 * is parsed when the control loses keyboard focus, first with the culture's short or long date
 * pattern and then with a general parse. Exceptions in the clamping and parsing handlers are
 * written to a trace source created in the constructor.
 */
using Solridex.Core;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Date picker that keeps the selected date between MinimumDate and MaximumDate and parses the typed text when it loses focus
    /// </summary>
    public class CustomDatePicker : DatePicker
    {
        /// <summary>
        /// Logger named after the runtime type's full name, created in the constructor.
        /// </summary>
        private TraceSource traceSource;

        public static readonly DependencyProperty MaximumDateProperty = DependencyProperty.Register("MaximumDate", typeof(DateTime?), typeof(CustomDatePicker), new PropertyMetadata(null));

        public static readonly DependencyProperty MinimumDateProperty = DependencyProperty.Register("MinimumDate", typeof(DateTime?), typeof(CustomDatePicker), new PropertyMetadata(null));

        public DateTime? MaximumDate
        {
            get { return (DateTime?)GetValue(MaximumDateProperty); }
            set { SetValue(MaximumDateProperty, value); }
        }

        public DateTime? MinimumDate
        {
            get { return (DateTime?)GetValue(MinimumDateProperty); }
            set { SetValue(MinimumDateProperty, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            try
            {
                // A change to a bound updates the calendar's display range and then falls through
                // to clamping. Changes to any property other than the two bounds and SelectedDate
                // stop here.
                if (ReferenceEquals(e.Property, MinimumDateProperty))
                {
                    DisplayDateStart = MinimumDate;
                }
                else if (ReferenceEquals(e.Property, MaximumDateProperty))
                {
                    DisplayDateEnd = MaximumDate;
                }
                else if (!ReferenceEquals(e.Property, SelectedDateProperty))
                {
                    return;
                }

                if (!SelectedDate.HasValue)
                {
                    return;
                }

                // The minimum is checked first, and the method returns after clamping to it.
                // Setting SelectedDate re-enters this method, which checks the new value again.
                // For example, with a minimum of the 1st and a selection of the previous day, the
                // selection becomes the 1st.
                if (MinimumDate.HasValue)
                {
                    if (SelectedDate.Value < MinimumDate.Value)
                    {
                        SelectedDate= MinimumDate.Value;
                        return;
                    }
                }

                if (MaximumDate.HasValue)
                {
                    // When the bounds are inverted and the minimum is after the maximum, the
                    // maximum is not applied, so the minimum wins. With a minimum of the 10th and
                    // a maximum of the 5th, a selection of the 8th is raised to the 10th and stays
                    // there instead of alternating between the two bounds.
                    if (SelectedDate.Value > MaximumDate.Value && !(MinimumDate.HasValue && MinimumDate.Value > MaximumDate.Value))
                    {
                        SelectedDate = MaximumDate.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CustomDatePicker_OnPropertyChanged: {0}", ex);
            }
        }

        public CustomDatePicker()
        {
            traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
            CalendarOpened += date_CalendarOpened;
            LostKeyboardFocus += CustomDatePicker_LostKeyboardFocus;
        }

        /// <summary>
        /// Selects today and then clears it again, so SelectedDate ends up null. The first
        /// assignment passes through the clamping in OnPropertyChanged like any other change, and
        /// the null value stops before clamping.
        /// </summary>
        private void date_CalendarOpened(object sender, RoutedEventArgs e)
        {
            if (!SelectedDate.HasValue)
            {
                SelectedDate = DateTime.Today;
                SelectedDate = null;
            }
        }

        private static DateTime? ConvertTextToDate(string dateString, DatePickerFormat datePickerFormat)
        {
            if (string.IsNullOrWhiteSpace(dateString))
                return null;

            // The long format uses the culture's long date pattern "D", and any other format uses
            // the short pattern "d". If the exact parse fails, a general parse under the same
            // culture is tried, and text that matches neither gives null.
            var dateFormat = datePickerFormat == DatePickerFormat.Long ? "D" : "d";
            if (DateTime.TryParseExact(dateString, dateFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date))
            {
                return date;
            }

            if (DateTime.TryParse(dateString, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                return date;
            }

            return null;
        }

        private void CustomDatePicker_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                var text = Text;
                // Replaces the selection with whatever the text parses to, so blank or unparsable
                // text clears SelectedDate. OnPropertyChanged then clamps the new value.
                SelectedDate = ConvertTextToDate(text, SelectedDateFormat);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CustomDatePicker_LostKeyboardFocus: {0}", ex);
            }
        }
    }
}
