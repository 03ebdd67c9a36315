/*
 * Holds the foot pedal's function assignments for binding. For each function there is a string id
 * of the action as stored and an ActionViewModel chosen for it, plus a flag for hold functions.
 * The id and the object for a function are separate properties that nothing here keeps in step, so
 * code that loads or saves settings must map one to the other. Every setter goes through the
 * private Set at the end, which stores the value and raises a change notification only when the
 * new value differs, naming the property explicitly.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The pedal's function assignments: for each function the id of the action it runs (as
    /// stored) and the action chosen for it in the options window, and whether hold functions
    /// are enabled.
    /// </summary>
    public partial class FootPedalViewModel
    {
        /// <summary>
        /// IsHoldEnabled is a plain bool, so a new instance starts with it false until set.
        /// </summary>
        private bool _IsHoldEnabled;
        public bool IsHoldEnabled { get => _IsHoldEnabled; set => Set(ref _IsHoldEnabled, value, nameof(IsHoldEnabled)); }

        /// <summary>
        /// Each function has two properties: the ActionId string holding the id as stored, and the
        /// ActionViewModel holding the object for the options window. Setting one leaves the other
        /// as it was.
        /// </summary>
        private string _MarkHighlightedTextActionId;
        public string MarkHighlightedTextActionId { get => _MarkHighlightedTextActionId; set => Set(ref _MarkHighlightedTextActionId, value, nameof(MarkHighlightedTextActionId)); }
        /// <summary>
        /// The ActionViewModel properties accept null, which leaves a function with no chosen
        /// action. Assigning null over null counts as no change and raises nothing.
        /// </summary>
        private ActionViewModel _MarkHighlightedTextAction;
        public ActionViewModel MarkHighlightedTextAction { get => _MarkHighlightedTextAction; set => Set(ref _MarkHighlightedTextAction, value, nameof(MarkHighlightedTextAction)); }

        private string _State2ActionId;
        public string State2ActionId { get => _State2ActionId; set => Set(ref _State2ActionId, value, nameof(State2ActionId)); }
        private ActionViewModel _State2Action;
        public ActionViewModel State2Action { get => _State2Action; set => Set(ref _State2Action, value, nameof(State2Action)); }

        private string _State1ActionId;
        public string State1ActionId { get => _State1ActionId; set => Set(ref _State1ActionId, value, nameof(State1ActionId)); }
        private ActionViewModel _State1Action;
        public ActionViewModel State1Action { get => _State1Action; set => Set(ref _State1Action, value, nameof(State1Action)); }

        private string _SoundOffActionId;
        public string SoundOffActionId { get => _SoundOffActionId; set => Set(ref _SoundOffActionId, value, nameof(SoundOffActionId)); }
        private ActionViewModel _SoundOffAction;
        public ActionViewModel SoundOffAction { get => _SoundOffAction; set => Set(ref _SoundOffAction, value, nameof(SoundOffAction)); }

        /// <summary>
        /// The id property is named RepeatThreeWordsActionId but its object counterpart is
        /// RepeatLastThreeWordsAction, so a search for one name will not find the other.
        /// </summary>
        private string _RepeatThreeWordsActionId;
        public string RepeatThreeWordsActionId { get => _RepeatThreeWordsActionId; set => Set(ref _RepeatThreeWordsActionId, value, nameof(RepeatThreeWordsActionId)); }
        private ActionViewModel _RepeatLastThreeWordsAction;
        public ActionViewModel RepeatLastThreeWordsAction { get => _RepeatLastThreeWordsAction; set => Set(ref _RepeatLastThreeWordsAction, value, nameof(RepeatLastThreeWordsAction)); }

        private string _PreviousWordActionId;
        public string PreviousWordActionId { get => _PreviousWordActionId; set => Set(ref _PreviousWordActionId, value, nameof(PreviousWordActionId)); }
        private ActionViewModel _PreviousWordAction;
        public ActionViewModel PreviousWordAction { get => _PreviousWordAction; set => Set(ref _PreviousWordAction, value, nameof(PreviousWordAction)); }

        private string _PauseResumeActionId;
        public string PauseResumeActionId { get => _PauseResumeActionId; set => Set(ref _PauseResumeActionId, value, nameof(PauseResumeActionId)); }
        private ActionViewModel _PauseResumeAction;
        public ActionViewModel PauseResumeAction { get => _PauseResumeAction; set => Set(ref _PauseResumeAction, value, nameof(PauseResumeAction)); }

        private string _NextWordActionId;
        public string NextWordActionId { get => _NextWordActionId; set => Set(ref _NextWordActionId, value, nameof(NextWordActionId)); }
        private ActionViewModel _NextWordAction;
        public ActionViewModel NextWordAction { get => _NextWordAction; set => Set(ref _NextWordAction, value, nameof(NextWordAction)); }

        /// <summary>
        /// Backup1SecondActionId pairs with Back1SecAction rather than a like-named property, so
        /// any mapping or rename by name must allow for the difference.
        /// </summary>
        private string _Backup1SecondActionId;
        public string Backup1SecondActionId { get => _Backup1SecondActionId; set => Set(ref _Backup1SecondActionId, value, nameof(Backup1SecondActionId)); }
        private ActionViewModel _Back1SecAction;
        public ActionViewModel Back1SecAction { get => _Back1SecAction; set => Set(ref _Back1SecAction, value, nameof(Back1SecAction)); }

        private string _RewindActionId;
        public string RewindActionId { get => _RewindActionId; set => Set(ref _RewindActionId, value, nameof(RewindActionId)); }
        private ActionViewModel _RewindAction;
        public ActionViewModel RewindAction { get => _RewindAction; set => Set(ref _RewindAction, value, nameof(RewindAction)); }

        private string _PlayActionId;
        public string PlayActionId { get => _PlayActionId; set => Set(ref _PlayActionId, value, nameof(PlayActionId)); }
        private ActionViewModel _PlayAction;
        public ActionViewModel PlayAction { get => _PlayAction; set => Set(ref _PlayAction, value, nameof(PlayAction)); }

        private string _FastForwardActionId;
        public string FastForwardActionId { get => _FastForwardActionId; set => Set(ref _FastForwardActionId, value, nameof(FastForwardActionId)); }
        private ActionViewModel _FastForwardAction;
        public ActionViewModel FastForwardAction { get => _FastForwardAction; set => Set(ref _FastForwardAction, value, nameof(FastForwardAction)); }

        /// <summary>
        /// Forward1SecondActionId pairs with Forward1SecAction; the two names end differently.
        /// </summary>
        private string _Forward1SecondActionId;
        public string Forward1SecondActionId { get => _Forward1SecondActionId; set => Set(ref _Forward1SecondActionId, value, nameof(Forward1SecondActionId)); }
        private ActionViewModel _Forward1SecAction;
        public ActionViewModel Forward1SecAction { get => _Forward1SecAction; set => Set(ref _Forward1SecAction, value, nameof(Forward1SecAction)); }

        private string _TranscriptionIndicatorActionId;
        public string TranscriptionIndicatorActionId { get => _TranscriptionIndicatorActionId; set => Set(ref _TranscriptionIndicatorActionId, value, nameof(TranscriptionIndicatorActionId)); }
        private ActionViewModel _TranscriptionIndicatorAction;
        public ActionViewModel TranscriptionIndicatorAction { get => _TranscriptionIndicatorAction; set => Set(ref _TranscriptionIndicatorAction, value, nameof(TranscriptionIndicatorAction)); }

        /// <summary>
        /// HoldHighlightedVoiceCommandsActionId pairs with HoldHighlightVoiceCommandsAction, with
        /// "Highlighted" in one name and "Highlight" in the other.
        /// </summary>
        private string _HoldHighlightedVoiceCommandsActionId;
        public string HoldHighlightedVoiceCommandsActionId { get => _HoldHighlightedVoiceCommandsActionId; set => Set(ref _HoldHighlightedVoiceCommandsActionId, value, nameof(HoldHighlightedVoiceCommandsActionId)); }
        private ActionViewModel _HoldHighlightVoiceCommandsAction;
        public ActionViewModel HoldHighlightVoiceCommandsAction { get => _HoldHighlightVoiceCommandsAction; set => Set(ref _HoldHighlightVoiceCommandsAction, value, nameof(HoldHighlightVoiceCommandsAction)); }

        private string _HoldVoiceCommandsActionId;
        public string HoldVoiceCommandsActionId { get => _HoldVoiceCommandsActionId; set => Set(ref _HoldVoiceCommandsActionId, value, nameof(HoldVoiceCommandsActionId)); }
        private ActionViewModel _HoldVoiceCommandsAction;
        public ActionViewModel HoldVoiceCommandsAction { get => _HoldVoiceCommandsAction; set => Set(ref _HoldVoiceCommandsAction, value, nameof(HoldVoiceCommandsAction)); }

        /// <summary>
        /// The hold pairs sit beside IsHoldEnabled, but no code in this type checks that flag
        /// before their ids or actions are set or read.
        /// </summary>
        private string _HoldBackspaceActionId;
        public string HoldBackspaceActionId { get => _HoldBackspaceActionId; set => Set(ref _HoldBackspaceActionId, value, nameof(HoldBackspaceActionId)); }
        private ActionViewModel _HoldBackspaceAction;
        public ActionViewModel HoldBackspaceAction { get => _HoldBackspaceAction; set => Set(ref _HoldBackspaceAction, value, nameof(HoldBackspaceAction)); }

        private string _HoldDeleteActionId;
        public string HoldDeleteActionId { get => _HoldDeleteActionId; set => Set(ref _HoldDeleteActionId, value, nameof(HoldDeleteActionId)); }
        private ActionViewModel _HoldDeleteAction;
        public ActionViewModel HoldDeleteAction { get => _HoldDeleteAction; set => Set(ref _HoldDeleteAction, value, nameof(HoldDeleteAction)); }

        private string _HoldSpaceActionId;
        public string HoldSpaceActionId { get => _HoldSpaceActionId; set => Set(ref _HoldSpaceActionId, value, nameof(HoldSpaceActionId)); }
        private ActionViewModel _HoldSpaceAction;
        public ActionViewModel HoldSpaceAction { get => _HoldSpaceAction; set => Set(ref _HoldSpaceAction, value, nameof(HoldSpaceAction)); }

        private string _EndDictationActionId;
        public string EndDictationActionId { get => _EndDictationActionId; set => Set(ref _EndDictationActionId, value, nameof(EndDictationActionId)); }
        private ActionViewModel _EndDictationAction;
        public ActionViewModel EndDictationAction { get => _EndDictationAction; set => Set(ref _EndDictationAction, value, nameof(EndDictationAction)); }

        private string _BackspaceActionId;
        public string BackspaceActionId { get => _BackspaceActionId; set => Set(ref _BackspaceActionId, value, nameof(BackspaceActionId)); }
        private ActionViewModel _BackspaceAction;
        public ActionViewModel BackspaceAction { get => _BackspaceAction; set => Set(ref _BackspaceAction, value, nameof(BackspaceAction)); }

        /// <summary>
        /// DeleteActionId pairs with ForwardDeleteAction, unlike BackspaceActionId, which pairs
        /// with the like-named BackspaceAction.
        /// </summary>
        private string _DeleteActionId;
        public string DeleteActionId { get => _DeleteActionId; set => Set(ref _DeleteActionId, value, nameof(DeleteActionId)); }
        private ActionViewModel _ForwardDeleteAction;
        public ActionViewModel ForwardDeleteAction { get => _ForwardDeleteAction; set => Set(ref _ForwardDeleteAction, value, nameof(ForwardDeleteAction)); }

        /// <summary>
        /// Takes the property name as an argument instead of deriving it, so each caller passes
        /// nameof(...); passing the wrong name would notify the wrong property. Comparison uses
        /// EqualityComparer&lt;T&gt;.Default: strings compare by value, and an ActionViewModel by
        /// whatever Equals that type defines, which for a class with no override is reference
        /// identity.
        /// </summary>
        private void Set<T>(ref T field, T value, string propertyName)
        {
            // For example, assigning "play" to PlayActionId when it already holds "play" returns
            // without raising anything. Assigning null when it holds "play" stores null and raises
            // PropertyChanged for PlayActionId. So setting the same value twice raises at most
            // once.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                // The field is assigned before OnPropertyChanged, so handlers that read the
                // property during the notification see the new value.
                field = value;
                OnPropertyChanged(propertyName);
            }
        }
    }
}
