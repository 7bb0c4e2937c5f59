/*
 * Draws the whole ruler in OnRender: each dependency property marks the element for a new render
 * when it changes. OnRender turns the unit into a pixel spacing per tick and scales the origin by
 * Zoom. It then works out which tick indices fall inside the element, draws each tick with a
 * length chosen by its index, and labels every tenth one.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// A ruler along one side of the preview: a tick every tenth of an inch or every millimeter,
    /// numbered every inch or centimeter from Origin (in unscaled pixels, 96 per inch) on, drawn
    /// at the given Zoom. Top and bottom rulers run horizontally, left and right ones vertically.
    /// </summary>
    public class Ruler : FrameworkElement
    {
        /// <summary>
        /// AffectsRender on all five properties is what redraws the ruler when Zoom or Origin
        /// changes, for example while scrolling or zooming the preview; nothing else calls
        /// InvalidateVisual.
        /// </summary>
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(RulerUnit), typeof(Ruler), new FrameworkPropertyMetadata(RulerUnit.Inch, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register("Position", typeof(RulerPosition), typeof(Ruler), new FrameworkPropertyMetadata(RulerPosition.Top, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register("Zoom", typeof(double), typeof(Ruler), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty OriginProperty = DependencyProperty.Register("Origin", typeof(double), typeof(Ruler), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof(Brush), typeof(Ruler), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));

        public RulerUnit Unit
        {
            get { return (RulerUnit)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        public RulerPosition Position
        {
            get { return (RulerPosition)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public double Zoom
        {
            get { return (double)GetValue(ZoomProperty); }
            set { SetValue(ZoomProperty, value); }
        }

        public double Origin
        {
            get { return (double)GetValue(OriginProperty); }
            set { SetValue(OriginProperty, value); }
        }

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            bool horizontal = Position == RulerPosition.Top || Position == RulerPosition.Bottom;
            double length = horizontal ? ActualWidth : ActualHeight, depth = horizontal ? ActualHeight : ActualWidth;
            // At 96 pixels per inch, a tenth of an inch is 9.6 pixels and a millimeter is 96 /
            // 25.4, about 3.78 pixels, before zoom. For example, Zoom 2 in millimeters gives about
            // 7.56 pixels per tick.
            double tick = (Unit == RulerUnit.Inch ? 9.6 : 96 / 25.4) * Zoom;
            // A zero or negative Zoom, or an element not yet laid out, ends the render here with
            // nothing drawn, so the index range below is never computed from a zero or negative
            // spacing.
            if (tick <= 0 || length <= 0)
            {
                return;
            }

            // The transparent fill makes the whole ruler area answer hit tests, which WPF does not
            // do for a null background.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, ActualWidth, ActualHeight));
            var pen = new Pen(Foreground, 1);
            double origin = Origin * Zoom;
            // These are the lowest and highest indices whose ticks land within 0..length; indices
            // before Origin are negative. For example, Origin 50 at Zoom 1 in inches gives first =
            // ceil(-50 / 9.6) = -5 (at 2 px), and a 200 px length gives last = floor(150 / 9.6) =
            // 15 (at 194 px).
            int first = (int)Math.Ceiling(-origin / tick), last = (int)Math.Floor((length - origin) / tick);
            for (int index = first; index <= last; index++)
            {
                double at = origin + index * tick;
                // C# remainders keep the sign, but -10 % 10 and -5 % 5 are still 0, so major and
                // half ticks fall in the same places on both sides of the origin.
                bool major = index % 10 == 0;
                // A major tick spans the full depth of the ruler, every fifth tick half of it, and
                // every other tick a quarter.
                double size = major ? depth : index % 5 == 0 ? depth / 2 : depth / 4;
                // Top and Left rulers start their ticks at the far edge (y or x = depth) and grow
                // toward 0. Bottom and Right rulers start at 0 and grow inward.
                bool far = Position == RulerPosition.Top || Position == RulerPosition.Left;
                Point from = horizontal ? new Point(at, far ? depth : 0) : new Point(far ? depth : 0, at);
                Point to = horizontal ? new Point(at, far ? depth - size : size) : new Point(far ? depth - size : size, at);
                drawingContext.DrawLine(pen, from, to);
                if (major)
                {
                    // Integer division truncates toward zero, so index 20 is labelled 2 and index
                    // -20 is labelled -2. Text is 9 units of Segoe UI with one pixel per DIP.
                    var text = new FormattedText((index / 10).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 9, Foreground, 1.0);
                    // The label sits 2 pixels past its tick, against the top edge of a horizontal
                    // ruler or the left edge of a vertical one, whatever the Position.
                    drawingContext.DrawText(text, horizontal ? new Point(at + 2, 0) : new Point(0, at + 2));
                }
            }
        }
    }
}
