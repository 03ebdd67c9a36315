/*
 * Fills template fields in the transcription editor by running each field's function list through
 * three visitor passes. GetFieldFunctionVisitor collects the prompt settings and any value looked
 * up from the current job's discrete data. An optional dialog may then replace the value.
 * ModifyingFieldFunctionVisitor applies text casing, and SetFieldFunctionVisitor writes the result
 * back into the job's discrete data before the text is inserted. All three passes share one
 * discrete data collection from the view model, and the setter pass only runs after the dialog
 * completes. ProblemListField visits insert a patient problem section instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Xml.Serialization;
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.Common.Fields;
using Solridex.Editor.TelerikEx;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Transfer;
using HtmlAgilityPack;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Solridex.Encryption;
using Solridex.Core;
using Solridex.InScribe.Extensions;
using Telerik.Windows.Controls.RichTextBoxUI;
using Telerik.Windows.Documents.Model;
using Point = System.Windows.Point;
using Solridex.InScribe.ViewModels;
using Task = System.Threading.Tasks.Task;
using Field = Solridex.Editor.Common.Fields.Field;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : RibbonWindow,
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
        #region FieldVisitor

        private partial class FieldVisitor : IAsyncFieldVisitor<bool>
        {
            /// <summary>
            /// Returns whether field processing should move on to the next field. It returns false
            /// when there is no current job, when replacement is disabled, when the dialog is
            /// cancelled, or when a NoProgress function is present. The text is inserted only when
            /// replacement stays enabled.
            /// </summary>
            private async Task<bool> ProcessFieldAsync(string stringValue, Field field, CancellationToken cancellationToken)
            {
                // The Stop event in the finally block pairs with this Start, so the trace stays
                // balanced even on an early cancel return or an exception.
                mainWindow.traceSource.TraceEvent(TraceEventType.Start, 0, "ProcessFieldAsync");
                try
                {
                    // Both flags start true and are cleared only by the no-job and disabled
                    // branches; ForceStop clears only shouldContinue.
                    var shouldContinue = true;
                    var shouldReplace = true;
                    var currentJob = mainWindow.MainWindowViewModel.CurrentJob;

                    if (currentJob == null)
                    {
                        shouldReplace = false;
                        shouldContinue = false;
                    }
                    else if (fieldReplacementBehavior == FieldReplacementBehavior.Disabled)
                    {
                        shouldReplace = false;
                        shouldContinue = false;
                    }
                    else
                    {
                        // A null function list is treated as empty, so all three passes run zero
                        // times and the incoming value is used unchanged.
                        var functions = field.Functions ?? new List<FieldFunction>();

                        // This first pass only reads: it gathers caption, multi-select, default,
                        // hidden and stop settings. It may also fill StringValue from discrete
                        // data when the incoming value is empty.
                        var getter = new GetFieldFunctionVisitor(stringValue, mainWindowViewModel.CurrentJobDiscreteDataFields);
                        foreach (var function in functions)
                        {
                            function.ApplyVisitor(getter);
                        }

                        // The value may now come from a discrete data lookup or a conditional,
                        // replacing the caller's original string.
                        stringValue = getter.StringValue;
                        // The default shown in the dialog is the current value when there is one.
                        // For example, an empty value with DefaultSelection "None" gives "None",
                        // while a value of "Left" gives "Left".
                        var defaultValue = string.IsNullOrEmpty(stringValue) ? getter.DefaultValue : stringValue;

                        var caption = string.Empty;
                        // A caption produced by the function list wins; otherwise one is built
                        // from the field's display name, or a generic prompt is used.
                        if (string.IsNullOrEmpty(getter.Caption))
                        {
                            if (string.IsNullOrEmpty(field.DisplayName))
                            {
                                caption = $"Fill field with:";
                            }
                            else
                            {
                                // Avoid accelerator parsing: WPF label treats single underscores as access keys.
                                caption = $"Fill {field.DisplayName.Replace("_", "__")} with:";
                            }
                        }
                        else
                        {
                            caption = getter.Caption;
                        }

                        // A non-empty choices list shows the selection dialog regardless of
                        // replacement behavior or whether a value already exists.
                        if (choices != null && choices.Count() > 0)
                        {
                            // CurrentField starts non-null with placeholder text; the dialog is
                            // expected to set it to the chosen value, or to null when cancelled.
                            var vm = new FieldListDetailsViewModel
                            {
                                Caption = caption,
                                AvailableSelections = new ObservableCollection<string>(choices),
                                CanSelectMultiple = getter.IsMultiSelect,
                                CanUseOther = canChooseOther,
                                Connector = getter.MultiSelectConjunction,
                                CurrentSelections = new ObservableCollection<string>(),
                                CurrentField = new FieldViewModel { Name = "Field", Value = "Value" },
                            };
                            // The default is pre-selected only when it is non-null, so the
                            // selection list may start empty.
                            if (defaultValue != null)
                                vm.CurrentSelections.Add(defaultValue);

                            var window = new FieldListDetailsWindow
                            {
                                FieldListDetailsViewModel = vm,
                                Owner = mainWindow,
                                WindowStartupLocation = WindowStartupLocation.Manual
                            };
                            window.AlignToWindow(mainWindow, AlignLocation.TopCenter);
                            // The dialog is awaited with the caller's token, and its result is
                            // read back only through the view model.
                            await window.ShowDialogAsync(vm, cancellationToken);

                            // A null CurrentField means the user cancelled. Returning here skips
                            // the modifier and setter passes, so discrete data stays untouched and
                            // nothing is inserted.
                            if (vm.CurrentField == null)
                            {
                                //Focus editor in case user had focus on the tooltips and hit Esc
                                mainWindow.editorControl.Focus();
                                return false;
                            }

                            stringValue = vm.CurrentField.Value;
                        }
                        else if (fieldReplacementBehavior == FieldReplacementBehavior.AutoFill || string.IsNullOrEmpty(stringValue))
                        {
                            // The free-text dialog appears in AutoFill mode or when no value was
                            // found. Otherwise a value that already exists is used without
                            // prompting.
                            var vm = new FieldDetailsViewModel
                            {
                                Caption = caption,
                                CurrentField = new FieldViewModel { Name = "Field", Value = defaultValue }
                            };
                            var window = new FieldDetailsWindow
                            {
                                FieldDetailsViewModel = vm,
                                WindowStartupLocation = WindowStartupLocation.Manual,
                                Owner = mainWindow
                            };
                            window.AlignToWindow(mainWindow, AlignLocation.TopCenter);
                            await window.ShowDialogAsync(vm, cancellationToken);

                            // Same cancel handling as the list dialog: nothing is stored and
                            // nothing is inserted.
                            if (vm.CurrentField == null)
                            {
                                //Focus editor in case user had focus on the tooltips and hit Esc
                                mainWindow.editorControl.Focus();
                                return false;
                            }

                            stringValue = vm.CurrentField.Value;
                        }

                        // modify
                        var modifier = new ModifyingFieldFunctionVisitor(stringValue);
                        // Each function returns the modifier's running value, so the last
                        // iteration's result holds every casing change applied in list order.
                        foreach (var function in functions)
                        {
                            stringValue = function.ApplyVisitor(modifier);
                        }

                        // The setter pass runs after casing, so discrete data receives the same
                        // final text that is inserted, even when the field is hidden.
                        var setter = new SetFieldFunctionVisitor(stringValue, mainWindowViewModel.CurrentJobDiscreteDataFields);
                        foreach (var function in functions)
                        {
                            function.ApplyVisitor(setter);
                        }

                        // Pushes the updated discrete data fields back to the current job after
                        // the setter pass may have added or changed entries.
                        mainWindow.SyncDiscreteData(currentJob);

                        if (getter.ForceStop)
                        {
                            shouldContinue = false;
                        }

                        // A hidden field still stores its value in discrete data, but inserts
                        // empty text into the editor.
                        if (getter.IsHidden)
                        {
                            stringValue = string.Empty;
                        }
                    }

                    if (shouldReplace)
                    {
                        editor.InsertText(stringValue);
                    }

                    // ForceStop has no effect on insertion; the value is still written before
                    // processing halts.
                    return shouldContinue;
                }
                finally
                {
                    // Runs on every exit path, including both cancel returns.
                    mainWindow.traceSource.TraceEvent(TraceEventType.Stop, 0);
                }
            }

            /// <summary>
            /// Inserts the matching patient problem section when one is found, then returns false
            /// whether or not anything was inserted.
            /// </summary>
            public async Task<bool> VisitAsync(ProblemListField field, CancellationToken cancellationToken)
            {
                mainWindow.traceSource.TraceEvent(TraceEventType.Start, 0, "VisitAsync: ProblemListField");
                try
                {
                    // The pattern match skips lookup and insertion when the field has no name.
                    if (field.Name is string fieldName)
                    {
                        var patientProblemViewModel = await mainWindow.GetPatientProblemSectionByNameAsync(fieldName, cancellationToken);

                        if (patientProblemViewModel != null)
                        {
                            await mainWindow.InsertPatientProblemIntoTranscriptionAsync(patientProblemViewModel);
                        }
                    }

                    return false;
                }
                finally
                {
                    mainWindow.traceSource.TraceEvent(TraceEventType.Stop, 0);
                }
            }
        }

        #endregion

        #region GetFieldFunctionVisitor

        /// <summary>
        /// A read-only pass over a field's functions. It records prompt and flow settings in
        /// properties that ProcessFieldAsync reads after every function has been visited. Results
        /// depend on list order only for lookups: the first GetDiscreteData or Conditional that
        /// produces a non-empty value wins.
        /// </summary>
        private class GetFieldFunctionVisitor : IFieldFunctionVisitor
        {
            /// <summary>
            /// The job's discrete data, used only for lookups here; this visitor never adds to or
            /// changes it.
            /// </summary>
            private IEnumerable<FieldViewModel> discreteDataFields;

            public GetFieldFunctionVisitor(string initialStringValue, IEnumerable<FieldViewModel> discreteDataFields)
            {
                StringValue = initialStringValue;
                this.discreteDataFields = discreteDataFields;
            }

            /// <summary>
            /// The flags and strings below start unset and are only ever set by the Visit methods.
            /// StringValue starts as the caller's value.
            /// </summary>
            public bool IsHidden { get; set; }

            public bool IsMultiSelect { get; set; }

            public bool ForceStop { get; set; }

            public string StringValue { get; set; }

            public string MultiSelectConjunction { get; set; }

            public string DefaultValue { get; set; }

            public string Caption { get; set; }

            public void Visit(UnknownFieldFunction fieldFunction)
            {
            }

            public void Visit(TextCaseFieldFunction fieldFunction)
            {
            }

            /// <summary>
            /// Provides a fallback caption only. A CaptionFieldFunction assigns unconditionally, so
            /// its text wins whether it comes before or after this function in the list.
            /// </summary>
            public void Visit(SetDiscreteDataFieldFunction fieldFunction)
            {
                if (string.IsNullOrEmpty(Caption))
                {
                    Caption = $"Fill [{fieldFunction.Name}] with:";
                }
            }

            /// <summary>
            /// Causes ProcessFieldAsync to return false after inserting, so processing does not
            /// move on to the next field.
            /// </summary>
            public void Visit(NoProgressFieldFunction fieldFunction)
            {
                ForceStop = true;
            }

            public void Visit(MultiSelectFieldFunction fieldFunction)
            {
                IsMultiSelect = true;
                MultiSelectConjunction = fieldFunction.Conjunction;
            }

            public void Visit(HiddenFieldFunction fieldFunction)
            {
                IsHidden = true;
            }

            /// <summary>
            /// The name lookup ignores case. For example, a function naming "bp" finds an entry
            /// named "BP". When no entry matches, FirstOrDefault leaves StringValue null.
            /// </summary>
            public void Visit(GetDiscreteDataFieldFunction fieldFunction)
            {
                if (string.IsNullOrEmpty(Caption))
                {
                    Caption = $"Fill [{fieldFunction.Name}] with:";
                }

                // An existing non-empty value, passed in or found by an earlier function, is never
                // overwritten by a lookup.
                if (!string.IsNullOrEmpty(StringValue))
                {
                    return;
                }

                var value = discreteDataFields
                    .Where(d => string.Equals(d.Name, fieldFunction.Name, StringComparison.InvariantCultureIgnoreCase))
                    .Select(d => d.Value);

                StringValue = value.FirstOrDefault();
            }

            /// <summary>
            /// When several DefaultSelection functions are present, the last one visited wins.
            /// </summary>
            public void Visit(DefaultSelectionFieldFunction fieldFunction)
            {
                DefaultValue = fieldFunction.Value;
            }

            /// <summary>
            /// Chooses between two fixed texts based on another discrete data field. It does
            /// nothing when a value already exists or the referenced field is absent or null.
            /// </summary>
            public void Visit(ConditionalFieldFunction fieldFunction)
            {
                if (!string.IsNullOrEmpty(StringValue))
                {
                    return;
                }

                // Unlike GetDiscreteData, this name match is exact and case-sensitive, and so is
                // the value comparison below.
                var value = discreteDataFields
                    .Where(d => d.Name == fieldFunction.FieldName)
                    .Select(d => d.Value)
                    .FirstOrDefault();

                if (value == null)
                {
                    return;
                }

                // Example: FieldName "Side", FieldValue "L", TrueValue "left", FalseValue "right".
                // A stored "L" gives "left", and a stored "R" gives "right".
                if (value == fieldFunction.FieldValue)
                {
                    StringValue = fieldFunction.TrueValue;
                }
                else
                {
                    StringValue = fieldFunction.FalseValue;
                }
            }

            public void Visit(CaptionFieldFunction fieldFunction)
            {
                Caption = fieldFunction.Text;
            }

            public void Visit(ListFieldFunction fieldFunction)
            {
            }
        }

        #endregion

        #region SetFieldFunctionVisitor

        /// <summary>
        /// The write pass. Only SetDiscreteData functions have an effect: they store the final
        /// value into the shared collection, which is then synced to the job.
        /// </summary>
        private class SetFieldFunctionVisitor : IFieldFunctionVisitor
        {
            private string stringValue;

            private ICollection<FieldViewModel> discreteDataFields;

            public SetFieldFunctionVisitor(string stringValue, ICollection<FieldViewModel> discreteDataFields)
            {
                this.stringValue = stringValue;
                this.discreteDataFields = discreteDataFields;
            }

            public void Visit(UnknownFieldFunction fieldFunction)
            {
            }

            public void Visit(TextCaseFieldFunction fieldFunction)
            {
            }

            /// <summary>
            /// Updates the named entry or appends a new one, so a field that is set twice keeps a
            /// single entry holding the last value.
            /// </summary>
            public void Visit(SetDiscreteDataFieldFunction fieldFunction)
            {
                var fieldName = fieldFunction.Name;
                // The name match is exact and case-sensitive, so a name that differs only in case
                // adds a separate entry.
                var field = discreteDataFields.FirstOrDefault(i => i.Name == fieldName);
                if (field == null)
                {
                    field = new FieldViewModel { Name = fieldName };
                    discreteDataFields.Add(field);
                }

                field.Value = stringValue;
            }

            public void Visit(NoProgressFieldFunction fieldFunction)
            {
            }

            public void Visit(MultiSelectFieldFunction fieldFunction)
            {
            }

            public void Visit(HiddenFieldFunction fieldFunction)
            {
            }

            public void Visit(GetDiscreteDataFieldFunction fieldFunction)
            {
            }

            public void Visit(DefaultSelectionFieldFunction fieldFunction)
            {
            }

            public void Visit(ConditionalFieldFunction fieldFunction)
            {
            }

            public void Visit(CaptionFieldFunction fieldFunction)
            {
            }

            public void Visit(ListFieldFunction fieldFunction)
            {
            }
        }

        #endregion

        #region ModifyingFieldFunctionVisitor

        /// <summary>
        /// Transforms the value in list order. Each Visit returns the running StringValue, which
        /// ProcessFieldAsync assigns back. Only TextCase functions change the value; every other
        /// function passes it through.
        /// </summary>
        private class ModifyingFieldFunctionVisitor : IFieldFunctionVisitor<string>
        {
            public string StringValue { get; set; }

            public ModifyingFieldFunctionVisitor(string initialStringValue)
            {
                StringValue = initialStringValue;
            }

            public string Visit(UnknownFieldFunction fieldFunction)
            {
                return StringValue;
            }

            /// <summary>
            /// A null value passes through unchanged. An unrecognized TextCase value also leaves
            /// the text as it is.
            /// </summary>
            public string Visit(TextCaseFieldFunction fieldFunction)
            {
                if (StringValue != null)
                {
                    switch (fieldFunction.Value)
                    {
                        case TextCase.Lower:
                            StringValue = StringValue.ToLowerInvariant();
                            break;
                        case TextCase.Upper:
                            StringValue = StringValue.ToUpperInvariant();
                            break;
                        case TextCase.Sentence:
                            // Sentence case capitalizes only the first character and lowers the
                            // rest. For example, "hELLO wORLD" becomes "Hello world".
                            var value = new string(StringValue.Select((ch, index) => index == 0 ? char.ToUpperInvariant(ch) : char.ToLowerInvariant(ch)).ToArray());
                            StringValue = value;
                            break;
                        case TextCase.Title:
                            // Splitting on single spaces keeps empty words, so runs of spaces
                            // survive the rejoin. For example, "hELLO  wORLD" becomes "Hello
                            // World". Other whitespace does not start a new word.
                            var words = StringValue.Split(' ');
                            var words2 = words.Select(i => new string(i.Select((ch, index) => index == 0 ? char.ToUpperInvariant(ch) : char.ToLowerInvariant(ch)).ToArray()));
                            // Split always returns at least one element, so Aggregate has input
                            // even for an empty string.
                            var sentence = words2.Aggregate((i , j) => i + " " + j);
                            StringValue = sentence;
                            break;
                    }
                }

                return StringValue;
            }

            public string Visit(SetDiscreteDataFieldFunction fieldFunction)
            {
                return StringValue;
            }

            public string Visit(NoProgressFieldFunction fieldFunction)
            {
                return StringValue;
            }

            public string Visit(MultiSelectFieldFunction fieldFunction)
            {
                return StringValue;
            }

            public string Visit(HiddenFieldFunction fieldFunction)
            {
                return StringValue;
            }

            public string Visit(GetDiscreteDataFieldFunction fieldFunction)
            {
                return StringValue;
            }

            public string Visit(DefaultSelectionFieldFunction fieldFunction)
            {
                return StringValue;
            }

            public string Visit(ConditionalFieldFunction fieldFunction)
            {
                return StringValue;
            }

            public string Visit(CaptionFieldFunction fieldFunction)
            {
                return StringValue;
            }

            public string Visit(ListFieldFunction fieldFunction)
            {
                return StringValue;
            }
        }

        #endregion

        #region LocationChangeInformation

        /// <summary>
        /// A settable property bag describing a change of location, content format and document
        /// template. It is passed around as an IContentChangeInformation.
        /// </summary>
        private class LocationChangeInformation : IContentChangeInformation
        {
            public Uri OldLocation { get; set; }

            public Uri NewLocation { get; set; }

            public Uri RequiredLocationForDocumentType { get; set; }

            public Uri OldContentFormat { get; set; }

            public Uri NewContentFormat { get; set; }

            public ClientUserDocumentTemplate DocumentTemplate { get; set; }

            public bool ShouldUpdateContentFormat { get; set; }

            public TemplateApplyOptions TemplateApplyOptions { get; set; }
        }

        #endregion

        #region DocumentTemplateChangeInformation

        /// <summary>
        /// A property bag for a template change that leaves the location alone. It carries only the
        /// template, the content formats and the apply options.
        /// </summary>
        private class DocumentTemplateChangeInformation : IContentChangeInformation
        {
            public ClientUserDocumentTemplate DocumentTemplate { get; set; }

            public Uri NewContentFormat { get; set; }
            public Uri OldContentFormat { get; set; }
            public TemplateApplyOptions TemplateApplyOptions { get; set; }
            public bool ShouldUpdateContentFormat { get; set; }
        }

        #endregion
    }
}
