/*
 * Draws a busy spinner of ten dots spaced evenly on a circle and turns it by one dot spacing per
 * timer tick. Dot size and circle radius both feed SetWidths, which sizes the dots and the canvas,
 * while HandleLoaded places the dots once using the radius at that moment. HandleVisibleChanged
 * starts the timer when the control becomes visible and stops it when hidden, and HandleUnloaded
 * also stops it. The pointer shows a wait cursor while over the control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Interaction logic for CircularProgressBar.xaml
    /// </summary>
    public partial class CircularProgressBar : UserControl
    {
        /// <summary>
        /// Ticks every 125 ms at ContextIdle priority, behind input and rendering; at 36 degrees
        /// per tick the spinner turns fully in ten ticks, 1.25 seconds.
        /// </summary>
        private readonly DispatcherTimer animationTimer;
        private double mEclipseRadius;
        private double mProgressRadius;

        public CircularProgressBar()
        {
            InitializeComponent();
            animationTimer = new DispatcherTimer(DispatcherPriority.ContextIdle, Dispatcher)
            {
                Interval = new TimeSpan(0, 0, 0, 0, 125)
            };
        }

        public string ProgressText
        {
            get
            {
                return ProgressTextBlock.Text;
            }
            set
            {
                ProgressTextBlock.Text = value;
            }
        }

        public Brush FillBrush
        {
            get
            {
                // Reading returns only the first dot's brush; the setter paints all ten so they
                // stay alike.
                return C0.Fill;
            }
            set
            {
                C0.Fill = value;
                C1.Fill = value;
                C2.Fill = value;
                C3.Fill = value;
                C4.Fill = value;
                C5.Fill = value;
                C6.Fill = value;
                C7.Fill = value;
                C8.Fill = value;
                C9.Fill = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the smallest, dot, circle
        /// </summary>
        public double ElipseRadius
        {
            get
            {
                return mEclipseRadius;
            }

            set
            {
                mEclipseRadius = value;
                SetWidths();
            }
        }

        /// <summary>
        /// Each dot's diameter is twice its radius, and the canvas side is twice the sum of both
        /// radii so dots placed on the circle fit: ProgressRadius 20 and ElipseRadius 4 give 8-by-8
        /// dots on a 48-by-48 canvas.
        /// </summary>
        private void SetWidths()
        {
            C0.Height = mEclipseRadius * 2;
            C1.Height = mEclipseRadius * 2;
            C2.Height = mEclipseRadius * 2;
            C3.Height = mEclipseRadius * 2;
            C4.Height = mEclipseRadius * 2;
            C5.Height = mEclipseRadius * 2;
            C6.Height = mEclipseRadius * 2;
            C7.Height = mEclipseRadius * 2;
            C8.Height = mEclipseRadius * 2;
            C9.Height = mEclipseRadius * 2;
            C0.Width = mEclipseRadius * 2;
            C1.Width = mEclipseRadius * 2;
            C2.Width = mEclipseRadius * 2;
            C3.Width = mEclipseRadius * 2;
            C4.Width = mEclipseRadius * 2;
            C5.Width = mEclipseRadius * 2;
            C6.Width = mEclipseRadius * 2;
            C7.Width = mEclipseRadius * 2;
            C8.Width = mEclipseRadius * 2;
            C9.Width = mEclipseRadius * 2;
            Canvas.Width = (mProgressRadius + mEclipseRadius) * 2;
            Canvas.Height = (mProgressRadius + mEclipseRadius) * 2;
        }

        /// <summary>
        /// Gets or sets the radius of the progress indicator
        /// </summary>
        public double ProgressRadius
        {
            get
            {
                return mProgressRadius;
            }

            set
            {
                mProgressRadius = value;
                SetWidths();
            }
        }

        /// <summary>
        /// Start and Stop attach and detach the tick handler along with running the timer, so a
        /// stopped spinner holds no subscription.
        /// </summary>
        private void Start()
        {
            animationTimer.Tick += HandleAnimationTick;
            animationTimer.Start();
        }

        private void Stop()
        {
            animationTimer.Stop();
            animationTimer.Tick -= HandleAnimationTick;
        }

        private void HandleAnimationTick(object sender, EventArgs e)
        {
            // 36 is 360 divided by 10, one dot spacing; the modulo keeps the angle from 0 to 359,
            // so 324 plus 36 becomes 0.
            SpinnerRotate.Angle = (SpinnerRotate.Angle + 36) % 360;
        }

        /// <summary>
        /// Positions use ProgressRadius as it is when this runs; later radius changes resize dots
        /// and canvas through SetWidths but do not move the dots.
        /// </summary>
        private void HandleLoaded(object sender, RoutedEventArgs e)
        {
            // An offset of pi puts dot 0 at top centre: sin pi is 0 and cos pi is -1, giving left
            // R and top 0.
            const double offset = Math.PI;
            const double step = Math.PI * 2 / 10.0;

            SetPosition(C0, offset, 0, step);
            SetPosition(C1, offset, 1, step);
            SetPosition(C2, offset, 2, step);
            SetPosition(C3, offset, 3, step);
            SetPosition(C4, offset, 4, step);
            SetPosition(C5, offset, 5, step);
            SetPosition(C6, offset, 6, step);
            SetPosition(C7, offset, 7, step);
            SetPosition(C8, offset, 8, step);
            SetPosition(C9, offset, 9, step);
        }

        /// <summary>
        /// Sets the dot's top-left corner to R plus R times the sine and cosine of its angle, so
        /// corners span 0 to 2R; dot 5, at angle 2 pi, sits at left R, top 2R.
        /// </summary>
        private void SetPosition(Ellipse ellipse, double offset, double posOffSet, double step)
        {
            ellipse.SetValue(Canvas.LeftProperty, ProgressRadius + (Math.Sin(offset + (posOffSet * step)) * ProgressRadius));
            ellipse.SetValue(Canvas.TopProperty, ProgressRadius + (Math.Cos(offset + (posOffSet * step)) * ProgressRadius));
        }

        private void HandleUnloaded(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        private void HandleVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue carries the new IsVisible flag as a boxed bool.
            if ((bool)e.NewValue)
            {
                Start();
            }
            else
            {
                Stop();
            }
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Wait;
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }
    }
}
