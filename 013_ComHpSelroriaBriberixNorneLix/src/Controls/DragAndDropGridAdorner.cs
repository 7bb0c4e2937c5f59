/*
 * Declares the two properties that the drag adorner's default style reads: Text for the dragged
 * item's label, and SeveralItems to choose the stacked look. The class has no behavior beyond
 * them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Content of the drag adorner: the dragged item's text, drawn as a stack when several items
    /// are selected.
    /// </summary>
    public class DragAndDropGridAdorner : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(DragAndDropGridAdorner));
        /// <summary>
        /// Defaults to false, which gives the single-item look until a caller sets it.
        /// </summary>
        public static readonly DependencyProperty SeveralItemsProperty = DependencyProperty.Register("SeveralItems", typeof(bool), typeof(DragAndDropGridAdorner));

        /// <summary>
        /// Points the default style key at this type, so the control's look comes from a style
        /// keyed by the type.
        /// </summary>
        static DragAndDropGridAdorner()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DragAndDropGridAdorner), new FrameworkPropertyMetadata(typeof(DragAndDropGridAdorner)));
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool SeveralItems
        {
            get { return (bool)GetValue(SeveralItemsProperty); }
            set { SetValue(SeveralItemsProperty, value); }
        }
    }
}
