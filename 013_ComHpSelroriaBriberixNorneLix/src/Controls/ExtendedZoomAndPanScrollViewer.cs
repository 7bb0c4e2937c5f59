using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Specific event argument for the zoom on control
    /// </summary>
    public class ZoomChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZoomChangedEventArgs"/> class.
        /// </summary>
        /// <param name="zoomed">Indicates whether the object should be zoomed or not</param>
        public ZoomChangedEventArgs(bool zoomed)
        {
            // The value is fixed at construction, so a handler cannot change what later handlers
            // see.
            Zoomed = zoomed;
        }

        /// <summary>
        /// Gets a value indicating whether the object is zoomed
        /// </summary>
        /// <value><c>True</c> if the object is zoomed, otherwise <c>False</c></value>
        public bool Zoomed { get; private set; }
    }

    /// <summary>
    /// Specific event argument for a change of the scale
    /// </summary>
    public class ScaleChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScaleChangedEventArgs" /> class.
        /// </summary>
        /// <param name="oldValue">Old scale value</param>
        /// <param name="newValue">New scale value</param>
        public ScaleChangedEventArgs(double oldValue, double newValue)
        {
            // Both values are captured once so handlers can compare the previous scale with the
            // new one.
            OldScale = oldValue;
            NewScale = newValue;
        }

        /// <summary>
        /// Gets the old scale
        /// </summary>
        public double OldScale { get; private set; }

        /// <summary>
        /// Gets the new scale
        /// </summary>
        public double NewScale { get; private set; }
    }

    /// <summary>
    /// ExtendedZoomAndPanScrollViewer adds new functions upon the scroll viewer
    /// 1. Add dependence property DisableDirectionalZoomAndPageMovementKeys to support disabling directional
    /// zoom & page movement.
    /// </summary>
    public class ExtendedZoomAndPanScrollViewer : ScrollViewer
    {
        /// <summary>
        /// Identifies the DisableDirectionalZoomAndPageMovementKeys dependency property which indicates whether the child scroll viewer handles 
        /// directional zoom & page movement.
        /// </summary>
        public static readonly DependencyProperty DisableDirectionalZoomAndPageMovementKeysProperty = DependencyProperty.Register("DisableDirectionalZoomAndPageMovementKeys", typeof(bool), typeof(ExtendedZoomAndPanScrollViewer), new FrameworkPropertyMetadata(false));
        
        /// <summary>
        /// Gets or sets a value indicating whether the child scroll viewer handles directional zoom & page movement.
        /// </summary>
        public bool DisableDirectionalZoomAndPageMovementKeys
        {
            // The default is false, so the viewer behaves like a plain ScrollViewer unless the
            // property is set.
            get { return (bool)this.GetValue(DisableDirectionalZoomAndPageMovementKeysProperty); }
            set { this.SetValue(DisableDirectionalZoomAndPageMovementKeysProperty, value); }
        }

        /// <summary>
        /// Add keydown process
        /// </summary>
        /// <param name="e">key event</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // 1. Transfer directional zoom & page movement event to parent scroll viewer if the flag DisableDirectionalZoomAndPageMovementKeys is true.
            FrameworkElement parentFrameworkElement = this.Parent as FrameworkElement;
            // Forwarding happens only when the flag is set and the logical parent is a
            // FrameworkElement. A viewer hosted without a FrameworkElement parent, for example as
            // a template part with no logical parent, always keeps its default key handling.
            if(DisableDirectionalZoomAndPageMovementKeys && e!=null && parentFrameworkElement!=null)
            {
                if(e.Key==Key.Up || e.Key==Key.Down || e.Key==Key.Left || e.Key==Key.Right)
                {
                    // Marking the preview event handled stops this viewer from scrolling on the
                    // arrow key itself, so only the parent reacts to it.
                    e.Handled = true;
                    // A new KeyDown event is built rather than re-raising the preview event. The
                    // parent sees an ordinary bubbling key press with the same device, source,
                    // timestamp and key.
                    KeyEventArgs newKeyEventArgs = new KeyEventArgs(e.KeyboardDevice,e.InputSource,e.Timestamp,e.Key) { RoutedEvent = Keyboard.KeyDownEvent };
                    // The event is raised on the parent, so it bubbles from the parent upward and
                    // never reaches this viewer again. This avoids an endless forwarding loop.
                    parentFrameworkElement.RaiseEvent(newKeyEventArgs);
                    // Return early so the base handler never processes a key that has already been
                    // forwarded.
                    return;
                }
            }
            if (DisableDirectionalZoomAndPageMovementKeys && e != null && parentFrameworkElement != null)
            {
                // Prior and Next are Page Up and Page Down. They are forwarded the same way as the
                // arrow keys.
                if (e.Key == Key.Prior || e.Key == Key.Next)    
                {
                    e.Handled = true;
                    KeyEventArgs newKeyEventArgs = new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, e.Key) { RoutedEvent = Keyboard.KeyDownEvent };
                    parentFrameworkElement.RaiseEvent(newKeyEventArgs);
                    return;
                }
            }
            if (DisableDirectionalZoomAndPageMovementKeys && e != null && parentFrameworkElement != null)
            {
                // Only Ctrl+Add, Ctrl+Subtract and Ctrl+NumPad0 count as zoom keys. Any other
                // modifier combination, such as Ctrl+Shift, falls through to the base handling.
                if ((e.Key == Key.Add || e.Key == Key.Subtract || e.Key == Key.NumPad0) && Keyboard.Modifiers == ModifierKeys.Control)
                {
                    e.Handled = true;
                    KeyEventArgs newKeyEventArgs = new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, e.Key) { RoutedEvent = Keyboard.KeyDownEvent };
                    parentFrameworkElement.RaiseEvent(newKeyEventArgs);
                    return;
                }
            }

            // 2. Do basic key down process if directional zoom & page movement was not matched in above
            base.OnPreviewKeyDown(e);
        }

    }
}
