using System.Windows.Controls;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Interaction logic for CharacterCountControl.xaml
    /// </summary>
    public partial class CharacterCountControl : UserControl
    {
        /// <summary>
        /// The markup holds only an empty Grid, so this class adds no content.
        /// </summary>
        public CharacterCountControl()
        {
            InitializeComponent();
        }
    }
}
