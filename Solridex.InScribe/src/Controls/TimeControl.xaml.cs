/*
 * Edits a time of day as 12-hour hours, minutes and an AM/PM choice, and keeps them in step with a
 * 24-hour TimeSpan Value. OnPropertyChanged is the hub: changes to Hours, Minutes or SelectedAMPM
 * rebuild Value through SetValue, while a change to Value splits it back into parts through
 * SetTimeComponents and refreshes ValueText. Out-of-range hours or minutes are reverted, and
 * 24-hour hour entries are folded into 12-hour form. Many assignments here re-enter
 * OnPropertyChanged, so the order of the steps matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.InScribe.Controls
{
    public partial class TimeControl : UserControl
    {
        /// <summary>
        /// Read-only mirror of Value in TimeSpan text form, for example "14:30:00", or null when
        /// Value is null.
        /// </summary>
        public static readonly DependencyProperty ValueTextProperty =
            DependencyProperty.Register("ValueText", typeof(string), typeof(TimeControl));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(TimeSpan?), typeof(TimeControl));

        public static readonly DependencyProperty HoursProperty =
            DependencyProperty.Register("Hours", typeof(int?), typeof(TimeControl));

        public static readonly DependencyProperty MinutesProperty =
            DependencyProperty.Register("Minutes", typeof(int?), typeof(TimeControl));

        public static readonly DependencyProperty SelectedAMPMProperty =
            DependencyProperty.Register("SelectedAMPM", typeof(string), typeof(TimeControl));

        public static readonly DependencyProperty AMPMListProperty =
            DependencyProperty.Register("AMPMList", typeof(IEnumerable<string>), typeof(TimeControl));

        public string ValueText
        {
            get => (string)GetValue(ValueTextProperty);
            set => SetValue(ValueTextProperty, value);
        }

        public TimeSpan? Value
        {
            get => (TimeSpan?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public int? Hours
        {
            get => (int?)GetValue(HoursProperty);
            set => SetValue(HoursProperty, value);
        }

        public int? Minutes
        {
            get => (int?)GetValue(MinutesProperty);
            set => SetValue(MinutesProperty, value);
        }

        public string SelectedAMPM
        {
            get => (string)GetValue(SelectedAMPMProperty);
            set => SetValue(SelectedAMPMProperty, value);
        }

        public IEnumerable<string> AMPMList
        {
            get => (IEnumerable<string>)GetValue(AMPMListProperty);
            set => SetValue(AMPMListProperty, value);
        }

        public TimeControl()
        {
            InitializeComponent();

            // Assigning AMPMList raises its change handler, which sets SelectedAMPM to the first
            // entry, "AM".
            var list = new List<string>();
            list.Add("AM");
            list.Add("PM");

            this.AMPMList = list;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == HoursProperty)
            {
                var newValue = (int?)e.NewValue;
                var oldValue = (int?)e.OldValue;

                if (newValue is not null)
                {
                    // Setting Hours back to the old value re-enters this handler with that value,
                    // which then rebuilds Value as usual.
                    if (newValue < 0 || newValue > 23)
                    {
                        Hours = oldValue;
                        return;
                    }
                    else if (newValue == 0)
                    {
                        // Hour 0 becomes 12 AM. Assigning 12 re-enters and calls SetValue with
                        // whatever period is current, and switching to AM then rebuilds Value
                        // again, giving 00:mm.
                        Hours = 12;

                        SelectedAMPM = AMPMList.Where(i => i == "AM").FirstOrDefault();
                        return;
                    }
                    else if (newValue > 12)
                    {
                        // Hours 13 to 23 become 1 to 11 PM; for example 18 becomes 6, the period
                        // becomes PM, and the final Value is 18:mm.
                        Hours = newValue - 12;

                        SelectedAMPM = AMPMList.Where(i => i == "PM").FirstOrDefault();
                        return;
                    }
                }

                SetValue();
            }
            else if (e.Property == MinutesProperty)
            {
                var newValue = (int?)e.NewValue;
                var oldValue = (int?)e.OldValue;

                if (newValue is not null)
                {
                    // Minutes must be 0 to 59; anything else reverts to the previous value.
                    if (newValue < 0 || newValue > 59)
                    {
                        Minutes = oldValue;
                        return;
                    }
                }

                SetValue();
            }
            else if (e.Property == SelectedAMPMProperty)
            {             
                SetValue();
            }
            else if (e.Property == AMPMListProperty)
            {
                // An empty list leaves SelectedAMPM null, and SetValue then treats the hours as
                // PM.
                SelectedAMPM = AMPMList.FirstOrDefault();
            }
            else if (e.Property == ValueProperty)
            {
                // SetTimeComponents assigns the period, hours and minutes one at a time, and each
                // assignment re-enters this handler and calls SetValue.
                SetTimeComponents();

                if (Value != null)
                {
                    ValueText = Value.ToString();
                }
                else
                {
                    ValueText = null;
                }
            }
        }

        private void SetValue()
        {
            // Value exists only when both Hours and Minutes are set; clearing either clears Value.
            if (Hours != null && Minutes != null)
            {
                int hours = (int)Hours;
                int minutes = (int)Minutes;

                // 12 AM maps to hour 0, and any other AM hour is kept unchanged.
                if (SelectedAMPM == "AM")
                {
                    if (hours == 12)
                    {
                        hours = 0;
                    }
                }
                else
                {
                    // Any period other than "AM" adds 12 except for 12 itself, so 7 becomes 19 and
                    // 12 PM stays 12.
                    if (hours != 12)
                    {
                        hours += 12;
                    }
                }

                TimeSpan value = new TimeSpan(hours, minutes, 0);

                Value = value;
            }
            else
            {
                Value = null;
            }
        }

        private void SetTimeComponents()
        {
            if (Value != null)
            {
                int hours = Value.Value.Hours;
                int minutes = Value.Value.Minutes;

                bool isPM = false;

                // Uses the Hours component, so any whole days in Value are ignored. For example 0
                // becomes 12 AM, 12 becomes 12 PM, and 15 becomes 3 PM.
                if (hours >= 12)
                {
                    if (hours != 12)
                    {
                        hours = hours - 12;
                    }

                    isPM = true;
                }
                else if (hours == 0)
                {
                    hours = 12;
                }

                string period = isPM ? "PM" : "AM";
                // The period is set before Hours and Minutes, so the SetValue calls those two
                // trigger see the new period.
                SelectedAMPM = AMPMList.Where(i => i == period).FirstOrDefault();

                Hours = hours;
                Minutes = minutes;
            }
            else
            {
                Hours = null;
                Minutes = null;
            }
        }

        private void txt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox txt = (TextBox)sender;

            // Lets through digits from both the top row and the numpad, plus editing and
            // navigation keys; every other key is suppressed by marking it handled.
            switch (e.Key)
            {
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
                case Key.Back:
                case Key.Tab:
                case Key.Left:
                case Key.Up:
                case Key.Right:
                case Key.Down:
                case Key.Delete:
                    break;

                default:
                    e.Handled = true;
                    break;
            }
        }
    }
}
