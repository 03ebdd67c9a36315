namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow
    {
        /// <summary>
        /// Builds the window on the shared subsystems of the sink (the program's start), then its
        /// own jump subsystem, command bindings and job timers.
        /// </summary>
        public MainWindow(IMainWindowSink sink)
        {
            traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
            InitializeComponent();
            InitializeGlobalSubsystems(sink);
            InitializeLocalSubsystems();
            InitializeCommandBindings();
            InitializeJobTimer();
            InitializeSaveJobTimer();
        }
    }
}
