/*
 * Draws a drag's content at the pointer, above an element, for the length of a drag-and-drop. The
 * constructor adds the adorner to the element's adorner layer and subscribes to the element's
 * PreviewDragOver. Each drag-over stores the new position, and arrange then places the content at
 * that position plus a fixed offset. Remove undoes both the subscription and the layer entry, and
 * callers must call it when the drag ends.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Adorner that shows a drag's content at the pointer over the adorned element while a
    /// drag-and-drop runs; an axis given as locked keeps its start coordinate.
    /// </summary>
    public class PageDataGridAdorner : Adorner
    {
        private readonly FrameworkElement m_content;
        private readonly AdornerLayer m_layer;
        /// <summary>
        /// Fixed shift between the pointer and the content's top-left corner.
        /// </summary>
        private readonly Vector m_offset;
        private readonly bool m_horizontalLocked;
        private readonly bool m_verticalLocked;
        /// <summary>
        /// Starts at the given position. A locked axis never changes from this value.
        /// </summary>
        private Point m_position;

        public PageDataGridAdorner(UIElement adornedElement, Point position, double horizontalOffset, double verticalOffset, double opacity, FrameworkElement content, bool horizontalLocked, bool verticalLocked)
            : base(adornedElement)
        {
            m_position = position;
            m_offset = new Vector(horizontalOffset, verticalOffset);
            m_content = content;
            m_horizontalLocked = horizontalLocked;
            m_verticalLocked = verticalLocked;
            Opacity = opacity;
            // Not hit-testable, so the adorner drawn under the pointer cannot catch drag events
            // meant for the element below.
            IsHitTestVisible = false;
            if (m_content != null)
            {
                // Registers the content as this adorner's visual child. Together with
                // VisualChildrenCount and GetVisualChild, this is what lets it be measured and
                // drawn.
                AddVisualChild(m_content);
            }

            adornedElement.PreviewDragOver += AdornedElementPreviewDragOver;
            m_layer = AdornerLayer.GetAdornerLayer(adornedElement);
            // Without an adorner layer the adorner is never shown, although it still tracks
            // drag-over events until Remove.
            if (m_layer != null)
            {
                m_layer.Add(this);
            }
        }

        protected override int VisualChildrenCount
        {
            get { return m_content == null ? 0 : 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            // The index is not checked, because the child count is at most one.
            return m_content;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (m_content == null)
            {
                return new Size();
            }

            m_content.Measure(constraint);
            return m_content.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (m_content != null)
            {
                // For example, position (40, 10) and offset (5, −20) place the content's corner at
                // (45, −10).
                m_content.Arrange(new Rect(m_position + m_offset, m_content.DesiredSize));
            }

            return finalSize;
        }

        public void Remove()
        {
            // Unsubscribing stops position updates and drops the element's reference to this
            // adorner.
            AdornedElement.PreviewDragOver -= AdornedElementPreviewDragOver;
            if (m_layer != null)
            {
                m_layer.Remove(this);
            }
        }

        private void AdornedElementPreviewDragOver(object sender, DragEventArgs eventArgs)
        {
            Point point = eventArgs.GetPosition(AdornedElement);
            // Only unlocked axes follow the pointer. With the vertical axis locked, the content
            // slides sideways at its start height.
            m_position = new Point(m_horizontalLocked ? m_position.X : point.X, m_verticalLocked ? m_position.Y : point.Y);
            // Only the arrangement changes, so the content is moved without being measured again.
            InvalidateArrange();
        }
    }
}
