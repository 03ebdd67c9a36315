namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindowViewModel
    {
        /// <summary>QA feedback received since the user last viewed it; refreshed by the feedback count timer.</summary>
        private int _FeedbackCount;
        public int FeedbackCount { get => _FeedbackCount; set => Set(ref _FeedbackCount, value); }

        /// <summary>Jobs waiting in the transcriptionist pool, as last counted.</summary>
        private int _PoolCount;
        public int PoolCount { get => _PoolCount; set => Set(ref _PoolCount, value); }
    }
}
