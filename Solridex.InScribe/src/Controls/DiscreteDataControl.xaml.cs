/*
 * Hosts a XAML-defined user control; the constructor only creates a logger named after the runtime
 * type and then builds the visual tree from the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace Solridex.InScribe.Controls
{
    public partial class DiscreteDataControl : UserControl
    {
        /// <summary>
        /// Trace logging
        /// </summary>
        private TraceSource traceSource;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DiscreteDataControl()
        {
            traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
            InitializeComponent();
        }
    }
}
