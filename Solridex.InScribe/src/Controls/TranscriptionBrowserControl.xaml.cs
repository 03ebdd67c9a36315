/*
 * Hosts a WPF WebBrowser that shows transcriptions, and passes two bool dependency properties on
 * to a WebBrowserHostUIHandler that wraps that browser. Navigate sends a null address to
 * about:blank, and adds a query flag to other addresses when the handler has printing turned off.
 * Each load that has a URI gets a script that points the page's print template at a local file
 * beside the executable. Browser Navigated events are raised again as OnNavigated, and any handler
 * exceptions are logged.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Solridex.InScribe.Controls
{
	public partial class TranscriptionBrowserControl : UserControl
	{
		/// <summary>
		/// Added to the address text exactly as written, so "...?id=5" becomes
		/// "...?id=5&amp;noprinting=1".
		/// </summary>
		private static readonly string DisablePrintingUrlArg = "&noprinting=1";

		public static readonly DependencyProperty IsPrintingEnabledProperty
			= DependencyProperty.Register(nameof(IsPrintingEnabled), typeof(bool), typeof(TranscriptionBrowserControl));
		public static readonly DependencyProperty IsWebBrowserContextMenuEnabledProperty
			= DependencyProperty.Register(nameof(IsWebBrowserContextMenuEnabled), typeof(bool), typeof(TranscriptionBrowserControl));

		private TraceSource traceSource;
		private WebBrowserHostUIHandler wbHandler;

		public event EventHandler OnNavigated;

		public TranscriptionBrowserControl()
		{
			this.traceSource = InScribeLoggerFactory.GetLogger(this.GetType().FullName);

			InitializeComponent();

			// This must run after InitializeComponent, because that call is what sets the browser
			// field.
			this.wbHandler = new WebBrowserHostUIHandler(this.browser);
		}

		public bool IsPrintingEnabled
		{
			get => (bool)this.GetValue(IsPrintingEnabledProperty);
			set => this.SetValue(IsPrintingEnabledProperty, value);
		}

		public bool IsWebBrowserContextMenuEnabled
		{
			get => (bool)this.GetValue(IsWebBrowserContextMenuEnabledProperty);
			set => this.SetValue(IsWebBrowserContextMenuEnabledProperty, value);
		}

		/// <summary>
		/// The handler's copies of these flags are what Navigate and the host UI read, so each
		/// change is pushed to them here.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			if (e.Property == IsPrintingEnabledProperty)
			{
				this.wbHandler.IsPrintingEnabled = this.IsPrintingEnabled;
			}
			else if (e.Property == IsWebBrowserContextMenuEnabledProperty)
			{
				this.wbHandler.IsWebBrowserContextMenuEnabled = this.IsWebBrowserContextMenuEnabled;
			}
		}

		/// <summary>
		/// Exceptions from OnNavigated subscribers are logged and swallowed here rather than thrown
		/// back into the browser's event.
		/// </summary>
		private void browser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "browser_Navigated");

			try
			{
				this.OnNavigated?.Invoke(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0,
											$"Exception in {nameof(browser_Navigated)}: {ex}");
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		public void Navigate(Uri address)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "Navigate");

			try
			{
				if (address == null)
				{
					this.browser.Navigate("about:blank");
					return;
				}

				// The handler's flag is used, not the dependency property, although
				// OnPropertyChanged keeps the two in step.
				this.browser.Navigate(address.ToString() + (this.wbHandler.IsPrintingEnabled ? string.Empty : DisablePrintingUrlArg));
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		public void NavigateToString(string content)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "NavigateToString");

			try
			{
				// Calls made before the browser has loaded do nothing, and the content is dropped.
				if (this.browser.IsLoaded)
				{
					// Null, empty or whitespace-only content clears the page instead of showing an
					// empty document.
					if (string.IsNullOrWhiteSpace(content))
					{
						this.browser.Navigate("about:blank");
					}
					else
					{
						this.browser.NavigateToString(content);
					}
				}
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		private void Browser_LoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "Browser_LoadCompleted");

			try {
				// Loads with no URI skip the script injection.
				if (e.Uri == null) {
					return;
				}

				// Builds the file URI of pt\pt_main.htm inside the directory of the running
				// executable.
				Uri path = new Uri(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), @"pt\pt_main.htm"));
				// Backslashes are doubled so they survive inside the single-quoted JavaScript
				// literal. The script runs after a 1 ms timeout. If top.printing exists, it wraps
				// sx.set so that each call is followed by resetting templateURL to this file, and
				// it wraps Preview so the template is set before previewing.
				string uriStringDoubleStrippedSpaces = path.AbsoluteUri.Replace(@"\", @"\\");

				// Capture changes to the source
				this.browser.InvokeScript("eval", "setTimeout(\r\n\t\t\t\t\tfunction() {\r\n\t\t\t\t\t   if(top.printing) {\r\n\t\t\t\t\t\t   var newPtUrl = '" + uriStringDoubleStrippedSpaces + "';\r\n\t\t\t\t\t\t   var oldSet = top.printing.sx.set;\r\n\t\t\t\t\t\t   var oldPreview = top.printing.sx.Preview;\r\n\t\t\t\t\t\t   top.printing.sx.set = function(props) {\r\n\t\t\t\t\t\t\t   oldSet(props); oldSet({templateURL: newPtUrl});\r\n\t\t\t\t\t\t   };\r\n\t\t\t\t\t\t   top.printing.sx.Preview = function(frame) { \r\n\t\t\t\t\t\t\t   oldSet({templateURL: newPtUrl});\r\n\t\t\t\t\t\t\t   oldPreview(frame);\r\n\t\t\t\t\t\t   };\r\n\t\t\t\t\t   }\r\n\t\t\t\t\t}, 1);");
			}
			catch (Exception ex) {
				this.traceSource.TraceEvent(TraceEventType.Error, 0,
										$"Exception in {nameof(Browser_LoadCompleted)}: {ex}");
			}
			finally {
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
	}
}
