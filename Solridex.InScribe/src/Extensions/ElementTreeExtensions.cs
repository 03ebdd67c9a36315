using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Solridex.InScribe.Extensions
{
    /// <summary>
    /// Finds the descendants of an element of a given type (visual or logical tree, depth first,
    /// the element itself excluded), and reads the current value of a binding once.
    /// </summary>
    public static class ElementTreeExtensions
    {
        public static List<T> GetVisualChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            var result = new List<T>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match) result.Add(match);
                result.AddRange(child.GetVisualChildrenOfType<T>());
            }
            return result;
        }

        public static List<T> GetLogicalChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            var result = new List<T>();
            foreach (var child in LogicalTreeHelper.GetChildren(element))
            {
                if (child is not DependencyObject dependencyObject) continue;
                if (dependencyObject is T match) result.Add(match);
                result.AddRange(dependencyObject.GetLogicalChildrenOfType<T>());
            }
            return result;
        }

        /// <summary>
        /// Evaluates the binding against a scratch target; default when the path gives nothing of
        /// type T.
        /// </summary>
        public static T GetValue<T>(this BindingBase binding)
        {
            var target = new BindingTarget();
            BindingOperations.SetBinding(target, BindingTarget.ValueProperty, binding);
            var value = target.GetValue(BindingTarget.ValueProperty);
            BindingOperations.ClearBinding(target, BindingTarget.ValueProperty);
            return value is T result ? result : default;
        }

        private class BindingTarget : DependencyObject
        {
            public static readonly DependencyProperty ValueProperty =
                DependencyProperty.Register("Value", typeof(object), typeof(BindingTarget));
        }
    }
}
