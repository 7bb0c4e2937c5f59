namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Binding helper for controls.
    /// </summary>
    public static class BindingHelper
    {
        /// <summary>
        /// Creates a binding.
        /// </summary>
        /// <param name="target">Binding target.</param>
        /// <param name="property">Binding target property.</param>
        /// <param name="propertyPath">Binding source property path.</param>
        /// <param name="bindingMode">Binding mode.</param>
        /// <param name="converter">Value converter.</param>
        public static void CreateBinding(
            DependencyObject target,
            DependencyProperty property,
            string propertyPath,
            BindingMode bindingMode,
            IValueConverter converter = null)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            // A null or empty path sets nothing and leaves any existing binding on the property in
            // place.
            if (string.IsNullOrEmpty(propertyPath))
            {
                return;
            }

            Binding binding = new Binding
            {
                Path = new System.Windows.PropertyPath(propertyPath),
                Mode = bindingMode,
            };

            // Without a converter, source values reach the target unchanged.
            if (converter != null)
            {
                binding.Converter = converter;
            }

            // This replaces any binding already set on the same target property.
            BindingOperations.SetBinding(target, property, binding);
        }

        /// <summary>
        /// Creates a binding from a relative source.
        /// </summary>
        /// <param name="target">Binding target.</param>
        /// <param name="property">Binding target property.</param>
        /// <param name="bindingMode">Binding mode.</param>
        /// <param name="parentRelativeSource">Parent binding relative source.</param>
        public static void CreateBindingFromRelativeSource(
            DependencyObject target,
            DependencyProperty property,
            BindingMode bindingMode,
            RelativeSource parentRelativeSource)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            Binding binding = new Binding
            {
                RelativeSource = parentRelativeSource,
                Path = new System.Windows.PropertyPath(property.Name),
                Mode = bindingMode,
            };

            BindingOperations.SetBinding(target, property, binding);
        }

        /// <summary>
        /// Creates a binding from a binding source.
        /// </summary>
        /// <param name="target">Binding target.</param>
        /// <param name="property">Binding target property.</param>
        /// <param name="bindingMode">Binding mode.</param>
        /// <param name="bindingSource">Binding source.</param>
        public static void CreateBindingFromSource(
            DependencyObject target,
            DependencyProperty property,
            BindingMode bindingMode,
            object bindingSource)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            Binding binding = new Binding
            {
                Source = bindingSource,
                Path = new System.Windows.PropertyPath(property.Name),
                Mode = bindingMode,
            };

            BindingOperations.SetBinding(target, property, binding);
        }
    }
}
