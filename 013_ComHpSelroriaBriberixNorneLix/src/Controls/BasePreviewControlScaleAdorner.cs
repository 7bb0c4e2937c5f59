/*
 * Adorner that places up to eight Thumb handles over a BasePreviewControl. The handles are chosen
 * from the owner's scaling settings, and the thumbs are created only in the constructor, so the
 * adorner does not change when those settings change later. ArrangeOverride centres each handle on
 * its corner or edge. Drags are passed on to the owner's StartScaling, ScaleBy and FinishScaling.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Resize handles around a selected <see cref="BasePreviewControl"/>: the corners for
    /// proportional and full scaling, the sides for full scaling and the enabled edges for edge
    /// scaling. Dragging a handle scales the control through it.
    /// </summary>
    public class BasePreviewControlScaleAdorner : Adorner
    {
        private readonly BasePreviewControl m_owner;
        private readonly VisualCollection m_visuals;
        private readonly List<Thumb> m_thumbs = new List<Thumb>();

        public BasePreviewControlScaleAdorner(BasePreviewControl owner)
            : base(owner)
        {
            m_owner = owner;
            m_visuals = new VisualCollection(this);
            // Proportional mode gets only the four corners, Full gets all eight handles, and Edge
            // gets only the side handles whose edge flag is set. Any other mode gets no handles.
            bool corners = owner.ScalingMode == BasePreviewControlScalingMode.Proportional || owner.ScalingMode == BasePreviewControlScalingMode.Full;
            bool full = owner.ScalingMode == BasePreviewControlScalingMode.Full;
            bool edge = owner.ScalingMode == BasePreviewControlScalingMode.Edge;
            // Each handle is given by the signs of its sides: -1 is left or top, 1 is right or
            // bottom, and 0 is the middle.
            AddThumb(-1, -1, corners, owner.ScalingNWSECursor);
            AddThumb(1, 1, corners, owner.ScalingNWSECursor);
            AddThumb(1, -1, corners, owner.ScalingNESWCursor);
            AddThumb(-1, 1, corners, owner.ScalingNESWCursor);
            AddThumb(-1, 0, full || (edge && owner.LeftEdgeScaling), owner.ScalingWECursor);
            AddThumb(1, 0, full || (edge && owner.RightEdgeScaling), owner.ScalingWECursor);
            AddThumb(0, -1, full || (edge && owner.TopEdgeScaling), owner.ScalingNSCursor);
            AddThumb(0, 1, full || (edge && owner.BottomEdgeScaling), owner.ScalingNSCursor);
        }

        /// <summary>
        /// The visual collection exposes the thumbs to WPF as the adorner's children, so they are
        /// rendered and receive mouse input.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return m_visuals.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return m_visuals[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double size = m_owner.ScalingThumbSize;
            foreach (Thumb thumb in m_thumbs)
            {
                var side = (Vector)thumb.Tag;
                // Maps the side -1, 0 or 1 to 0, half or all of the owner's width, then centres
                // the thumb on that point. For a width of 200 and a thumb size of 10, x is -5, 95
                // or 195.
                double x = (side.X + 1) / 2 * m_owner.ActualWidth - size / 2;
                double y = (side.Y + 1) / 2 * m_owner.ActualHeight - size / 2;
                thumb.Arrange(new Rect(x, y, size, size));
            }

            return finalSize;
        }

        private void AddThumb(int horizontalSide, int verticalSide, bool enabled, System.Windows.Input.Cursor cursor)
        {
            if (!enabled)
            {
                return;
            }

            // The side vector in Tag is how ArrangeOverride later finds where this thumb goes.
            var thumb = new Thumb { Tag = new Vector(horizontalSide, verticalSide), Cursor = cursor, Background = Brushes.White, BorderBrush = Brushes.Black };
            thumb.DragStarted += (sender, e) => m_owner.StartScaling();
            // ScaleBy gets this handle's side signs together with the drag's change since the drag
            // began.
            thumb.DragDelta += (sender, e) => m_owner.ScaleBy(horizontalSide, verticalSide, e.HorizontalChange, e.VerticalChange);
            thumb.DragCompleted += (sender, e) => m_owner.FinishScaling();
            m_thumbs.Add(thumb);
            m_visuals.Add(thumb);
        }
    }
}
