/*
 * A Freezable that reuses FrameworkElement's DataContext property and binds it in its constructor.
 * An instance declared as a resource can then take on the surrounding data context and pass it to
 * elements that are not in the visual tree.
 */
using System.Windows;
using System.Windows.Data;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// A Freezable object that can be used to acquire a DataContext via Binding
    /// </summary>
    public class DataContextSpy : Freezable
    {
        public static readonly DependencyProperty DataContextProperty =
            FrameworkElement.DataContextProperty.AddOwner(typeof(DataContextSpy));
        
        public object DataContext
        {
            get => GetValue(DataContextProperty);
            set => SetValue(DataContextProperty, value);
        }

        public DataContextSpy()
        {
            // A Binding with no path resolves to its source itself, which here is the inherited
            // DataContext.
            BindingOperations.SetBinding(this, DataContextProperty, new Binding());
        }

        /// <summary>
        /// Freezable needs this override to create new instances when it clones.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new DataContextSpy();
        }
    }
}
