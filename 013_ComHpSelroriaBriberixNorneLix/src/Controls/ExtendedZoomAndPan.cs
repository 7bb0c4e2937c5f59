/*
 * Builds a fixed visual tree (border, scroll viewer, border, and a host grid that holds the zoomed
 * content under a canvas for the zoom rectangle) and drives it from dependency properties. All
 * properties share one change callback. It turns a percentage into ContentScale, raises
 * ScaleChanged or swaps the hosted content, then calls Apply to push every setting into the tree
 * and ApplyFit to refit. ScrollChanged works the other way, copying the scroll viewer's offsets
 * and viewport, divided by the scale, back into the properties. The m_updating flag stops these
 * two directions from re-entering each other. Mouse, wheel and key handlers end in ZoomStep,
 * ZoomTo or ZoomToRectangle, which set ContentScale and then scroll.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Hosts ZoomContent in a scroll viewer, scaled by ContentScale (ZoomPercentage = scale x 100)
    /// and turned by ContentRotation. The active tool decides what the mouse does: zoom in or out
    /// at a point or to a drawn rectangle, pan by dragging, or nothing (the content handles it).
    /// Ctrl+wheel zooms, the wheel scrolls; Ctrl+Add / Ctrl+Subtract / Ctrl+NumPad0 zoom in, out and
    /// to 100%. Offsets and viewport sizes are in content (unscaled) units.
    /// </summary>
    [ContentProperty("ZoomContent")]
    public class ExtendedZoomAndPan : Decorator
    {
        public static readonly DependencyProperty ZoomContentProperty = Register("ZoomContent", typeof(UIElement), null);
        public static readonly DependencyProperty PreviewScrollWheelSpeedProperty = Register("PreviewScrollWheelSpeed", typeof(double), 0.5);
        public static readonly DependencyProperty ScaleToFitHorizontallyProperty = Register("ScaleToFitHorizontally", typeof(bool), false);
        public static readonly DependencyProperty ScaleToFitVerticallyProperty = Register("ScaleToFitVertically", typeof(bool), false);
        public static readonly DependencyProperty PercentualZoomStepProperty = Register("PercentualZoomStep", typeof(double), 10.0);
        public static readonly DependencyProperty PercentualZoomStepsProperty = Register("PercentualZoomSteps", typeof(Collection<double>), null);
        /// <summary>
        /// Nullable. Setting null leaves the scale as it is, and Apply then writes the current
        /// percentage back, so null never stays.
        /// </summary>
        public static readonly DependencyProperty ZoomPercentageProperty = Register("ZoomPercentage", typeof(double?), 100.0);
        public static readonly DependencyProperty ContentVerticalAlignmentProperty = Register("ContentVerticalAlignment", typeof(VerticalAlignment), VerticalAlignment.Center);
        public static readonly DependencyProperty ContentHorizontalAlignmentProperty = Register("ContentHorizontalAlignment", typeof(HorizontalAlignment), HorizontalAlignment.Center);
        public static readonly DependencyProperty ScrollViewerStyleProperty = Register("ScrollViewerStyle", typeof(Style), null);
        public static readonly DependencyProperty ZoomAndPanControlStyleProperty = Register("ZoomAndPanControlStyle", typeof(Style), null);
        public static readonly DependencyProperty ZoomRectangleFillProperty = Register("ZoomRectangleFill", typeof(Brush), null);
        public static readonly DependencyProperty ContentOffsetXProperty = Register("ContentOffsetX", typeof(double), 0.0);
        public static readonly DependencyProperty ContentOffsetYProperty = Register("ContentOffsetY", typeof(double), 0.0);
        public static readonly DependencyProperty ContentScaleProperty = Register("ContentScale", typeof(double), 1.0);
        /// <summary>
        /// Output only, together with ContentViewportHeight. Only ScrollViewerScrollChanged writes
        /// it, as the visible size in content units.
        /// </summary>
        public static readonly DependencyProperty ContentViewportWidthProperty = Register("ContentViewportWidth", typeof(double), 0.0);
        public static readonly DependencyProperty ContentViewportHeightProperty = Register("ContentViewportHeight", typeof(double), 0.0);
        /// <summary>
        /// Degrees, applied after the scale as part of the host's layout transform.
        /// </summary>
        public static readonly DependencyProperty ContentRotationProperty = Register("ContentRotation", typeof(int), 0);
        public static readonly DependencyProperty ActivePreviewToolProperty = Register("ActivePreviewTool", typeof(PreviewTool), PreviewTool.None);
        public static readonly DependencyProperty NoToolCursorProperty = Register("NoToolCursor", typeof(Cursor), null);
        public static readonly DependencyProperty AllowPanningCursorProperty = Register("AllowPanningCursor", typeof(Cursor), null);
        public static readonly DependencyProperty ActualPanningCursorProperty = Register("ActualPanningCursor", typeof(Cursor), null);
        public static readonly DependencyProperty AllowZoomCursorProperty = Register("AllowZoomCursor", typeof(Cursor), null);
        public static readonly DependencyProperty AllowZoomInCursorProperty = Register("AllowZoomInCursor", typeof(Cursor), null);
        public static readonly DependencyProperty AllowZoomOutCursorProperty = Register("AllowZoomOutCursor", typeof(Cursor), null);
        public static readonly DependencyProperty AreaSelectionCursorProperty = Register("AreaSelectionCursor", typeof(Cursor), null);
        public static readonly DependencyProperty OuterBorderStyleProperty = Register("OuterBorderStyle", typeof(Style), null);
        public static readonly DependencyProperty InnerBorderStyleProperty = Register("InnerBorderStyle", typeof(Style), null);
        public static readonly DependencyProperty DisableDirectionalZoomAndPageMovementKeysProperty = Register("DisableDirectionalZoomAndPageMovementKeys", typeof(bool), false);

        /// <summary>
        /// The layout nests outer border, scroll viewer, inner border and then the host grid. The
        /// border styles and content alignment apply at those two border levels.
        /// </summary>
        private readonly Border m_outerBorder = new Border();
        private readonly ExtendedZoomAndPanScrollViewer m_scrollViewer = new ExtendedZoomAndPanScrollViewer { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Focusable = true };
        private readonly Border m_innerBorder = new Border();
        private readonly Grid m_host = new Grid();
        private readonly Canvas m_overlay = new Canvas();
        /// <summary>
        /// Half transparent so the content stays visible under the rectangle being drawn. It stays
        /// collapsed except during a zoom-in drag.
        /// </summary>
        private readonly Rectangle m_zoomRectangle = new Rectangle { Visibility = Visibility.Collapsed, Opacity = 0.5 };
        /// <summary>
        /// Non-null only between a tool's button down and button up. For Pan it is in scroll viewer
        /// coordinates; for the zoom tools it is in host (content) coordinates.
        /// </summary>
        private Point? m_mouseDownPoint;
        /// <summary>
        /// Re-entrancy guard. While it is true, property callbacks and scroll events return at
        /// once, so pushing values into the tree does not echo back into the properties.
        /// </summary>
        private bool m_updating;

        public ExtendedZoomAndPan()
        {
            // The overlay is added first. Content is later inserted at index 0 of the same grid,
            // so the zoom rectangle always draws above it and shares its coordinates and
            // transform.
            m_overlay.Children.Add(m_zoomRectangle);
            m_host.Children.Add(m_overlay);
            m_innerBorder.Child = m_host;
            m_scrollViewer.Content = m_innerBorder;
            m_outerBorder.Child = m_scrollViewer;
            Child = m_outerBorder;
            m_scrollViewer.ScrollChanged += ScrollViewerScrollChanged;
            // Both the viewport and the content size feed the fit ratio, so a change to either
            // re-runs it. ApplyFit does nothing unless a fit flag is set.
            m_scrollViewer.SizeChanged += (sender, e) => ApplyFit();
            m_host.SizeChanged += (sender, e) => ApplyFit();
            // Pushes the default values into the tree, since no property callback has fired yet.
            Apply();
        }

        /// <summary>
        /// Raised when the scale changes, with the old and the new scale.
        /// </summary>
        public event EventHandler<ScaleChangedEventArgs> ScaleChanged;

        public UIElement ZoomContent { get { return (UIElement)GetValue(ZoomContentProperty); } set { SetValue(ZoomContentProperty, value); } }

        public double ContentScale { get { return (double)GetValue(ContentScaleProperty); } set { SetValue(ContentScaleProperty, value); } }

        public double? ZoomPercentage { get { return (double?)GetValue(ZoomPercentageProperty); } set { SetValue(ZoomPercentageProperty, value); } }

        public PreviewTool ActivePreviewTool { get { return (PreviewTool)GetValue(ActivePreviewToolProperty); } set { SetValue(ActivePreviewToolProperty, value); } }

        public double ContentOffsetX { get { return (double)GetValue(ContentOffsetXProperty); } set { SetValue(ContentOffsetXProperty, value); } }

        public double ContentOffsetY { get { return (double)GetValue(ContentOffsetYProperty); } set { SetValue(ContentOffsetYProperty, value); } }

        private static DependencyProperty Register(string name, Type type, object defaultValue)
        {
            // Every property is two-way by default and shares SettingChanged, so any change
            // re-applies all settings together.
            return DependencyProperty.Register(name, type, typeof(ExtendedZoomAndPan), new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SettingChanged));
        }

        private static void SettingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ExtendedZoomAndPan)d;
            // A change made while the flag is set (by Apply, by the scroll handler, or by the
            // nested set below) is neither converted nor re-applied here.
            if (control.m_updating)
            {
                return;
            }

            control.m_updating = true;
            try
            {
                if (e.Property == ZoomPercentageProperty && e.NewValue != null)
                {
                    // For example, 150 becomes a scale of 1.5. ZoomPercentage itself is rewritten
                    // from ContentScale by Apply.
                    control.ContentScale = (double)e.NewValue / 100;
                }
                else if (e.Property == ContentScaleProperty && control.ScaleChanged != null)
                {
                    control.ScaleChanged(control, new ScaleChangedEventArgs((double)e.OldValue, (double)e.NewValue));
                }
                else if (e.Property == ZoomContentProperty)
                {
                    // Removing the old content from the host grid before inserting the new one
                    // keeps only one hosted content element.
                    control.m_host.Children.Remove(e.OldValue as UIElement);
                    if (e.NewValue != null)
                    {
                        control.m_host.Children.Insert(0, (UIElement)e.NewValue);
                    }
                }
            }
            finally
            {
                control.m_updating = false;
            }

            // Runs after the guard is cleared so that Apply, ApplyFit and any property they set
            // see a settled state.
            control.Apply();
            control.ApplyFit();
        }

        /// <summary>
        /// Pushes every setting to the inner parts.
        /// </summary>
        private void Apply()
        {
            // Saves the caller's flag and restores it at the end, so Apply can run inside another
            // guarded section without clearing that guard early.
            bool updating = m_updating;
            m_updating = true;
            // The 0.01 floor keeps the transform visible and the offset divisions finite when
            // ContentScale is 0 or negative.
            double scale = Math.Max(0.01, ContentScale);
            // Set under the guard, so this echo does not come back as a new scale.
            ZoomPercentage = scale * 100;
            m_outerBorder.Style = (Style)GetValue(OuterBorderStyleProperty);
            m_innerBorder.Style = (Style)GetValue(InnerBorderStyleProperty);
            m_scrollViewer.Style = (Style)GetValue(ScrollViewerStyleProperty);
            m_host.Style = (Style)GetValue(ZoomAndPanControlStyleProperty);
            m_scrollViewer.DisableDirectionalZoomAndPageMovementKeys = (bool)GetValue(DisableDirectionalZoomAndPageMovementKeysProperty);
            m_innerBorder.HorizontalAlignment = (HorizontalAlignment)GetValue(ContentHorizontalAlignmentProperty);
            m_innerBorder.VerticalAlignment = (VerticalAlignment)GetValue(ContentVerticalAlignmentProperty);
            m_zoomRectangle.Fill = (Brush)GetValue(ZoomRectangleFillProperty);
            var transform = new TransformGroup();
            transform.Children.Add(new ScaleTransform(scale, scale));
            transform.Children.Add(new RotateTransform((int)GetValue(ContentRotationProperty)));
            m_host.LayoutTransform = transform;
            // Offsets are kept in content units and scaled into scroll pixels. For example,
            // ContentOffsetX 200 at scale 1.5 scrolls to 300.
            m_scrollViewer.ScrollToHorizontalOffset(ContentOffsetX * scale);
            m_scrollViewer.ScrollToVerticalOffset(ContentOffsetY * scale);
            Cursor = ToolCursor();
            m_updating = updating;
        }

        private Cursor ToolCursor()
        {
            switch (ActivePreviewTool)
            {
                case PreviewTool.ZoomIn:
                    // A tool-specific cursor wins, and the shared zoom cursor is the fallback.
                    return (Cursor)GetValue(AllowZoomInCursorProperty) ?? (Cursor)GetValue(AllowZoomCursorProperty);
                case PreviewTool.ZoomOut:
                    return (Cursor)GetValue(AllowZoomOutCursorProperty) ?? (Cursor)GetValue(AllowZoomCursorProperty);
                case PreviewTool.Pan:
                    // During a drag the panning cursor is used when set, else the same cursor as
                    // when idle.
                    return m_mouseDownPoint.HasValue ? ((Cursor)GetValue(ActualPanningCursorProperty) ?? (Cursor)GetValue(AllowPanningCursorProperty)) : (Cursor)GetValue(AllowPanningCursorProperty);
                case PreviewTool.AreaSelection:
                    return (Cursor)GetValue(AreaSelectionCursorProperty);
                default:
                    return (Cursor)GetValue(NoToolCursorProperty);
            }
        }

        /// <summary>
        /// Scales the content to the viewport while a fit flag is set; both flags fit it whole.
        /// </summary>
        private void ApplyFit()
        {
            bool horizontally = (bool)GetValue(ScaleToFitHorizontallyProperty), vertically = (bool)GetValue(ScaleToFitVerticallyProperty);
            FrameworkElement content = ZoomContent as FrameworkElement;
            // Nothing is fitted without a flag, or before the content has a size; a zero size
            // would also make the ratio infinite.
            if ((!horizontally && !vertically) || content == null || content.ActualWidth <= 0 || content.ActualHeight <= 0)
            {
                return;
            }

            double horizontalScale = m_scrollViewer.ViewportWidth / content.ActualWidth, verticalScale = m_scrollViewer.ViewportHeight / content.ActualHeight;
            // Example: viewport 800 by 600 and content 1600 by 900 give 0.5 horizontally and about
            // 0.667 vertically. With both flags the smaller, 0.5, is used so all the content fits.
            double scale = horizontally && vertically ? Math.Min(horizontalScale, verticalScale) : horizontally ? horizontalScale : verticalScale;
            // Setting ContentScale runs SettingChanged, which calls ApplyFit again. The tolerance
            // makes that second call find the same scale and stop, instead of looping on rounding
            // noise.
            if (scale > 0 && Math.Abs(scale - ContentScale) > 0.0001)
            {
                ContentScale = scale;
            }
        }

        private void ScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (m_updating)
            {
                return;
            }

            // Under the guard, the offset writes below do not trigger Apply, which would scroll
            // again and fight the user's scrolling.
            m_updating = true;
            double scale = Math.Max(0.01, ContentScale);
            // Scroll pixels are converted to content units. For example, offset 300 at scale 1.5
            // becomes 200.
            ContentOffsetX = m_scrollViewer.HorizontalOffset / scale;
            ContentOffsetY = m_scrollViewer.VerticalOffset / scale;
            SetValue(ContentViewportWidthProperty, m_scrollViewer.ViewportWidth / scale);
            SetValue(ContentViewportHeightProperty, m_scrollViewer.ViewportHeight / scale);
            m_updating = false;
        }

        /// <summary>
        /// One zoom step in or out: to the next of PercentualZoomSteps when given, otherwise by
        /// PercentualZoomStep percent.
        /// </summary>
        public void ZoomStep(bool zoomIn)
        {
            // Compared as a percentage, with the same units as the steps list.
            double percentage = ContentScale * 100;
            var steps = (Collection<double>)GetValue(PercentualZoomStepsProperty);
            double step = (double)GetValue(PercentualZoomStepProperty);
            // With steps {50, 100, 200} at 100%, zooming in picks 200 and zooming out picks 50. At
            // 200%, zooming in finds nothing larger and DefaultIfEmpty keeps the maximum, 200. The
            // 0.001 margin keeps a value such as 99.9999 from counting as the next step after 100.
            // Without steps, 100% becomes 110% or 90% with the default step of 10.
            double next = steps != null && steps.Count > 0
                ? (zoomIn ? steps.Where(s => s > percentage + 0.001).DefaultIfEmpty(steps.Max()).Min() : steps.Where(s => s < percentage - 0.001).DefaultIfEmpty(steps.Min()).Max())
                : percentage + (zoomIn ? step : -step);
            // The result is never below 1%. Passing null zooms around the viewport center.
            ZoomTo(Math.Max(1, next) / 100, null);
        }

        /// <summary>
        /// Zooms to the scale keeping the content point under the given viewport point (the
        /// viewport's center when null).
        /// </summary>
        public void ZoomTo(double scale, Point? viewportPoint)
        {
            Point at = viewportPoint ?? new Point(m_scrollViewer.ViewportWidth / 2, m_scrollViewer.ViewportHeight / 2);
            double oldScale = Math.Max(0.01, ContentScale);
            // The content point under the target is its scroll pixel position divided by the old
            // scale. For example, offset 100 plus 200 at scale 1 gives content X 300.
            Point content = new Point((m_scrollViewer.HorizontalOffset + at.X) / oldScale, (m_scrollViewer.VerticalOffset + at.Y) / oldScale);
            ContentScale = scale;
            // Forces the new scale into the layout so the scroll extent grows before scrolling.
            // Otherwise the offsets below would be clamped to the old extent.
            m_scrollViewer.UpdateLayout();
            // Moves the same content point back under the target. Continuing the example, scale 2
            // gives 300 × 2 − 200 = 400.
            m_scrollViewer.ScrollToHorizontalOffset(content.X * scale - at.X);
            m_scrollViewer.ScrollToVerticalOffset(content.Y * scale - at.Y);
        }

        /// <summary>
        /// Zooms so that the content rectangle fills the viewport.
        /// </summary>
        public void ZoomToRectangle(Rect contentRectangle)
        {
            // An empty or inverted rectangle would make the scale infinite, so it is ignored.
            if (contentRectangle.Width <= 0 || contentRectangle.Height <= 0)
            {
                return;
            }

            // Using the smaller ratio makes the whole rectangle visible. A viewport of 800 by 600
            // and a rectangle of 200 by 100 give min(4, 6) = 4.
            double scale = Math.Min(m_scrollViewer.ViewportWidth / contentRectangle.Width, m_scrollViewer.ViewportHeight / contentRectangle.Height);
            ContentScale = scale;
            m_scrollViewer.UpdateLayout();
            // Puts the rectangle's top-left corner at the viewport's top-left corner. The extra
            // room at scale 4 falls to the right or below.
            m_scrollViewer.ScrollToHorizontalOffset(contentRectangle.X * scale);
            m_scrollViewer.ScrollToVerticalOffset(contentRectangle.Y * scale);
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);
            double speed = (double)GetValue(PreviewScrollWheelSpeedProperty);
            // Only Ctrl alone zooms. Ctrl with Shift, for example, scrolls instead.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                // With speed 0.5, one notch up multiplies the scale by 1.5 and one notch down
                // divides by 1.5, so up then down returns to the start. The point under the
                // pointer stays in place.
                ZoomTo(ContentScale * (e.Delta > 0 ? 1 + speed : 1 / (1 + speed)), e.GetPosition(m_scrollViewer));
            }
            else
            {
                // A notch with Delta 120 and speed 0.5 scrolls 60 pixels.
                m_scrollViewer.ScrollToVerticalOffset(m_scrollViewer.VerticalOffset - e.Delta * speed);
            }

            // Always handled, so the inner scroll viewer never applies its own wheel scrolling on
            // top.
            e.Handled = true;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            PreviewTool tool = ActivePreviewTool;
            // AreaSelection and None are not handled, so the press reaches the content.
            if (tool == PreviewTool.ZoomIn || tool == PreviewTool.ZoomOut || tool == PreviewTool.Pan)
            {
                // Pan needs a point that stays fixed while the content moves under it, so it uses
                // the scroll viewer. The zoom tools need content coordinates for the rectangle.
                m_mouseDownPoint = tool == PreviewTool.Pan ? e.GetPosition(m_scrollViewer) : e.GetPosition(m_host);
                // Capture keeps move and release events coming here when the pointer leaves the
                // control mid-drag.
                CaptureMouse();
                Cursor = ToolCursor();
                e.Handled = true;
            }
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (!m_mouseDownPoint.HasValue)
            {
                return;
            }

            if (ActivePreviewTool == PreviewTool.Pan)
            {
                Point point = e.GetPosition(m_scrollViewer);
                // Scrolls against the drag so the content follows the pointer.
                m_scrollViewer.ScrollToHorizontalOffset(m_scrollViewer.HorizontalOffset - (point.X - m_mouseDownPoint.Value.X));
                m_scrollViewer.ScrollToVerticalOffset(m_scrollViewer.VerticalOffset - (point.Y - m_mouseDownPoint.Value.Y));
                // The anchor moves with each event, so each move scrolls only by its own
                // increment.
                m_mouseDownPoint = point;
            }
            else if (ActivePreviewTool == PreviewTool.ZoomIn)
            {
                // Rect from two points normalizes the corners, so dragging up or left still gives
                // a positive width and height.
                Rect rectangle = new Rect(m_mouseDownPoint.Value, e.GetPosition(m_host));
                Canvas.SetLeft(m_zoomRectangle, rectangle.X);
                Canvas.SetTop(m_zoomRectangle, rectangle.Y);
                m_zoomRectangle.Width = rectangle.Width;
                m_zoomRectangle.Height = rectangle.Height;
                m_zoomRectangle.Visibility = Visibility.Visible;
            }

            e.Handled = true;
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            if (!m_mouseDownPoint.HasValue)
            {
                return;
            }

            // Built before the point is cleared. Rect normalizes the corners here as well.
            Rect rectangle = new Rect(m_mouseDownPoint.Value, e.GetPosition(m_host));
            // Clearing the point before ToolCursor runs switches the pan cursor back from its
            // dragging form.
            m_mouseDownPoint = null;
            ReleaseMouseCapture();
            m_zoomRectangle.Visibility = Visibility.Collapsed;
            // A zoom-in drag smaller than the system drag distance counts as a click and falls to
            // a single zoom step.
            if (ActivePreviewTool == PreviewTool.ZoomIn && rectangle.Width > SystemParameters.MinimumHorizontalDragDistance && rectangle.Height > SystemParameters.MinimumVerticalDragDistance)
            {
                ZoomToRectangle(rectangle);
            }
            else if (ActivePreviewTool != PreviewTool.Pan)
            {
                ZoomStep(ActivePreviewTool == PreviewTool.ZoomIn);
            }

            Cursor = ToolCursor();
            e.Handled = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // A key already handled by the content or the scroll viewer is left alone, and only
            // Ctrl without other modifiers counts.
            if (Keyboard.Modifiers != ModifierKeys.Control || e.Handled)
            {
                return;
            }

            // Key.Add and Key.Subtract are the numeric keypad's plus and minus keys.
            if (e.Key == Key.Add || e.Key == Key.Subtract)
            {
                ZoomStep(e.Key == Key.Add);
                e.Handled = true;
            }
            else if (e.Key == Key.NumPad0)
            {
                // Scale 1 is 100%, kept centered on the viewport's middle.
                ZoomTo(1, null);
                e.Handled = true;
            }
        }
    }
}
