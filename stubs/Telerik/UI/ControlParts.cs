// Stand-in for the smaller parts of Telerik's WPF controls that the rich text box brings
// (Telerik.Windows.Controls: the document presenter, caret factory, themes, menu and tab items,
// the table properties dialog, the text block interface, the zoom converter, keyboard modifiers
// and the automation mode). Plain WPF types; nothing is drawn.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Documents;

namespace Telerik.Windows.Controls
{
    /// <summary>The view of the control's document; with no layout, the caret and scroll calls have nothing to move.</summary>
    public class DocumentPresenter
    {
        internal DocumentPresenter(RadRichTextBox owner) => Owner = owner;

        public RadRichTextBox Owner { get; }

        public void UpdateScrollOffsetFromDocumentPosition(DocumentPosition position) { }
        public void HideCaret() { }
        public void ShowCaret() { }
        public void UpdateCaretSize() { }
        public void RecreateUI() { }
    }

    public interface ICaretFactory
    {
    }

    /// <summary>Makes carets that draw on the UI thread.</summary>
    public class SynchronousCaretFactory : ICaretFactory
    {
    }

    public class Theme
    {
    }

    public class Windows7Theme : Theme
    {
    }

    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }

    /// <summary>A text block of the control's own templates.</summary>
    public interface IRadTextBlock
    {
        string Text { get; }
    }

    public class RadMenuItem : MenuItem
    {
        public RadMenuItem() => Telerik.Licensing.TrialWatermark.Show(this);

        public bool IsSeparator { get; set; }
    }

    public class RadTabControl : TabControl
    {
        public RadTabControl() => Telerik.Licensing.TrialWatermark.Show(this);
    }

    public class RadTabItem : TabItem
    {
        public RadTabItem() => Telerik.Licensing.TrialWatermark.Show(this);
    }

    public static class ChildrenOfTypeExtensions
    {
        /// <summary>The logical descendants of the element that are of the type, depth first.</summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(element).OfType<DependencyObject>())
            {
                if (child is T match) yield return match;
                foreach (var below in child.ChildrenOfType<T>()) yield return below;
            }
        }
    }

    public interface ITablePropertiesDialog
    {
        void ShowDialog(RadRichTextBox owner);
    }

    /// <summary>The table properties window: a tab for the table and one for the cell.</summary>
    public class TablePropertiesDialog : Window, ITablePropertiesDialog
    {
        public TablePropertiesDialog()
        {
            Title = "Table Properties";
            var tabs = new RadTabControl();
            tabs.Items.Add(new RadTabItem { Name = "tabItemTableProperties", Header = "Table" });
            tabs.Items.Add(new RadTabItem { Name = "tabItemCellProperties", Header = "Cell" });
            Content = tabs;
        }

        public void ShowDialog(RadRichTextBox owner)
        {
            Owner = Window.GetWindow(owner);
            ShowDialog();
        }
    }

    /// <summary>Turns a zoom level into the scale size (the same factor both ways) and back.</summary>
    public class DoubleToSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is double d ? new Size(d, d) : DependencyProperty.UnsetValue;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is Size s ? s.Width : DependencyProperty.UnsetValue;
    }

    public static class KeyboardModifiers
    {
        public static ModifierKeys Modifiers => Keyboard.Modifiers;
    }

    public enum AutomationMode
    {
        Disabled,
        Basic,
        DeviceTestAutomation,
        SupportsA11yAutomation
    }

    public static class AutomationManager
    {
        public static AutomationMode AutomationMode { get; set; } = AutomationMode.Basic;
    }
}
