/*
 * Defines one emulation profile as settable properties: command key strings, prompt switches with
 * their sort positions, menu and playback timings, and recording options. It has no behaviour, so
 * any rules about these values belong to the code that reads them. Every bool and int member is
 * nullable, so a setting that was never given stays null instead of turning into false or 0.
 */
namespace Solridex.ShadowSync.Model
{
	/// <summary>
	/// Prompt records point back to a profile through an EmulationId of the same nullable int type.
	/// </summary>
	public class Emulation
	{
		/// <summary>
		/// Nullable, so a profile that has not been stored yet can exist without an id.
		/// </summary>
		public int? EmulationId { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Each Key member holds its binding as a string, so a binding may be null or longer than
		/// one character. Nothing here stops two commands from sharing the same key.
		/// </summary>
		public string KeyHearInfo { get; set; }
		public string KeyRecord { get; set; }
		public string KeyPlay { get; set; }
		public string KeyStop { get; set; }
		public string KeyRewind { get; set; }
		public string KeyFastForward { get; set; }
		public string KeyInsert { get; set; }
		public string KeyToStart { get; set; }
		public string KeyToEnd { get; set; }
		public string KeyHelp { get; set; }
		public string KeyCancel { get; set; }
		public string KeyDone { get; set; }
		public string KeyCommand { get; set; }
		public string KeyA { get; set; }
		public string KeyB { get; set; }
		public string KeyC { get; set; }
		public string KeyD { get; set; }
		public string KeyInsertMode { get; set; }
		public string KeyOverwrite { get; set; }
		public string KeyPending { get; set; }
		public string KeyNextPatient { get; set; }
		/// <summary>
		/// These three-state flags keep null (not given) apart from an explicit false, so readers
		/// must decide what null means.
		/// </summary>
		public bool? UseWorkType { get; set; }
		public bool? UsePatientID { get; set; }
		public bool? RequireWorkType { get; set; }
		public string ExtraPrompt { get; set; }
		public string ExtraPromptTag { get; set; }
        public bool? UseLocation { get; set; }
        public bool? IsDictationReviewEnabled { get; set; }
		/// <summary>
		/// The four Sort values order the work type, location, patient id and extra prompt. Nothing
		/// requires them to be distinct or contiguous, so a tie is settled by whatever code does
		/// the sorting.
		/// </summary>
		public int? WorkTypeSort { get; set; }
		public int? LocationSort { get; set; }
		public int? PatientIDSort { get; set; }
		public int? ExtraPromptSort { get; set; }
        /// <summary>
        /// Unlike the members around it, this one is not declared nullable.
        /// </summary>
        public RecordingMethod DefaultRecordingMethod { get; set; }
        public int? MenuDelaySeconds { get; set; }
        public bool? IsMenuBeepEnabled { get; set; }
        public string KeyContinuousRewind { get; set; }
        public string KeyContinuousFastForward { get; set; }
        /// <summary>
        /// Whole seconds only, so a skip length such as 2.5 seconds cannot be stored.
        /// </summary>
        public int? RewindSeconds { get; set; }
        public int? FastForwardSeconds { get; set; }
        public bool? IsMenuEnabled { get; set; }
        public bool? IsStopPromptEnabled { get; set; }        
        /// <summary>
        /// Measured in milliseconds, while the nearby timings are in seconds.
        /// </summary>
        public int? MinimumToneLengthMilliseconds { get; set; }
        public bool? StopOnAllTones { get; set; }
        public bool? PlayReceiptCode { get; set; }
        public bool? PromptForListenLocation { get; set; }
        public int? RecordingSilenceSeconds { get; set; }
        public bool? RecordingTrimSilence { get; set; }
        public int? RecordingGainControl { get; set; }
        public int? RecordingVolume { get; set; }
    }
}
