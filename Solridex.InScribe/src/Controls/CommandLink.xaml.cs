/*
 * Code-behind for a link-style control that registers two string dependency properties, Link and
 * Note, each defaulting to null. The CLR wrappers only read and write those registered properties,
 * so bindings, styles and the markup can set them.
 */
using System.Windows;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Interaction logic for CommandLink.xaml
    /// </summary>
    public partial class CommandLink
    {
        /// <summary>
        /// The registered name must stay equal to the wrapper property's name, or markup and
        /// bindings that use "Link" will not find this property.
        /// </summary>
        public static readonly DependencyProperty LinkProperty =
            DependencyProperty.Register("Link", typeof(string), typeof(CommandLink), new UIPropertyMetadata(null));
        public static readonly DependencyProperty NoteProperty =
            DependencyProperty.Register("Note", typeof(string), typeof(CommandLink), new UIPropertyMetadata(null));
        public CommandLink()
        {
            InitializeComponent();
        }

        public string Link
        {
            get
            {
                return (string)GetValue(LinkProperty);
            }
            set
            {
                SetValue(LinkProperty, value);
            }
        }
        public string Note
        {
            get
            {
                return (string)GetValue(NoteProperty);
            }
            set
            {
                SetValue(NoteProperty, value);
            }
        }
    }
}
