/*
 * Code-behind for a user control built from its markup, adding one way for callers to move
 * keyboard focus into it.
 */
using System.Windows.Controls;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Interaction logic for AdditionalAuthenticatorsControl.xaml
    /// </summary>
    public partial class AdditionalAuthenticatorsControl : UserControl
    {        

        public AdditionalAuthenticatorsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Despite the name, focus goes to the authenticator combo box.
        /// </summary>
        public void FocusTextBox()
        {
            authenticatorComboBox.Focus();
        }
    }
}
