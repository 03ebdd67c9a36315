/*
 * Code-behind for a user control that logs through a trace source and lets callers focus its
 * associate-name text box.
 */
using System.Diagnostics;
using System.Windows.Controls;

namespace Solridex.InScribe.Controls
{
	/// <summary>
	/// Interaction logic for TranscriptionCCsControl.xaml
	/// </summary>
	public partial class TranscriptionCCsControl : UserControl
	{
		private TraceSource traceSource;

		public TranscriptionCCsControl()
		{
			this.traceSource = InScribeLoggerFactory.GetLogger(this.GetType().FullName);

			this.InitializeComponent();
		}

		/// <summary>
		/// Moves keyboard focus to the associate-name text box.
		/// </summary>
		public void FocusTextBox()
		{
			this.associateNameTextBox.Focus();
		}
	}
}
