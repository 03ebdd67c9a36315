/*
 * Keeps copied and cut content in a process-wide private store instead of the system clipboard, so
 * pasting elsewhere finds only a fixed notice. WPF text boxes and data grids are hooked through
 * preview command handlers. Browser pages get an injected script that forwards copy, cut and paste
 * to the ClipboardScriptNotifyHelper methods through window.external. Every write to the store
 * passes through the ClipboardData setter, which then replaces system clipboard text with
 * SystemDefaultClipboardMessage. The UseCustomClipboard switch must be set before registering any
 * control, because each register method returns early while it is false.
 */
using Solridex.Editor.TelerikEx.Extension;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.InScribe.ClipboardManagement
{
	/// <summary>
	/// Singleton: the constructor is private, and every caller, including the script helper, goes
	/// through Instance.
	/// </summary>
	public sealed class ClipboardManager : IClipboardManager
	{
		/// <summary>
		/// Written to the system clipboard in place of real content, so a paste outside the
		/// application yields this text.
		/// </summary>
		public const string SystemDefaultClipboardMessage = "Your organization does not allow pasting here.";
		/// <summary>
		/// One trace source shared by all instances and static members; every operation logs
		/// through it.
		/// </summary>
		private static TraceSource traceSource = InScribeLoggerFactory.GetLogger(typeof(ClipboardManager).FullName);
		/// <summary>
		/// Static, so the stored clipboard is shared process-wide; it starts as an empty
		/// DataObject, not null.
		/// </summary>
		private static IDataObject _clipboardData = new DataObject();

		private readonly ClipboardScriptNotifyHelper _scriptNotifyHelper;

		/// <summary>
		/// Gates registration, the script helper and the system clipboard overwrite, but not the
		/// SetText, SetDataObject and Get methods, which keep working while it is false.
		/// </summary>
		public static bool UseCustomClipboard { get; set; } = false;

		public static ClipboardManager Instance { get; private set; } = new ClipboardManager();

		private ClipboardManager()
		{
			_scriptNotifyHelper = new ClipboardScriptNotifyHelper();
		}

		/// <summary>
		/// Every assignment also calls SetSystemClipboardValue, so storing new data is what pushes
		/// the notice onto the system clipboard.
		/// </summary>
		private static IDataObject ClipboardData
		{
			get
			{
				return _clipboardData;
			}
			set
			{
				_clipboardData = value;
				SetSystemClipboardValue();
			}
		}

		/// <summary>
		/// Returns null while UseCustomClipboard is false, so callers exposing this to a browser
		/// must handle null.
		/// </summary>
		public ClipboardScriptNotifyHelper ScriptNotifyHelper
		{
			get
			{
				if (!UseCustomClipboard)
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, "ClipboardManager: UseCustomClipboard not enabled.");
					return null;
				}

				return this._scriptNotifyHelper;
			}
		}

		/// <summary>
		/// A JavaScript function expression, not a statement; the register methods wrap it in
		/// setTimeout or an immediate call to run it. On copy and cut it sends the selected text,
		/// plus the selection's HTML when available, through external.NotifyCutCopyWithHtml,
		/// falling back to NotifyCutCopy. It then cancels the event so the browser does not write
		/// the system clipboard. On paste, editable content first tries HTML from NotifyPasteHtml;
		/// otherwise text from NotifyPaste is spliced into the target's value at its selection.
		/// iframes are hooked when they load, and the attachEvent branch hooks frame bodies
		/// instead.
		/// </summary>
		public static string CustomClipboardBrowserScript
		{
			get
			{
				return @"
				function() {
					var parentWindow = window;
					var parentDocument = document;

					var getSelectedText = function(currentWindow){
						var text = '';
						var currentDocument = currentWindow.document;

						if (currentDocument && currentWindow.getSelection)
							text = currentWindow.getSelection().toString();

						else if (currentDocument && currentDocument.selection && currentDocument.selection.type != 'Control') 
							text = currentDocument.selection.createRange().text;
						
						return text;
					};

					var getSelectedHtml = function(currentWindow){
						var html = '';
						var currentDocument = currentWindow.document;

						if (currentDocument && currentWindow.getSelection) {
							var selection = currentWindow.getSelection();
							if (selection && selection.rangeCount > 0) {
								var container = currentDocument.createElement('div');
								for (var rangeIndex = 0; rangeIndex < selection.rangeCount; rangeIndex++)
									container.appendChild(selection.getRangeAt(rangeIndex).cloneContents());
								html = container.innerHTML;
							}
						}
						else if (currentDocument && currentDocument.selection && currentDocument.selection.type == 'Text')
							html = currentDocument.selection.createRange().htmlText;

						return html;
					};

					var copyPasteEventHandler = function(currentWindow) {
						var selectedText = getSelectedText(currentWindow);
						var selectedHtml = '';
						try { selectedHtml = getSelectedHtml(currentWindow); } catch (ex) { selectedHtml = ''; }

						if (selectedHtml) {
							try {
								parentWindow.external.NotifyCutCopyWithHtml(selectedText, selectedHtml);
								return;
							} catch (ex) { }
						}

						parentWindow.external.NotifyCutCopy(selectedText);
					};

					if (document.addEventListener) {
						var addEventToDocument = function (currentWindow){
							var currentDocument = currentWindow.document;
							if(!currentDocument)
								return;

							currentDocument.addEventListener('copy', function(e){ copyPasteEventHandler(currentWindow); e.preventDefault(); });
							currentDocument.addEventListener('cut', function(e){ copyPasteEventHandler(currentWindow); e.preventDefault(); });						
							currentDocument.addEventListener('paste', function(e){
									var target = e.target;
									var handled = false;

									if (target && target.isContentEditable === true) {
										try {
											var clipboardHtml = parentWindow.external.NotifyPasteHtml();
											if (clipboardHtml) {
												currentDocument.execCommand('insertHTML', false, clipboardHtml);
												handled = true;
											}
										} catch (ex) { handled = false; }
									}

									if (!handled) {
										var clipboardText = parentWindow.external.NotifyPaste();
										if (typeof target.value !== 'undefined') {
											var selectionStart =  target.selectionStart;
											var selectionEnd = target.selectionEnd;
											target.value = target.value.substr(0, selectionStart) + clipboardText + target.value.substr(target.selectionEnd)
										}
										else if (target.isContentEditable === true) {
											currentDocument.execCommand('insertText', false, clipboardText);
										}
									}
									e.preventDefault();					
								});
						}
						
						addEventToDocument(parentWindow);

						var iframes = document.getElementsByTagName('iframe');
						for(var counter = 0; counter < iframes.length; counter++){
							iframes[counter].onload = function(){
								addEventToDocument(this.contentWindow);
							}
						}

					} else if (document.attachEvent) {
						var frames = document.getElementsByTagName('frame');
						for(var counter = 0; counter < frames.length; counter++){
							(function(currrentWindow){
							currrentWindow.document.body.attachEvent('oncopy', function (e) { copyPasteEventHandler(currrentWindow); return false; });
							currrentWindow.document.body.attachEvent('oncut', function (e) { copyPasteEventHandler(currrentWindow); return false; });
							currrentWindow.document.body.attachEvent('onpaste', function(e){
									var target = e.target;
									var handled = false;

									if (target && target.isContentEditable === true) {
										try {
											var clipboardHtml = parentWindow.external.NotifyPasteHtml();
											if (clipboardHtml) {
												currrentWindow.document.execCommand('insertHTML', false, clipboardHtml);
												handled = true;
											}
										} catch (ex) { handled = false; }
									}

									if (!handled) {
										var clipboardText = parentWindow.external.NotifyPaste();
										if (typeof target.value !== 'undefined') {
											var selectionStart =  target.selectionStart;
											var selectionEnd = target.selectionEnd;
											target.value = target.value.substr(0, selectionStart) + clipboardText + target.value.substr(target.selectionEnd)
										}
									}
									return false;				
								});
							})(frames[counter].contentWindow);
						}
					}
			}";
			}
		}

		/// <summary>
		/// Sets system clipboard's data to the default message when the custom clipboard holds data
		/// </summary>
		public static void SetSystemClipboardValue()
		{
			// Read before any overwrite, so the checks below compare against what another program
			// may have put there.
			var existingText = Clipboard.ContainsData(DataFormats.Text) ? Clipboard.GetText() : null;

			traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: Setting System Clipboard value to default value.");

			// Writes only when custom mode is on and the store holds some format. The current
			// system text must also differ from both the stored text and the notice. Example:
			// store "abc", system "xyz" becomes the notice; system already "abc" or the notice is
			// left alone.
			if (UseCustomClipboard && ClipboardData.GetFormats().Length > 0 && existingText != Instance.GetText() && existingText != SystemDefaultClipboardMessage)
			{
				traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: System Clipboard value set to default value.");

				Clipboard.SetText(SystemDefaultClipboardMessage);
			}
		}

		public void Clear()
		{
			traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: InScribe Clipboard data cleared.");

			// An empty DataObject has no formats, so the setter's system clipboard check does not
			// overwrite anything here.
			ClipboardData = new DataObject();
		}

		/// <summary>
		/// Gets data currently saved in custom clipboard.
		/// </summary>
		/// <returns></returns>
		public IDataObject GetDataObject()
		{
			// Returns the stored object itself, so changes a caller makes to it affect the stored
			// clipboard.
			return ClipboardData;
		}

		/// <summary>
		/// Gets text data currently saved in custom clipboard.
		/// </summary>
		/// <returns></returns>
		public string GetText()
		{
			traceSource.TraceEvent(TraceEventType.Information, 0, "ClipboardManager: Reading text from CustomClipboard.");

			// Unicode text is preferred over ANSI text; autoConvert true lets the data object
			// convert between formats. Null means the store has no text.
			if (ClipboardData?.GetDataPresent(DataFormats.UnicodeText, true) == true)
				return (string)ClipboardData.GetData(DataFormats.UnicodeText, true);
			if (ClipboardData?.GetDataPresent(DataFormats.Text, true) == true)
				return (string)ClipboardData.GetData(DataFormats.Text, true);

			return null;
		}

		public string GetHtml()
		{
			traceSource.TraceEvent(TraceEventType.Information, 0, "ClipboardManager: Reading html from CustomClipboard.");

			// Stored HTML is in the header-plus-markers format from BuildHtmlClipboardData; only
			// the fragment between the markers is returned for insertion.
			if (ClipboardData?.GetDataPresent(DataFormats.Html, true) == true)
				return ExtractHtmlFragment(ClipboardData.GetData(DataFormats.Html, true) as string);

			return null;
		}

		/// <summary>
		/// Sets CustomClipboard's text data to provided text value
		/// </summary>
		/// <param name="textData"></param>
		public void SetText(string textData)
		{
			traceSource.TraceEvent(TraceEventType.Information, 0, "ClipboardManager: Setting text in CustomClipboard.");

			// Null or empty text is ignored, so the previous stored content stays rather than
			// being cleared.
			if (string.IsNullOrEmpty(textData))
				return;

			// A new object replaces the old one entirely, dropping any HTML stored earlier.
			var dataObject = new DataObject();
			SetText(textData, dataObject);
			ClipboardData = dataObject;
		}

		/// <summary>
		/// Sets text data to provided text value.
		/// </summary>
		/// <param name="textData"></param>
		/// <param name="dataobject"></param>
		public void SetText(string textData, IDataObject dataobject)
		{
			traceSource.TraceEvent(TraceEventType.Information, 0, "ClipboardManager: Setting text in dataObject.");

			if (string.IsNullOrEmpty(textData))
				return;

			// Both text formats are written so readers asking for either find the same string.
			dataobject.SetData(DataFormats.UnicodeText, textData);
			dataobject.SetData(DataFormats.Text, textData);
		}

		public void SetText(string textData, string htmlData)
		{
			traceSource.TraceEvent(TraceEventType.Information, 0, "ClipboardManager: Setting text and html in CustomClipboard.");

			// HTML without text is dropped along with the text, because nothing is stored when
			// text is empty.
			if (string.IsNullOrEmpty(textData))
				return;

			var dataObject = new DataObject();
			SetText(textData, dataObject);

			// An empty htmlData leaves a text-only object, the same result as SetText(textData).
			if (!string.IsNullOrEmpty(htmlData))
				dataObject.SetData(DataFormats.Html, BuildHtmlClipboardData(htmlData));

			ClipboardData = dataObject;
		}

		private static string BuildHtmlClipboardData(string htmlFragment)
		{
			// D10 pads each offset to ten digits, so the header has the same byte length whatever
			// the offsets are, as long as each stays under ten digits.
			const string header = "Version:0.9\r\nStartHTML:{0:D10}\r\nEndHTML:{1:D10}\r\nStartFragment:{2:D10}\r\nEndFragment:{3:D10}\r\n";
			const string htmlPrefix = "<html>\r\n<body>\r\n<!--StartFragment-->";
			const string htmlSuffix = "<!--EndFragment-->\r\n</body>\r\n</html>";

			// Measures the header with zero offsets, which is valid because of the fixed width.
			// The header is 105 bytes and the prefix 36, so StartFragment is 141. A 9-byte
			// fragment "<b>hi</b>" gives EndFragment 150 and, with the 36-byte suffix, EndHTML
			// 186.
			int headerLength = Encoding.UTF8.GetByteCount(string.Format(header, 0, 0, 0, 0));
			int startHtml = headerLength;
			int startFragment = startHtml + Encoding.UTF8.GetByteCount(htmlPrefix);
			// Offsets are counted in UTF-8 bytes, not characters, so non-ASCII fragments move the
			// later offsets by their encoded size.
			int endFragment = startFragment + Encoding.UTF8.GetByteCount(htmlFragment);
			int endHtml = endFragment + Encoding.UTF8.GetByteCount(htmlSuffix);

			return string.Format(header, startHtml, endHtml, startFragment, endFragment) + htmlPrefix + htmlFragment + htmlSuffix;
		}

		/// <summary>
		/// Returns the text between the two markers, or the whole input when either marker is
		/// missing or they are out of order. Example:
		/// "...&lt;!--StartFragment--&gt;&lt;b&gt;hi&lt;/b&gt;&lt;!--EndFragment--&gt;..." gives
		/// "&lt;b&gt;hi&lt;/b&gt;".
		/// </summary>
		private static string ExtractHtmlFragment(string clipboardHtml)
		{
			if (string.IsNullOrEmpty(clipboardHtml))
				return clipboardHtml;

			int start = clipboardHtml.IndexOf("<!--StartFragment-->", StringComparison.OrdinalIgnoreCase);
			int end = clipboardHtml.IndexOf("<!--EndFragment-->", StringComparison.OrdinalIgnoreCase);

			if (start >= 0 && end >= start)
			{
				// Skips the 20-character start marker so it is not part of the result.
				start += "<!--StartFragment-->".Length;
				return clipboardHtml.Substring(start, end - start);
			}

			return clipboardHtml;
		}

		/// <summary>
		/// Sets dataObject and CustomClipboard.
		/// </summary>
		/// <param name="dataobject"></param>
		public void SetDataObject(IDataObject dataobject)
		{
			traceSource.TraceEvent(TraceEventType.Information, 0, "ClipboardManager: Setting CustomClipboard dataObject.");

			// A null object is ignored and the current store is kept.
			if (dataobject == null)
				return;

			ClipboardData = dataobject;
		}

		/// <summary>
		/// Register UI elements to use CustomClipboard
		/// </summary>
		/// <param name="element"></param>
		public void RegisterClipboardEvent(DependencyObject element)
		{
			RegisterClipboardEvents(element);
		}

		/// <summary>
		/// Register UI elements to use CustomClipboard
		/// </summary>
		/// <param name="element"></param>
		public static void RegisterClipboardEvents(DependencyObject element)
		{
			// Returns without hooking anything while custom mode is off, so registration done
			// before enabling has no lasting effect.
			if (!UseCustomClipboard)
			{
				traceSource.TraceEvent(TraceEventType.Warning, 0, "ClipboardManager: UseCustomClipboard not enabled.");
				return;
			}

			traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: Registering InScribe Custom Clipboard events to DependencyObject: {element.GetType().FullName}.");

			// Only the given element gets a handler; preview command events from its descendants
			// reach it by routing.
			AddEventHandlersToTextBoxes(element);
		}

		/// <summary>
		/// Registers Custom Clipboard events for any webBrowser element
		/// </summary>
		/// <param name="browser"></param>
		public static void RegisterBrowserClipboardEvents(WebBrowser browser)
		{
			if (!UseCustomClipboard)
			{
				traceSource.TraceEvent(TraceEventType.Warning, 0, "ClipboardManager: UseCustomClipboard not enabled.");
				return;
			}

			traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: Registering InScribe Custom Clipboard events to webBrowser: {browser.Name}");

			// The script is a function expression, so setTimeout with a 1 ms delay both calls it
			// and runs it after the current script turn.
			browser.InvokeScript("execScript", "setTimeout(" + CustomClipboardBrowserScript + ", 1);");
		}

		/// <summary>
		/// Registers Custom Clipboard events for any webView element
		/// </summary>
		/// <param name="browser"></param>
		public static void RegisterWebView2ClipboardEvents(Microsoft.Web.WebView2.Wpf.WebView2 browser)
		{
			if (!UseCustomClipboard)
			{
				traceSource.TraceEvent(TraceEventType.Warning, 0, "ClipboardManager: UseCustomClipboard not enabled.");
				return;
			}


			traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: Registering InScribe Custom Clipboard events to webView2 browser:{browser.Name}");

			// Wraps the function expression in parentheses and calls it immediately. The call is
			// not awaited, and CoreWebView2 must already be initialised.
			browser.CoreWebView2.ExecuteScriptAsync("(" + CustomClipboardBrowserScript + ")();");
		}

		#region PRIVATE/INTERNAL METHODS

		private static void AddEventHandlersToTextBoxes(DependencyObject parent)
		{
			traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: Adding CustomClipboard event handler to DependencyObject: {parent.GetType().FullName}");

			if (parent is UIElement element)
			{
				// Removing first makes registration idempotent; adding the same handler twice
				// would run each cut, copy and paste twice.
				CommandManager.RemovePreviewExecutedHandler(element, UIElement_PreviewExecuted);
				CommandManager.AddPreviewExecutedHandler(element, UIElement_PreviewExecuted);
				traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: CustomClipboard event handler added to UIElement: {element.GetType().FullName}");
			}
		}

		private static void UIElement_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: PreviewExecutedHandler invoked on {e.OriginalSource.GetType().FullName}.");

			// Only TextBox and DataGrid sources are handled; commands from any other source pass
			// through untouched.
			if (e.OriginalSource is TextBox txtBox)
			{
				traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: PreviewExecutedHandler invoked on TextBox.");

				TextBox_PreviewExecuted(txtBox, e);
			}
			else if (e.OriginalSource is DataGrid dataGrid)
			{
				traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: PreviewExecutedHandler invoked on DataGrid.");

				DataGrid_PreviewExecuted(dataGrid, e);
			}
		}


		/// <summary>
		/// Invoked when a TextBox is trying to do copy/cut/paste
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void TextBox_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var txtBox = e.OriginalSource as TextBox;
			if (txtBox == null)
			{
				traceSource.TraceEvent(TraceEventType.Warning, 0, $"ClipboardManager: CustomClipboard event invoked on non-textBox element: {e.OriginalSource.GetType().FullName}");
				return;
			}

			// Commands are matched by identity with the shared ApplicationCommands instances;
			// anything other than Cut, Copy and Paste falls through unhandled.
			if (ReferenceEquals(e.Command, ApplicationCommands.Cut))
			{
				traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: CustomClipboard cut event invoked on TextBox: {txtBox.Name}");

				Instance.SetText(txtBox.SelectedText);
				// The selection is removed even when it was empty, in which case SetText stored
				// nothing and the old content remains.
				txtBox.SelectedText = string.Empty;
				e.Handled = true;
			}
			else if (ReferenceEquals(e.Command, ApplicationCommands.Copy))
			{
				traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: CustomClipboard copy event invoked on TextBox: {txtBox.Name}");

				Instance.SetText(txtBox.SelectedText);
				e.Handled = true;
			}
			else if (ReferenceEquals(e.Command, ApplicationCommands.Paste))
			{
				traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: CustomClipboard paste event invoked on TextBox: {txtBox.Name}");

				var textData = Instance.GetText();

				// With nothing stored, e.Handled stays false and the paste continues to the text
				// box's own handling.
				if (!string.IsNullOrEmpty(textData))
				{
					var oldSelectionStart = txtBox.SelectionStart;
					var oldSelectionLength = txtBox.SelectionLength;
					var oldCaretIndex = txtBox.CaretIndex;

					// Removes the current selection first. Example: "abcdef" with selection start
					// 1 and length 2 becomes "adef".
					var newTextBoxText = txtBox.Text.Substring(0, oldSelectionStart) + txtBox.Text.Substring(oldSelectionStart + oldSelectionLength);
					// Inserts at the caret index into the text with the selection removed.
					// Continuing the example with a caret index of 1 and stored "XY", the result
					// is "aXYdef" and the caret moves to 3.
					var completeText = string.Concat(newTextBoxText.AsSpan(0, txtBox.CaretIndex), textData) + newTextBoxText.Substring(oldCaretIndex);
					oldCaretIndex += textData.Length;

					// A MaxLength of 0 means no limit. Otherwise the result is cut to MaxLength
					// characters and the caret placed at the end.
					if (txtBox.MaxLength > 0)
					{
						if (txtBox.MaxLength < completeText.Length)
						{
							completeText = completeText.Substring(0, txtBox.MaxLength);
							oldCaretIndex = txtBox.MaxLength;
						}
					}
					// Replacing the whole text through SelectedText applies the assembled result
					// in one edit.
					txtBox.SelectAll();
					txtBox.SelectedText = completeText;
					txtBox.CaretIndex = oldCaretIndex;

					e.Handled = true;
				}
			}
		}

		private static void DataGrid_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var sourceDataGrid = (DataGrid)e.OriginalSource;

			// Only Copy is intercepted; Cut and Paste on a grid continue to its own handling.
			if (ReferenceEquals(e.Command, ApplicationCommands.Copy))
			{
				traceSource.TraceEvent(TraceEventType.Information, 0, $"ClipboardManager: CustomClipboard copy event invoked on DataGrid: {sourceDataGrid.Name}");

				var stringBuilder = new StringBuilder();
				foreach (var item in sourceDataGrid.SelectedCells)
				{
					// Cells whose displayed content is not a TextBlock are skipped. Each included
					// cell is followed by a tab, all on one line, so cells "A" and "B" give
					// "A\tB\t".
					if (item.Column.GetCellContent(item.Item) is TextBlock content)
					{
						stringBuilder.Append($"{content.Text}\t");
					}
				}
				// If no cell yields text the string is empty and SetText stores nothing, yet the
				// copy is still marked handled.
				Instance.SetText(stringBuilder.ToString());

				e.Handled = true;
			}
		}

		#endregion
	}

	/// <summary>
	/// Script in the hosted browser calls these methods through window.external, and COM visibility
	/// lets a WPF WebBrowser host expose an instance of this class to that script.
	/// </summary>
	[ComVisible(true)]
	public class ClipboardScriptNotifyHelper
	{
		public void NotifyCutCopy(string message)
		{
			ClipboardManager.Instance.SetText(message);
		}

		public string NotifyPaste()
		{
			// Returns null when the store has no text; the browser script inserts whatever it
			// receives.
			return ClipboardManager.Instance.GetText();
		}

		public void NotifyCutCopyWithHtml(string text, string html)
		{
			// Text and HTML are stored together; empty text stores nothing, even when HTML was
			// given.
			ClipboardManager.Instance.SetText(text, html);
		}

		public string NotifyPasteHtml()
		{
			// Returns only the HTML fragment, or null, which makes the paste script fall back to
			// plain text.
			return ClipboardManager.Instance.GetHtml();
		}
	}
}
