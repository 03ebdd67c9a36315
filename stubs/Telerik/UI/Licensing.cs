// Stand-in for Telerik's licensing entry point (Telerik.Licensing). It knows no valid key, so a key
// handed to Register is refused and the product stays unlicensed, as the product does with a key it
// does not accept; the refusal goes to the trace. The stand-in's controls show that they are
// unlicensed the way a trial is shown: a watermark over each control.
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Telerik.Licensing
{
    public static class TelerikLicensing
    {
        /// <summary>
        /// Whether a key the product accepts has been registered. The stand-in accepts none.
        /// </summary>
        public static bool IsLicensed => false;

        /// <summary>
        /// What the controls show while the product is unlicensed.
        /// </summary>
        public static string LicenseMessage { get; private set; } = "Telerik UI for WPF: no licence key is registered. Trial version.";

        /// <summary>
        /// Refuses the key: the stand-in holds no list of valid keys, so the product stays unlicensed.
        /// </summary>
        public static void Register(string licenseKey)
        {
            LicenseMessage = "Telerik UI for WPF: the licence key is not valid. Trial version.";
            Trace.TraceWarning(LicenseMessage);
        }
    }

    /// <summary>
    /// The trial watermark a control of the unlicensed product carries once it is loaded.
    /// </summary>
    internal sealed class TrialWatermark : Adorner
    {
        private TrialWatermark(UIElement control) : base(control)
        {
            IsHitTestVisible = false;
        }

        internal static void Show(FrameworkElement control)
        {
            if (TelerikLicensing.IsLicensed)
            {
                return;
            }
            control.Loaded += (sender, e) =>
            {
                var layer = AdornerLayer.GetAdornerLayer(control);
                if (layer != null && layer.GetAdorners(control)?.OfType<TrialWatermark>().Any() != true)
                {
                    layer.Add(new TrialWatermark(control));
                }
            };
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var text = new FormattedText(TelerikLicensing.LicenseMessage, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 12, Brushes.Gray, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            drawingContext.DrawText(text, new Point(4, 4));
        }
    }
}
