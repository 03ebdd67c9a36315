/*
 * Defines an attached string property, Tag.Text, that can be set on any DependencyObject.
 */
using System.Windows;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class Tag
    {
        /// <summary>
        /// The property has no change callback and no inheritance, and its default is null. It only
        /// stores a value that other code can read back.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.RegisterAttached("Text", typeof(string), typeof(Tag), new FrameworkPropertyMetadata((object)null));

        public static void SetText(DependencyObject element, string value)
        {
            element.SetValue(TextProperty, value);
        }

        public static string GetText(DependencyObject obj)
        {
            return (string)obj.GetValue(TextProperty);
        }
    }
}
