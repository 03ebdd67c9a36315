/*
 * Static half of the TelerikEditor partial class, the Telerik rich text box wrapper, holding state
 * shared by every editor instance. It registers the dependency properties that hosts set or bind
 * for auto text, spellcheck, capitalization, copy and paste, zoom, word navigation and the voice
 * cursor, and changes are sent to the static callbacks named in each metadata. It also builds two
 * fixed clipboard handler sets, the MSECTIME field regexes and the trace source. Its static
 * constructor configures Telerik resources and licensing once, before the first editor is created.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Solridex.Editor.Common;
using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.TelerikEx.AutoText;
using Solridex.Editor.TelerikEx.Extension;
using Solridex.Editor.TelerikEx.FormatProviders.Generic;
using Solridex.Editor.TelerikEx.FormatProviders.Html;
using Telerik.Licensing;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Base;
using Telerik.Windows.Documents.FormatProviders;

namespace Solridex.Editor.TelerikEx;

public partial class TelerikEditor : RadRichTextBox, IEditor, ITelerikEditor, IServiceProvider
{
    /// <summary>
    /// Default is null, and the change callback runs on every new value, including a reset to null.
    /// </summary>
    public static readonly DependencyProperty AutoTextSettingsProperty = DependencyProperty.Register(
        nameof(AutoTextSettings),
        typeof(AutoTextSettings),
        typeof(TelerikEditor),
        new PropertyMetadata(null, IsAutoTextSettingsPropertyPropertyChanged));


    /// <summary>
    /// A snapshot taken when the type initializes. The new List copies the handlers present at that
    /// moment, so later changes to ClipboardManagerEx.ClipboardHandlers do not show up here.
    /// </summary>
    private static readonly IEnumerable<ClipboardHandler> DefaultClipboardHandlers = new List<ClipboardHandler>(ClipboardManagerEx.ClipboardHandlers);

    /// <summary>
    /// Replacement handler set with three entries in this order: HTML, RTF and plain text. The RTF
    /// and text providers are looked up by file extension from the format providers manager.
    /// </summary>
    private static readonly IEnumerable<ClipboardHandler> SolridexClipboardHandlers = new List<ClipboardHandler>
    {
        new ClipboardHandler
        {
            // HTML paste is parsed by the Solridex HTML provider wrapped in the paste provider.
            // ClipboardStringFilter removes the clipboard HTML format headers before parsing.
            DocumentFormatProvider = new SolridexPasteFormatProvider(new SolridexHtmlFormatProvider(true)),
            ClipboardDataFormat = DataFormats.Html,
            ClipboardStringFilter = ClipboardManagerEx.StripHtmlClipboardFormatHeaders
        },
        new ClipboardHandler
        {
            DocumentFormatProvider = DocumentFormatProvidersManager.GetProviderByExtension("rtf"),
            ClipboardDataFormat = DataFormats.Rtf
        },
        new ClipboardHandler
        {
            DocumentFormatProvider = DocumentFormatProvidersManager.GetProviderByExtension("txt"),
            ClipboardDataFormat = DataFormats.Text
        }
    };

    /// <summary>
    /// Declared without input gestures, so it runs only when something invokes it directly or binds
    /// it.
    /// </summary>
    public static readonly RoutedUICommand ReportDisabledCommand =
        new RoutedUICommand("ReportDisabledCommand", "ReportDisabledCommand", typeof(TelerikEditor));

    /// <summary>
    /// A named TraceSource. Which listeners and switch level it uses comes from the application's
    /// configuration for "Solridex.Editor".
    /// </summary>
    protected static readonly TraceSource s_editorTraceSource = new TraceSource("Solridex.Editor");

    /// <summary>
    /// Matches an MSECTIME field anywhere in a string. For example, "[MSECTIME:1500]" matches, but
    /// "[MSECTIME:]" and "[MSECTIME:-5]" do not, because at least one digit is required.
    /// </summary>
    private static readonly Regex VALID_MSECTIME_FIELDS_REGEX = new Regex("\\[MSECTIME:[0-9]+\\]");

    /// <summary>
    /// Anchored copies of the same pattern. No Multiline option is set, so ^ and $ refer to the
    /// start and end of the whole string, not of each line.
    /// </summary>
    private static readonly Regex SECTION_START_REGEX = new Regex("^\\[MSECTIME:[0-9]+\\]");
    private static readonly Regex SECTION_END_REGEX = new Regex("\\[MSECTIME:[0-9]+\\]$");

    public static readonly DependencyProperty IsAutoCapitalizationEnabledProperty =
        DependencyProperty.Register(
            nameof(IsAutoCapitalizationEnabled),
            typeof(bool),
            typeof(TelerikEditor),
            new PropertyMetadata(false, IsAutoCapitalizationEnabledPropertyPropertyChanged));

    /// <summary>
    /// Registered with no default value other than null and no change callback, so setting it only
    /// stores the state.
    /// </summary>
    public static readonly DependencyProperty SelectionProperty = DependencyProperty.Register(
        nameof(Selection),
        typeof(SelectionState),
        typeof(TelerikEditor),
        new PropertyMetadata((PropertyChangedCallback) null));

    /// <summary>
    /// Defaults to 1.0 and has no change callback, so any reaction to a new zoom value must come
    /// from a binding or a property read.
    /// </summary>
    public static readonly DependencyProperty ZoomLevelProperty = DependencyProperty.Register(
        nameof(ZoomLevel),
        typeof(double),
        typeof(TelerikEditor),
        new PropertyMetadata(1.0));

    public static readonly DependencyProperty ControlLeftMovesToBeginningOfPreviousWordProperty =
        DependencyProperty.Register(
            nameof(ControlLeftMovesToBeginningOfPreviousWord),
            typeof(bool),
            typeof(TelerikEditor),
            new PropertyMetadata(false));

    public static readonly DependencyProperty ControlRightMovesToBeginningOfNextWordProperty =
        DependencyProperty.Register(
            nameof(ControlRightMovesToBeginningOfNextWord),
            typeof(bool),
            typeof(TelerikEditor),
            new PropertyMetadata(false));

    public static readonly DependencyProperty IsCopyPriorTranscriptionAsQTEnabledProperty =
        DependencyProperty.Register(
            nameof(IsCopyPriorTranscriptionAsQTEnabled),
            typeof(bool),
            typeof(TelerikEditor),
            new PropertyMetadata(false));

    public static readonly DependencyProperty IsDoubleSpaceAfterSentenceEnabledProperty =
        DependencyProperty.Register(
            nameof(IsDoubleSpaceAfterSentenceEnabled),
            typeof(bool),
            typeof(TelerikEditor),
            new PropertyMetadata(false, IsDoubleSpaceAfterSentenceEnabledPropertyPropertyChanged));

    /// <summary>
    /// WPF shares a reference-type metadata default across all instances. Every editor that never
    /// sets this property therefore reads the same SpellcheckSettings object.
    /// </summary>
    public static readonly DependencyProperty SpellcheckSettingsProperty = DependencyProperty.Register(
        nameof(SpellcheckSettings),
        typeof(SpellcheckSettings),
        typeof(TelerikEditor),
        new PropertyMetadata(new SpellcheckSettings(), OnSpellcheckSettingsChanged));

    /// <summary>
    /// Same sharing rule: unset editors all see one shared empty List instance.
    /// </summary>
    public static readonly DependencyProperty SpellcheckDictionariesProperty = DependencyProperty.Register(
        nameof(SpellcheckDictionaries),
        typeof(IEnumerable<DictionaryFile>),
        typeof(TelerikEditor),
        new PropertyMetadata(new List<DictionaryFile>(), OnSpellcheckDictionariesChanged));

    public static readonly DependencyProperty DisableCopyPasteProperty = DependencyProperty.Register(
        nameof(DisableCopyPaste),
        typeof(bool),
        typeof(TelerikEditor),
        new PropertyMetadata(false, OnDisableCopyPasteChanged));

    /// <summary>
    /// Typed as object, so any value is accepted here. AffectsRender makes WPF re-render the editor
    /// whenever the value changes.
    /// </summary>
    public static readonly DependencyProperty ClipboardManagerProperty = DependencyProperty.Register(
        nameof(ClipboardManager),
        typeof(object),
        typeof(TelerikEditor),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnClipboardManagerChanged));

    public static readonly DependencyProperty IsScaytEnabledProperty = DependencyProperty.Register(
        nameof(IsScaytEnabled),
        typeof(bool),
        typeof(TelerikEditor),
        new PropertyMetadata(false, IsScaytEnabledPropertyChanged));


    /// <summary>
    /// Five seconds expressed in milliseconds, which gives 5000.0.
    /// </summary>
    private static readonly double VR_SEARCH_LEFT_RIGHT_MAX_TIME_DISTANCE = TimeSpan.FromSeconds(5).TotalMilliseconds;

    public static readonly DependencyProperty IsVoiceCursorAttachedProperty = DependencyProperty.Register(
        nameof(IsVoiceCursorAttached),
        typeof(bool),
        typeof(TelerikEditor),
        new PropertyMetadata(false, OnIsVoiceCursorAttachedPropertyChanged));

    public static readonly DependencyProperty VoiceCursorColorProperty = DependencyProperty.Register(
        nameof(VoiceCursorColor),
        typeof(Color),
        typeof(TelerikEditor),
        new PropertyMetadata(Colors.Transparent));

    public static readonly DependencyProperty VoiceCursorBorderColorProperty = DependencyProperty.Register(
        nameof(VoiceCursorBorderColor),
        typeof(Color),
        typeof(TelerikEditor),
        new PropertyMetadata(Colors.Gray));

    /// <summary>
    /// Defaults to Backward, and its change callback fires only when the value actually changes.
    /// </summary>
    public static readonly DependencyProperty VoiceCursorSearchDirectionProperty = DependencyProperty.Register(
        nameof(VoiceCursorSearchDirection),
        typeof(VoiceCursorSearchDirection),
        typeof(TelerikEditor),
        new PropertyMetadata(VoiceCursorSearchDirection.Backward,
            VoiceCursorSearchDirectionPropertyPropertyChanged));


    /// <summary>
    /// Runs once per AppDomain, before the first use of TelerikEditor. If it throws, the type
    /// becomes unusable because a TypeInitializationException is raised.
    /// </summary>
    static TelerikEditor()
    {
        // Requires Application.Current to be non-null. Hosting the editor without a WPF
        // Application object would fail here during type initialization.
        Application.Current.Resources[@"Telerik.Windows.Controls.Key"] = @"SolneLio";

        // Licensing registration happens in the static constructor, so it is done before any
        // RadRichTextBox-derived instance is constructed.
        TelerikLicensing.Register("<TELERIK_LICENSE_KEY>");
    }
}
