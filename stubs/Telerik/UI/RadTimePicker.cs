// Stand-in for Telerik's time picker (Telerik.Windows.Controls.RadTimePicker): a plain WPF Control
// that holds the picked time in a bindable property. Nothing is drawn.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTimePicker : Control
    {
        public RadTimePicker() => Telerik.Licensing.TrialWatermark.Show(this);

        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(
            nameof(SelectedValue), typeof(DateTime?), typeof(RadTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public DateTime? SelectedValue
        {
            get => (DateTime?)GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }

        /// <summary>What an empty picker shows.</summary>
        public object DateTimeWatermarkContent { get; set; }
    }
}
