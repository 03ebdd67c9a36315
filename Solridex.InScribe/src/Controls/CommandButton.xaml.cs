namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Interaction logic for CommandButton.xaml
    /// </summary>
    public partial class CommandButton
    {
        /// <summary>
        /// Appearance comes entirely from the XAML and its styles.
        /// </summary>
        public CommandButton()
        {
            InitializeComponent();
        }
    }
}
