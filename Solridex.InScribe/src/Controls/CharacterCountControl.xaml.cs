using System.Windows.Controls;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Interaction logic for CharacterCountControl.xaml
    /// </summary>
    public partial class CharacterCountControl : UserControl
    {
        /// <summary>
        /// The markup lays out the counts; this class adds no content of its own.
        /// </summary>
        public CharacterCountControl()
        {
            InitializeComponent();
        }
    }
}
