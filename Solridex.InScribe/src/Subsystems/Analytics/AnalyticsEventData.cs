/*
 * String constants naming analytics categories, actions, labels and timing variables, grouped into
 * static classes, plus an internal keyed-aggregate interface. Because each value is a const, it is
 * copied into calling code at compile time, and changing one requires rebuilding those callers.
 * The string value, not the field name, is the text each constant carries.
 */
namespace Solridex.InScribe.Subsystems.Analytics
{
    public static class Category
    {
        /// <summary>
        /// nameof yields the identifier's text, so Application, Editor and Login each equal their
        /// own names; the other categories are literal strings that contain spaces.
        /// </summary>
        public const string Application = nameof(Application);
        public const string Editor = nameof(Editor);
        public const string Login = nameof(Login);
        public const string DatabaseStatistics = "Database Statistics";
        public const string MainWindow = "Main window";
        public const string CachingSubsystem = "Caching subsystem";
        public const string FeaturePerSession = "Feature use per session";
        public const string Experiment = nameof(Experiment);
    }

    public static class EventAction
    {
        public const string InitializeTrackingIdentifier = "Initialize tracking identifier";

        public const string StartApplication = "Start application";

        public const string ExitApplication = "Exit application";

        public const string SubmitTicket = "Submit ticket";

        public const string DetectedPreviousCrash = "Detected previous crash";
    }

    public static class ExperimentAction
    {
        public const string UIPreference = "UI Preference"; 
    }

    public static class ExperimentLabel
    {
        public const string PrefersOrdersTabOverGrid = "Preferential %: Orders Tab over Orders Grid"; // this is the percentage of users preferring the Orders tab over the grid
    }

    public static class FeatureAction
    {
        public const string BenchmarkKB = "Benchmark KB";
        public const string MediaPlayer = "Media Player";
        public const string Footpedal = "Footpedal";
    }

    public static class FeatureLabel
    {
        /// <summary>
        /// Each label here begins with the same Feature use %: prefix, in the same style as the
        /// label in ExperimentLabel.
        /// </summary>
        public const string BenchmarkKBHasCredentials = "Feature use %: has credentials for Benchmark KB";
        public const string BenchmarkKBFetchedAssociate = "Feature use %: fetched associate from Benchmark KB";

        public const string ConnectedFootpedal = "Feature use %: connected a configured footpedal";

    }

    public static class RatioAction
    {
        /// <summary>
        /// Each ratio name repeats the text of a caching name in TimingVariable with a Cache hit %:
        /// prefix, so the same operation is named in both classes.
        /// </summary>
        public const string CacheHitsGetItem = "Cache hit %: get item";
        public const string CacheHitsGetChildItem1 = "Cache hit %: get child item (1 parent)";
        public const string CacheHitsGetChildItem2 = "Cache hit %: get child item (2 parents)";
        public const string CacheHitsGetChildItems1 = "Cache hit %: get child items (1 parent)";
        public const string CacheHitsGetChildItems2 = "Cache hit %: get child items (2 parents)";
        public const string HeaderConfigurationPreselected = "Header configuration preselected %";
    }

    public static class TimingVariable
    {
        public const string EditorLoadDocumentAsync = "LoadDocumentAsync";

        public const string ApplicationUptime = "Application uptime";
        /// <summary>
        /// This value and MainWindowJobSubsystemActivatingJob are literal strings, not nameof, so
        /// renaming the interface members they mention leaves them unchanged.
        /// </summary>
        public const string CachingSubsystemStartingSession = "ISessionSubsystemSink.StartingSession";

        public const string CachingSubsystemGetItem = "Get item";
        public const string CachingSubsystemGetChildItem1 = "Get child item (1 parent)";
        public const string CachingSubsystemGetChildItem2 = "Get child item (2 parents)";
        public const string CachingSubsystemGetChildItems1 = "Get child items (1 parent)";
        public const string CachingSubsystemGetChildItems2 = "Get child items (2 parents)";

        public const string MainWindowJobSubsystemActivatingJob = "IJobSubsystemSink.ActivatingJob";

        public const string MainWindowCommonBlock = "Common block";
    }

    /// <summary>
    /// An internal contract for an item identified by a Key of type T; because the key is settable,
    /// it can be assigned after construction.
    /// </summary>
    internal interface IAggregate<T>
    {
        public T Key { get; set; }
    }
}
