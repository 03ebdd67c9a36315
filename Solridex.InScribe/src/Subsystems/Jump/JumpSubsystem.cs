using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Solridex.InScribe.Subsystems.Jump
{
    /// <summary>
    /// Keyboard jumps: shows each listener's jump targets as key tips on the window's jump canvas,
    /// reads the keys the user types and hands the chosen identifier chain back to the listener
    /// that owns the target. A target that has (or gets, while selected) child targets shows those
    /// next; Escape, an unknown key or the cancellation token ends the jump.
    /// </summary>
    public class JumpSubsystem
    {
        private readonly TraceSource traceSource;
        private readonly Window window;
        private readonly Canvas canvas;
        private readonly HashSet<IJumpSubsystemSink> observers = new HashSet<IJumpSubsystemSink>();

        public JumpSubsystem(Window window, Canvas canvas)
        {
            traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
            this.window = window;
            this.canvas = canvas;
        }

        public void AddListener(IJumpSubsystemSink sink)
        {
            if (!observers.Add(sink))
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to add listener, it is already in queue.");
            }
        }

        public void RemoveListener(IJumpSubsystemSink sink)
        {
            if (!observers.Remove(sink))
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to remove listener, it is not in the queue.");
            }
        }

        /// <summary>Runs one jump: key tips, key presses and the selection, until a leaf target is chosen or the jump ends.</summary>
        public async Task PrepareForJumpAsync(CancellationToken cancellationToken)
        {
            foreach (var sink in observers.ToArray())
            {
                List<JumpTarget> targets = sink.GetJumpTargets()?.ToList() ?? new List<JumpTarget>();
                if (targets.Count == 0)
                {
                    continue;
                }

                var identifierChain = new List<string>();
                while (targets.Count > 0)
                {
                    char? key = await ReadKeyAsync(targets, cancellationToken);
                    JumpTarget chosen = key == null
                        ? null
                        : targets.FirstOrDefault(i => char.ToUpperInvariant(i.KeyChar) == key.Value);
                    if (chosen == null)
                    {
                        return;
                    }

                    identifierChain.Add(chosen.Identifier);
                    await sink.SelectTargetAsync(identifierChain.ToArray());
                    // The selection may have built the target's children (for example numbered rows).
                    targets = chosen.ChildTargets.ToList();
                }

                return;
            }
        }

        /// <summary>Shows the key tips and waits for one key; null for Escape, a key that is no letter or digit, or cancellation.</summary>
        private async Task<char?> ReadKeyAsync(IEnumerable<JumpTarget> targets, CancellationToken cancellationToken)
        {
            var tips = new List<UIElement>();
            foreach (var target in targets)
            {
                if (target.UIElement == null || !target.UIElement.IsVisible)
                {
                    continue;
                }

                var tip = new Border
                {
                    Background = Brushes.LightYellow,
                    BorderBrush = Brushes.Black,
                    BorderThickness = new Thickness(1),
                    Padding = new Thickness(2, 0, 2, 0),
                    Child = new TextBlock { Text = target.KeyChar.ToString() },
                };
                Point position = target.UIElement.TranslatePoint(new Point(0, 0), canvas);
                Canvas.SetLeft(tip, position.X);
                Canvas.SetTop(tip, position.Y);
                canvas.Children.Add(tip);
                tips.Add(tip);
            }

            var keySource = new TaskCompletionSource<char?>();
            KeyEventHandler handler = (sender, e) =>
            {
                e.Handled = true;
                keySource.TrySetResult(ToChar(e.Key == Key.System ? e.SystemKey : e.Key));
            };
            window.PreviewKeyDown += handler;
            try
            {
                using (cancellationToken.Register(() => keySource.TrySetResult(null)))
                {
                    return await keySource.Task;
                }
            }
            finally
            {
                window.PreviewKeyDown -= handler;
                foreach (var tip in tips)
                {
                    canvas.Children.Remove(tip);
                }
            }
        }

        private static char? ToChar(Key key)
        {
            if (key >= Key.A && key <= Key.Z)
            {
                return (char)('A' + (key - Key.A));
            }

            if (key >= Key.D0 && key <= Key.D9)
            {
                return (char)('0' + (key - Key.D0));
            }

            if (key >= Key.NumPad0 && key <= Key.NumPad9)
            {
                return (char)('0' + (key - Key.NumPad0));
            }

            return null;
        }
    }
}
