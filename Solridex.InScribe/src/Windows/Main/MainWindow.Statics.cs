/*
 * Adds to the main window a source-generated pattern for a leading dotted version number, and a
 * nested class holding one static, volatile flag that every window instance shares.
 */
using Solridex.BenchmarkKb;
using Solridex.Core;
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.TelerikEx;
using Solridex.Encryption;
using Solridex.FootPedals;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Action;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.AutoText.Entities;
using Solridex.InScribe.Subsystems.Backup;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Dictionary;
using Solridex.InScribe.Subsystems.Dictionary.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Reporting.Entities;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Shortcuts;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.ArtifactSearch;
using Solridex.InScribe.Windows.PriorTranscriptions;
using Solridex.InScribe.Windows.Training;
using Solridex.Model.HeaderConfiguration.Searching;
using HtmlAgilityPack;
using Microsoft.Web.WebView2.Core;
using Nuance.Him.Environment.Client;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : 
        RibbonWindow, 
        IAudioPlayerSubsystemSink, 
        IConnectionSettingsSubsystemSink, 
        IEditorSink, 
        IAutoTextListener, 
        IFootPedalSubsystemSink, 
        IHotKeySubsystemSink, 
        IJobSubsystemSink, 
        IJumpSubsystemSink, 
        IOperationSubsystemSink, 
        ISessionSubsystemSink, 
        ISettingsSubsystemSink, 
        ITransferSubsystemSink
    {
        /// <summary>
        /// The pattern is anchored only at the start and needs exactly one digit before each of the
        /// first two dots. "1.2.345-beta" matches as "1.2.345", but "10.2.3" fails because the
        /// second character must be a dot. The generator builds the matcher at compile time, so no
        /// pattern parsing happens at run time.
        /// </summary>
        [GeneratedRegex(@"^\d\.\d\.\d+")]
        private static partial Regex SemanticVersionRegex();

        /// <summary>
        /// Static members here belong to the type, not to a window. Every MainWindow instance
        /// therefore reads and writes the same value.
        /// </summary>
        private class StaticContent
        {
            /// <summary>
            /// Volatile makes each read see the latest write from any thread without a lock. It
            /// does not make a check-then-set atomic, so such sequences still need their own
            /// synchronization. The flag starts as false.
            /// </summary>
            internal static volatile bool isPlaying;
        }
    }
}
