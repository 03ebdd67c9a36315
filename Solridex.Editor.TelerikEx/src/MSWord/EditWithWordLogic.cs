using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Editor.Common;

namespace Solridex.Editor.TelerikEx.MSWord
{
    /// <summary>
    /// One "edit with Word" session: the editor's document goes to Word as an RTF file, and when
    /// the user closes it there, the saved file is loaded back into the editor. While the session
    /// runs, a request to focus Word brings its window forward.
    /// </summary>
    internal sealed class EditWithWordLogic : IDisposable
    {
        private readonly TelerikEditor _editor;
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rtf");
        private readonly TaskCompletionSource<bool> _closed = new(TaskCreationOptions.RunContinuationsAsynchronously);
        private dynamic _word;
        private dynamic _document;
        private WordAppEventSink _sink;

        public EditWithWordLogic(TelerikEditor editor)
        {
            _editor = editor;
        }

        public async Task StartAsync(CancellationToken token)
        {
            using (var output = File.Create(_path))
            {
                _editor.GetFormatProvider(ContentFormat.RTF, null).Export(_editor.Document, output);
            }

            var wordType = Type.GetTypeFromProgID("Word.Application") ?? throw new InvalidOperationException("Microsoft Word is not installed.");
            _word = Activator.CreateInstance(wordType);
            _sink = new WordAppEventSink((object)_word);
            _sink.DocumentBeforeClose += Sink_DocumentBeforeClose;
            _sink.Quit += Sink_Quit;
            _document = _word.Documents.Open(_path);
            _word.Visible = true;
            _editor.FocusToWordRequested += Editor_FocusToWordRequested;

            using (token.Register(() => _closed.TrySetCanceled(token)))
            {
                await _closed.Task;
            }

            // Word has saved and released the file; its content replaces the editor's document.
            using var input = File.OpenRead(_path);
            _editor.Document = _editor.GetFormatProvider(ContentFormat.RTF, null).Import(input);
        }

        private void Sink_DocumentBeforeClose(object sender, WordAppEventSink.DocumentBeforeCloseEventArgs e)
        {
            // Only the session's own document ends it; it is saved so that Word does not ask.
            if (_document != null && ReferenceEquals((object)e.Document, (object)_document))
            {
                _document.Save();
                _document = null;
                _closed.TrySetResult(true);
            }
        }

        private void Sink_Quit(object sender, EventArgs e)
        {
            _word = null;
            _closed.TrySetResult(true);
        }

        private void Editor_FocusToWordRequested(object sender, EventArgs e)
        {
            _word?.Activate();
        }

        public void Dispose()
        {
            _editor.FocusToWordRequested -= Editor_FocusToWordRequested;
            if (_sink != null)
            {
                _sink.DocumentBeforeClose -= Sink_DocumentBeforeClose;
                _sink.Quit -= Sink_Quit;
                _sink.Dispose();
            }
            try
            {
                // A session that was cancelled closes its document without saving.
                _document?.Close(false);
            }
            catch (COMException ex)
            {
                Diagnostics.OutputLine(ex.Message);
            }
            if (_word != null)
            {
                Marshal.ReleaseComObject((object)_word);
                _word = null;
            }
            File.Delete(_path);
        }
    }
}
