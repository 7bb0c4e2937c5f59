namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;

    /// <summary>
    /// In essence, this control is a <see cref="Rectangle"/> with two <see cref="BitmapSource"/> inside,
    /// a high-resolution one and a low-resolution one. The reason is to improve the performance of the
    /// display by showing a low-resolution image most of the time, releasing the need of holding high-resolution
    /// images in the memory if not necessary. The control caches the bitmap sources of the
    /// <see cref="HighResolutionImageArea"/> when the user has stayed some time without scrolling so that they
    /// don't need to be created every time the user stops scrolling.
    /// </summary>
    /// <remarks>
    /// About this class, we have defined the zindex for each element in this class. Looking at it with the help of snoop
    /// may lead you confused because there is a lot of elements in this class and we are just describing the visual ones.
    /// The z index order is described below.
    /// ImageZIndex = 0;
    /// HighResolutionCacheZIndex = 1;
    /// HighResolutionImageZIndex = 2;
    /// ChildrenZIndex = 3;
    /// ChildrenOnTopZIndex = 4;
    /// ChildrenImageZIndex = 5;
    /// TextZIndex = 6;
    /// TextBorderZIndex = 7;
    /// BorderZIndex = 8;
    /// VTrimmerZIndex = 9;
    /// CropMarksZIndex = 10;
    /// CuttingLinesZIndex = 11;
    /// WarningLinesZIndex = 12;
    /// DropAreasZIndex = 13;
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This control renders inner elements (borders, rectangles, text blocks) itself in order to have a fully dynamic behavior, using UI elements from lots of namespace is causing the coupling.")]
    public partial class BasePreviewControl : Canvas
    {
    #region Constants

        /// <summary>
        /// Public and far above the highest layer below (13), so an element given this index draws
        /// over all of those layers. Panel.ZIndex only orders siblings of the same panel, so it has
        /// no effect across panels.
        /// </summary>
        public const int HugeZIndex = 10000;
        /// <summary>
        /// Count tied to the high-resolution cache described in the class summary. Raising it keeps
        /// more high-resolution bitmaps alive in memory at once.
        /// </summary>
        private const int NumberOfHighResolutionImagesToKeepCached = 2;
        /// <summary>
        /// Layers run consecutively from 0 to 13 and must stay in the same order as the list in the
        /// class remarks. Among children of one Panel, the higher ZIndex draws on top and equal
        /// values fall back to child order. Inserting a layer therefore means shifting every value
        /// above it and updating that list.
        /// </summary>
        private const int ImageZIndex = 0;
        /// <summary>
        /// The cache and the live high-resolution image sit above the low-resolution image at 0, so
        /// where they overlap the sharper picture covers it.
        /// </summary>
        private const int HighResolutionCacheZIndex = 1;
        /// <summary>
        /// Above the cache, so a freshly rendered high-resolution image covers any cached one in
        /// the same place.
        /// </summary>
        private const int HighResolutionImageZIndex = 2;
        /// <summary>
        /// Children draw over every image layer of this control.
        /// </summary>
        private const int ChildrenZIndex = 3;
        /// <summary>
        /// One step above the plain children layer, so a child raised to it covers its siblings but
        /// stays under the children image and text.
        /// </summary>
        private const int ChildrenOnTopZIndex = 4;
        private const int ChildrenImageZIndex = 5;
        /// <summary>
        /// Text and its border draw over images and children.
        /// </summary>
        private const int TextZIndex = 6;
        private const int TextBorderZIndex = 7;
        private const int BorderZIndex = 8;
        /// <summary>
        /// Trimmers, crop marks, cutting lines and warning lines all sit above content, so they
        /// stay visible over any image or text.
        /// </summary>
        private const int VTrimmerZIndex = 9;
        private const int CropMarksZIndex = 10;
        private const int CuttingLinesZIndex = 11;
        private const int WarningLinesZIndex = 12;
        /// <summary>
        /// The topmost layer, so drop areas are never hidden by the lines and marks beneath them.
        /// </summary>
        private const int DropAreasZIndex = 13;
        /// <summary>
        /// The cast makes this a floating-point division. In int arithmetic 1 / 3 is 0, which would
        /// make moving images and text fully transparent; as written the value is about 0.333.
        /// </summary>
        private const double MovingImageAndTextOpacity = (double)1 / 3;

    #endregion

    #region Variables

        private const string UnclippedSiblingNamePrefix = "US";

        /// <summary>
        /// The parent preview control, be aware that the child is added in the correct position to the pasteboard canvas when
        /// the its parent, which is a <see cref="BasePreviewControl"/> container, is added in the pasteboard canvas of the template.
        /// </summary>
        private BasePreviewControl m_parent;
        private Image m_image;
        private Image m_highResolutionImage;
        private Rectangle m_rectangle;  // this is used to catch mouse and also draw the border
        private Canvas m_highResolutionCacheCanvas;
        private bool m_isMouseCaptured;
        private Point m_draggingStartPoint;
        private double m_leftBeforeDragging;
        private double m_topBeforeDragging;
        private Brush m_backgroundBrush;
        private int m_currentZIndex;
        private bool m_selectedOnMouseInteraction;
        private ImageSource m_imageSourceWhenClearingHighResolutionCache;

        /// <summary>
        /// One Line per side, so each side follows its own Show and IsWarning flags.
        /// </summary>
        private Line m_leftCuttingLine;
        private Line m_rightCuttingLine;
        private Line m_topCuttingLine;
        private Line m_bottomCuttingLine;

        private Line m_leftVTrimmer;
        private Line m_rightVTrimmer;
        private Polygon m_leftVTrimmerTriangle;
        private Polygon m_rightVTrimmerTriangle;

        private Line m_bottomHorizontalCutter;
        private Polygon m_bottomHorizontalCutterTriangle;

        /// <summary>
        /// One Line per side, matching the four separate ShowXWarningLine flags.
        /// </summary>
        private Line m_leftWarningLine;
        private Line m_rightWarningLine;
        private Line m_topWarningLine;
        private Line m_bottomWarningLine;

        /// <summary>
        /// One Path per corner.
        /// </summary>
        private Path m_topLeftCropMark;
        private Path m_bottomLeftCropMark;
        private Path m_topRightCropMark;
        private Path m_bottomRightCropMark;
        private bool m_dragCommandExecuted;

        private BasePreviewControl m_unclippedSiblingForVisualEffects;

        private BasePreviewControlScaleAdorner m_scalingAdorner;
        private bool m_scalingStartedCommandExecuted;
        private Tuple<double, double, double, double> m_layoutBeforeScaling;
        private Size m_childImageSizeBeforeScaling;
        private Canvas m_edgeScalingOverlay;

        private TextBlock m_textBlock;
        private Rectangle m_textRectangle;
        private Rectangle m_textOuterRectangle;

        private IList<BasePreviewControl> m_cachedControlsForInnerScalingLimits;
        private Tuple<double, double, double, double> m_cachedDimensionsForOuterScalingLimits;
        private Image m_childrenImage;
        private double m_imageTextGapOnScaling;

    #endregion

    #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="AbsoluteCoordinates"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AbsoluteCoordinatesProperty =
            DependencyProperty.Register(
                "AbsoluteCoordinates",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnAbsoluteCoordinatesChanged));

        /// <summary>
        /// Identifies the <see cref="PositioningRelativeSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PositioningRelativeSourceProperty =
            DependencyProperty.Register(
                "PositioningRelativeSource",
                typeof(BasePreviewControl),
                typeof(BasePreviewControl),
                new PropertyMetadata(null, OnPositioningRelativeSourceChanged));

        /// <summary>
        /// Identifies the <see cref="XPosition"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty XPositionProperty =
            DependencyProperty.Register(
                "XPosition",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, OnXPositionChanged));

        /// <summary>
        /// Identifies the <see cref="YPosition"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty YPositionProperty =
            DependencyProperty.Register(
                "YPosition",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, OnYPositionChanged));

        /// <summary>
        /// Identifies the <see cref="Items"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register(
                "Items",
                typeof(IEnumerable),
                typeof(BasePreviewControl),
                new PropertyMetadata(null, OnItemsChanged));

        /// <summary>
        /// Identifies the <see cref="ImageSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register(
                "ImageSource",
                typeof(BitmapSource),
                typeof(BasePreviewControl),
                new PropertyMetadata(null, OnImageSourceChanged));

        /// <summary>
        /// Identifies the <see cref="HighResolutionImageSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighResolutionImageSourceProperty =
            DependencyProperty.Register(
                "HighResolutionImageSource",
                typeof(BitmapSource),
                typeof(BasePreviewControl),
                new PropertyMetadata(null, OnHighResolutionImageSourceChanged));

        /// <summary>
        /// Identifies the <see cref="HighResolutionImageArea"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighResolutionImageAreaProperty =
            DependencyProperty.Register(
                "HighResolutionImageArea",
                typeof(Rect),
                typeof(BasePreviewControl),
                new PropertyMetadata(Rect.Empty, OnHighResolutionImageAreaChanged));

        /// <summary>
        /// Identifies the <see cref="ClearHighResolutionCache"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ClearHighResolutionCacheProperty =
            DependencyProperty.Register(
                "ClearHighResolutionCache",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnClearHighResolutionCacheChanged));

        /// <summary>
        /// Identifies the <see cref="ItemName"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemNameProperty =
            DependencyProperty.Register(
                "ItemName",
                typeof(string),
                typeof(BasePreviewControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="CanBeDragged"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CanBeDraggedProperty =
            DependencyProperty.Register(
                "CanBeDragged",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnCanBeDraggedChanged));

        /// <summary>
        /// Identifies the <see cref="AllowsOverflowing"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowsOverflowingProperty =
            DependencyProperty.Register(
                "AllowsOverflowing",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="HorizontalOverflowingToTheLimit"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalOverflowingToTheLimitProperty =
            DependencyProperty.Register(
                "HorizontalOverflowingToTheLimit",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="VerticalOverflowingToTheLimit"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalOverflowingToTheLimitProperty =
            DependencyProperty.Register(
                "VerticalOverflowingToTheLimit",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="DropItemCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropItemCommandProperty =
            DependencyProperty.Register(
                "DropItemCommand",
                typeof(ICommand),
                typeof(BasePreviewControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Sends all the necessary information of the drop dataContext element to the command to be executed. The command
        /// on the other hand is executed if the command is not null and if the command can be executed.
        /// </summary>
        /// <param name="horizontalIncrement">Change on the horizontal coordinate after the drop event because of the overflowing.</param>
        /// <param name="verticalIncrement">Change on the vertical coordinate after the drop event because of the overflowing.</param>
        /// <param name="dropArea">Where was the drop element dropped.</param>
        /// <param name="horizontalAlignment">Where the text is aligned if the drop element is a text dropArea(otherwise HorizontalAlignment.Left)</param>
        /// <param name="verticalAlignment">Where the text is aligned if the drop element is a text dropArea(otherwise VerticalAlignment.Top)</param>
        protected void ExecuteDropItemCommand(double horizontalIncrement, double verticalIncrement, string dropArea, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment)
        {
            // CanExecute is asked with null, not with the array later given to Execute, so a
            // command that checks its parameter sees null here. If no command is bound or it
            // answers false, nothing happens and no error is raised.
            if (this.DropItemCommand != null && this.DropItemCommand.CanExecute(null))
            {
                // Receivers read this payload by position. [0] and [1] are the horizontal and
                // vertical increments as boxed doubles, [2] is the drop area string, [3] is the
                // HorizontalAlignment and [4] is the VerticalAlignment. Reordering or inserting an
                // element breaks every bound command that casts by index.
                this.DropItemCommand.Execute(new object[] { horizontalIncrement, verticalIncrement, dropArea, horizontalAlignment, verticalAlignment });
            }
        }

        /// <summary>
        /// Identifies the <see cref="DragItemCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DragItemCommandProperty =
            DependencyProperty.Register(
                "DragItemCommand",
                typeof(ICommand),
                typeof(BasePreviewControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Sends all the necessary information of the drop dataContext element to the command to be executed.
        /// </summary>
        protected void ExecuteDragItemCommand()
        {
            // Asks CanExecute with null; when the command is null or refuses, nothing happens.
            if (this.DragItemCommand != null && this.DragItemCommand.CanExecute(null))
            {
                // No payload is sent, so the command gets null and must take any state it needs
                // from elsewhere.
                this.DragItemCommand.Execute(null);
            }
        }

        /// <summary>
        /// Identifies the <see cref="IsBeingDragged"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsBeingDraggedProperty =
            DependencyProperty.Register(
                "IsBeingDragged",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="ScalingMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingModeProperty =
            DependencyProperty.Register(
                "ScalingMode",
                typeof(BasePreviewControlScalingMode),
                typeof(BasePreviewControl),
                new PropertyMetadata(BasePreviewControlScalingMode.BackgroundImage, OnScalingModeChanged));

        /// <summary>
        /// Identifies the <see cref="LeftEdgeScaling"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LeftEdgeScalingProperty =
            DependencyProperty.Register(
                "LeftEdgeScaling",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="RightEdgeScaling"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RightEdgeScalingProperty =
            DependencyProperty.Register(
                "RightEdgeScaling",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="TopEdgeScaling"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TopEdgeScalingProperty =
            DependencyProperty.Register(
                "TopEdgeScaling",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="BottomEdgeScaling"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BottomEdgeScalingProperty =
            DependencyProperty.Register(
                "BottomEdgeScaling",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="ScalingThumbSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingThumbSizeProperty =
            DependencyProperty.Register(
                "ScalingThumbSize",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Identifies the <see cref="ScalingStartedCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingStartedCommandProperty =
            DependencyProperty.Register(
                "ScalingStartedCommand",
                typeof(ICommand),
                typeof(BasePreviewControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Sends all the necessary information of the scaling event dataContext element to the command to be executed.
        /// </summary>
        protected void ExecuteScalingStartedCommand()
        {
            // Same null gate as the other commands.
            if (this.ScalingStartedCommand != null && this.ScalingStartedCommand.CanExecute(null))
            {
                // No payload is sent, so the command gets null.
                this.ScalingStartedCommand.Execute(null);
            }
        }

        /// <summary>
        /// Identifies the <see cref="ScalingFinishedCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingFinishedCommandProperty =
            DependencyProperty.Register(
                "ScalingFinishedCommand",
                typeof(ICommand),
                typeof(BasePreviewControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Sends all the necessary information of the scaling event dataContext element to the command to be executed.
        /// </summary>
        /// <param name="horizontalIncrement">The increment of the xPosition in pixels in the document coordinates.</param>
        /// <param name="verticalIncrement">The increment of the yPosition in pixels in the document coordinates.</param>
        /// <param name="widthChange">The change between the old and the new width in pixels in the document coordinates.</param>
        /// <param name="heightChange">The change between the old and the new height in pixels in the document coordinates.</param>
        /// <param name="imageHorizontalScale">Ratio between the old and the new IMAGE width.</param>
        /// <param name="imageVerticalScale">Ratio between the old and the new IMAGE height.</param>
        /// <param name="textHorizontalScale">Ratio between the old and the new TEXT width.</param>
        /// <param name="textVerticalScale">Ratio between the old and the new TEXT height.</param>
        /// <param name="imageTextGapScale">Size ratio between the old and the new image text gap.</param>
        protected void ExecuteScalingFinishedCommand(double horizontalIncrement, double verticalIncrement, double widthChange, double heightChange, double imageHorizontalScale, double imageVerticalScale, double textHorizontalScale, double textVerticalScale, double imageTextGapScale)
        {
            // Same gate as the other commands: CanExecute is asked with null, and the scaling
            // result is not sent at all when the command is missing or refuses.
            if (this.ScalingFinishedCommand != null && this.ScalingFinishedCommand.CanExecute(null))
            {
                // Nine boxed doubles in a fixed order: horizontal and vertical increment, width
                // and height change, image horizontal and vertical scale, text horizontal and
                // vertical scale, then image-text gap scale. For example, XPosition going from 30
                // to 20 sends -10 at [0], and a width going from 200 to 250 sends 50 at [2].
                // Receivers index into this array, so its order and length are part of the
                // contract.
                this.ScalingFinishedCommand.Execute(new object[] { horizontalIncrement, verticalIncrement, widthChange, heightChange, imageHorizontalScale, imageVerticalScale, textHorizontalScale, textVerticalScale, imageTextGapScale });
            }
        }

        /// <summary>
        /// Identifies the <see cref="ScalingNWSECursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingNWSECursorProperty =
            DependencyProperty.Register(
                "ScalingNWSECursor",
                typeof(Cursor),
                typeof(BasePreviewControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ScalingNESWCursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingNESWCursorProperty =
            DependencyProperty.Register(
                "ScalingNESWCursor",
                typeof(Cursor),
                typeof(BasePreviewControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ScalingNSCursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingNSCursorProperty =
            DependencyProperty.Register(
                "ScalingNSCursor",
                typeof(Cursor),
                typeof(BasePreviewControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="ScalingWECursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingWECursorProperty =
            DependencyProperty.Register(
                "ScalingWECursor",
                typeof(Cursor),
                typeof(BasePreviewControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="MinimumScalingWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumScalingWidthProperty =
            DependencyProperty.Register(
                "MinimumScalingWidth",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Identifies the <see cref="MinimumScalingHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumScalingHeightProperty =
            DependencyProperty.Register(
                "MinimumScalingHeight",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Identifies the <see cref="EdgeScalingVisualFeedback"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EdgeScalingVisualFeedbackProperty =
            DependencyProperty.Register(
                "EdgeScalingVisualFeedback",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="EdgeScalingAdornerOpacity"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EdgeScalingAdornerOpacityProperty =
            DependencyProperty.Register(
                "EdgeScalingAdornerOpacity",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.5));

        /// <summary>
        /// Identifies the <see cref="HideItem"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HideItemProperty =
            DependencyProperty.Register(
                "HideItem",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="BorderBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BorderBrushProperty =
            DependencyProperty.Register(
                "BorderBrush",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.Black, OnBorderBrushChanged));

        /// <summary>
        /// Identifies the <see cref="BorderThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BorderThicknessProperty =
            DependencyProperty.Register(
                "BorderThickness",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, OnBorderThicknessChanged));

        /// <summary>
        /// Identifies the <see cref="ShowBorder"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowBorderProperty =
            DependencyProperty.Register(
                "ShowBorder",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowBorderChanged));

        /// <summary>
        /// Identifies the <see cref="CuttingLinesBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CuttingLinesBrushProperty =
            DependencyProperty.Register(
                "CuttingLinesBrush",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.Black, OnCuttingLinesBrushChanged));

        /// <summary>
        /// Identifies the <see cref="CuttingLinesWarningBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CuttingLinesWarningBrushProperty =
            DependencyProperty.Register(
                "CuttingLinesWarningBrush",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.Red, OnCuttingLinesBrushChanged));

        /// <summary>
        /// Identifies the <see cref="CuttingLinesDashArray"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CuttingLinesDashArrayProperty =
            DependencyProperty.Register(
                "CuttingLinesDashArray",
                typeof(DoubleCollection),
                typeof(BasePreviewControl),
                new PropertyMetadata(null, OnCuttingLinesDashArrayChanged));

        /// <summary>
        /// Identifies the <see cref="CuttingLinesThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CuttingLinesThicknessProperty =
            DependencyProperty.Register(
                "CuttingLinesThickness",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, OnCuttingLinesThicknessChanged));

        /// <summary>
        /// Identifies the <see cref="ShowLeftCuttingLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowLeftCuttingLineProperty =
            DependencyProperty.Register(
                "ShowLeftCuttingLine",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowLeftCuttingLineChanged));

        /// <summary>
        /// Identifies the <see cref="LeftCuttingLineIsWarning"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LeftCuttingLineIsWarningProperty =
            DependencyProperty.Register(
                "LeftCuttingLineIsWarning",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnLeftCuttingLineIsWarningChanged));

        /// <summary>
        /// Identifies the <see cref="ShowRightCuttingLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowRightCuttingLineProperty =
            DependencyProperty.Register(
                "ShowRightCuttingLine",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowRightCuttingLineChanged));

        /// <summary>
        /// Identifies the <see cref="RightCuttingLineIsWarning"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RightCuttingLineIsWarningProperty =
            DependencyProperty.Register(
                "RightCuttingLineIsWarning",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnRightCuttingLineIsWarningChanged));

        /// <summary>
        /// Identifies the <see cref="ShowTopCuttingLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowTopCuttingLineProperty =
            DependencyProperty.Register(
                "ShowTopCuttingLine",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowTopCuttingLineChanged));

        /// <summary>
        /// Identifies the <see cref="TopCuttingLineIsWarning"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TopCuttingLineIsWarningProperty =
            DependencyProperty.Register(
                "TopCuttingLineIsWarning",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnTopCuttingLineIsWarningChanged));

        /// <summary>
        /// Identifies the <see cref="ShowBottomCuttingLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowBottomCuttingLineProperty =
            DependencyProperty.Register(
                "ShowBottomCuttingLine",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowBottomCuttingLineChanged));

        /// <summary>
        /// Identifies the <see cref="BottomCuttingLineIsWarning"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BottomCuttingLineIsWarningProperty =
            DependencyProperty.Register(
                "BottomCuttingLineIsWarning",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnBottomCuttingLineIsWarningChanged));

        /// <summary>
        /// Identifies the <see cref="VTrimmerMargin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VTrimmerMarginProperty =
            DependencyProperty.Register(
                "VTrimmerMargin",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Identifies the <see cref="VTrimmerBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VTrimmerBrushProperty =
            DependencyProperty.Register(
                "VTrimmerBrush",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.Black, OnVTrimmerBrushChanged));

        /// <summary>
        /// Identifies the <see cref="VTrimmerDashArray"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VTrimmerDashArrayProperty =
            DependencyProperty.Register(
                "VTrimmerDashArray",
                typeof(DoubleCollection),
                typeof(BasePreviewControl),
                new PropertyMetadata(null, OnVTrimmerDashArrayChanged));

        /// <summary>
        /// Identifies the <see cref="VTrimmerThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VTrimmerThicknessProperty =
            DependencyProperty.Register(
                "VTrimmerThickness",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, OnVTrimmerThicknessChanged));

        /// <summary>
        /// Identifies the <see cref="ShowLeftVTrimmer "/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowLeftVTrimmerProperty =
            DependencyProperty.Register(
                "ShowLeftVTrimmer",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowLeftVTrimmerChanged));

        /// <summary>
        /// Identifies the <see cref="ShowRightVTrimmer"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowRightVTrimmerProperty =
            DependencyProperty.Register(
                "ShowRightVTrimmer",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowRightVTrimmerChanged));

        /// <summary>
        /// Identifies the <see cref="IsBorderless"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsBorderlessProperty =
            DependencyProperty.Register(
                "IsBorderless",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnIsBorderlessChanged));

        /// <summary>
        /// Identifies the <see cref="HorizontalCutterBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalCutterBrushProperty =
            DependencyProperty.Register(
                "HorizontalCutterBrush",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.Black, OnHorizontalCutterBrushChanged));

        /// <summary>
        /// Identifies the <see cref="HorizontalCutterDashArray"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalCutterDashArrayProperty =
            DependencyProperty.Register(
                "HorizontalCutterDashArray",
                typeof(DoubleCollection),
                typeof(BasePreviewControl),
                new PropertyMetadata(null, OnHorizontalCutterDashArrayChanged));

        /// <summary>
        /// Identifies the <see cref="HorizontalCutterThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalCutterThicknessProperty =
            DependencyProperty.Register(
                "HorizontalCutterThickness",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, OnHorizontalCutterThicknessChanged));

        /// <summary>
        /// Identifies the <see cref="ShowBottomHorizontalCutter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowBottomHorizontalCutterProperty =
            DependencyProperty.Register(
                "ShowBottomHorizontalCutter",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowBottomHorizontalCutterChanged));

        /// <summary>
        /// Identifies the <see cref="WarningLinesBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WarningLinesBrushProperty =
            DependencyProperty.Register(
                "WarningLinesBrush",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.Red, OnWarningLinesBrushChanged));

        /// <summary>
        /// Identifies the <see cref="WarningLinesThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WarningLinesThicknessProperty =
            DependencyProperty.Register(
                "WarningLinesThickness",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, OnWarningLinesThicknessChanged));

        /// <summary>
        /// Identifies the <see cref="ShowLeftWarningLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowLeftWarningLineProperty =
            DependencyProperty.Register(
                "ShowLeftWarningLine",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowLeftWarningLineChanged));

        /// <summary>
        /// Identifies the <see cref="ShowRightWarningLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowRightWarningLineProperty =
            DependencyProperty.Register(
                "ShowRightWarningLine",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowRightWarningLineChanged));

        /// <summary>
        /// Identifies the <see cref="ShowTopWarningLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowTopWarningLineProperty =
            DependencyProperty.Register(
                "ShowTopWarningLine",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowTopWarningLineChanged));

        /// <summary>
        /// Identifies the <see cref="ShowBottomWarningLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowBottomWarningLineProperty =
            DependencyProperty.Register(
                "ShowBottomWarningLine",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowBottomWarningLineChanged));

        /// <summary>
        /// Identifies the <see cref="CropMarksBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CropMarksBrushProperty =
            DependencyProperty.Register(
                "CropMarksBrush",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.Black, OnCropMarksBrushChanged));

        /// <summary>
        /// Identifies the <see cref="CropMarksThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CropMarksThicknessProperty =
            DependencyProperty.Register(
                "CropMarksThickness",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, OnCropMarksThicknessChanged));

        /// <summary>
        /// Identifies the <see cref="ShowCropMarks"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowCropMarksProperty =
            DependencyProperty.Register(
                "ShowCropMarks",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnShowCropMarksChanged));

        /// <summary>
        /// Identifies the <see cref="IsSelected"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
                "IsSelected",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnIsSelectedChanged));

        /// <summary>
        /// Identifies the <see cref="IsSelectable"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectableProperty =
            DependencyProperty.Register(
                "IsSelectable",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));


        /// <summary>
        /// Identifies the <see cref="SelectedItemCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemCommandProperty =
            DependencyProperty.Register(
                "SelectedItemCommand",
                typeof(ICommand),
                typeof(BasePreviewControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the SelectedItemDoubleClickCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemDoubleClickCommandProperty =
            DependencyProperty.Register(
                "SelectedItemDoubleClickCommand",
                typeof(ICommand),
                typeof(BasePreviewControl));

        /// <summary>
        /// Identifies the <see cref="IsInteractionEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsInteractionEnabledProperty =
            DependencyProperty.Register(
                "IsInteractionEnabled",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="IgnoredForUserInteraction"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IgnoredForUserInteractionProperty =
            DependencyProperty.Register(
                "IgnoredForUserInteraction",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="InteractionGroup"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InteractionGroupProperty =
            DependencyProperty.Register(
                "InteractionGroup",
                typeof(int),
                typeof(BasePreviewControl),
                new PropertyMetadata(0));

        /// <summary>
        /// Identifies the <see cref="EnforceInteractionGroupForMovement"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnforceInteractionGroupForMovementProperty =
            DependencyProperty.Register(
                "EnforceInteractionGroupForMovement",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="EnforceInteractionGroupForScaling"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnforceInteractionGroupForScalingProperty =
            DependencyProperty.Register(
                "EnforceInteractionGroupForScaling",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="EnforceDistancesOnInteractionGroup"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnforceDistancesOnInteractionGroupProperty =
            DependencyProperty.Register(
                "EnforceDistancesOnInteractionGroup",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="AllowDragCursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowDragCursorProperty =
            DependencyProperty.Register(
                "AllowDragCursor",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(true, OnAllowDragCursorChanged));

        /// <summary>
        /// Identifies the <see cref="ActualDragCursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActualDragCursorProperty =
            DependencyProperty.Register(
                "ActualDragCursor",
                typeof(Cursor),
                typeof(BasePreviewControl));

        /// <summary>
        /// Identifies the <see cref="ThicknessFactor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ThicknessFactorProperty =
            DependencyProperty.Register(
                "ThicknessFactor",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(1.0, OnThicknessFactorChanged));

        /// <summary>
        /// Identifies the <see cref="AlternativeBackground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AlternativeBackgroundProperty =
            DependencyProperty.Register(
                "AlternativeBackground",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.DimGray));

        /// <summary>
        /// Identifies the <see cref="Text"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                "Text",
                typeof(string),
                typeof(BasePreviewControl),
                new PropertyMetadata(null, new PropertyChangedCallback(OnTextChanged), new CoerceValueCallback(CoerceText)));

        /// <summary>
        /// Identifies the <see cref="TextFontFamily "/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextFontFamilyProperty =
            DependencyProperty.Register(
                "TextFontFamily",
                typeof(FontFamily),
                typeof(BasePreviewControl),
                new PropertyMetadata(new FontFamily("Microsoft Sans Serif"), new PropertyChangedCallback(OnTextChanged)));

        /// <summary>
        /// Identifies the <see cref="TextFontSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextFontSizeProperty =
            DependencyProperty.Register(
                "TextFontSize",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(6.0, new PropertyChangedCallback(OnTextChanged), new CoerceValueCallback(CoerceValuePositive)));

        /// <summary>
        /// Identifies the <see cref="TextFontStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextFontStyleProperty =
            DependencyProperty.Register(
                "TextFontStyle",
                typeof(FontStyle),
                typeof(BasePreviewControl),
                new PropertyMetadata(FontStyles.Normal, new PropertyChangedCallback(OnTextChanged)));

        /// <summary>
        /// Identifies the <see cref="TextFontWeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextFontWeightProperty =
            DependencyProperty.Register(
                "TextFontWeight",
                typeof(FontWeight),
                typeof(BasePreviewControl),
                new PropertyMetadata(FontWeights.Normal, new PropertyChangedCallback(OnTextChanged)));

        /// <summary>
        /// Identifies the <see cref="TextHorizontalAlignment"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextHorizontalAlignmentProperty =
            DependencyProperty.Register(
                "TextHorizontalAlignment",
                typeof(HorizontalAlignment),
                typeof(BasePreviewControl),
                new PropertyMetadata(HorizontalAlignment.Center, new PropertyChangedCallback(OnTextChanged)));

        /// <summary>
        /// Identifies the <see cref="TextVerticalAlignment"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextVerticalAlignmentProperty =
            DependencyProperty.Register(
                "TextVerticalAlignment",
                typeof(VerticalAlignment),
                typeof(BasePreviewControl),
                new PropertyMetadata(VerticalAlignment.Center, new PropertyChangedCallback(OnTextChanged)));

        /// <summary>
        /// Identifies the <see cref="TextHorizontalMargin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextHorizontalMarginProperty =
            DependencyProperty.Register(
                "TextHorizontalMargin",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, new PropertyChangedCallback(OnTextChanged), new CoerceValueCallback(CoerceValuePositive)));

        /// <summary>
        /// Identifies the <see cref="TextVerticalMargin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextVerticalMarginProperty =
            DependencyProperty.Register(
                "TextVerticalMargin",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, new PropertyChangedCallback(OnTextChanged), new CoerceValueCallback(CoerceValuePositive)));

        /// <summary>
        /// Identifies the <see cref="TextForeground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextForegroundProperty =
            DependencyProperty.Register(
                "TextForeground",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.Black, new PropertyChangedCallback(OnTextChanged)));

        /// <summary>
        /// Identifies the <see cref="TextOpacity"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextOpacityProperty =
            DependencyProperty.Register(
                "TextOpacity",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(1.0, new PropertyChangedCallback(OnTextChanged), new CoerceValueCallback(CoerceValuePositive)));

        /// <summary>
        /// Identifies the <see cref="TextMainRotation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextMainRotationProperty =
            DependencyProperty.Register(
                "TextMainRotation",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, new PropertyChangedCallback(OnTextChanged), new CoerceValueCallback(CoerceMainRotation)));

        /// <summary>
        /// Identifies the <see cref="TextRotation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextRotationProperty =
            DependencyProperty.Register(
                "TextRotation",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, new PropertyChangedCallback(OnTextChanged), new CoerceValueCallback(CoerceRotation)));

        /// <summary>
        /// Identifies the <see cref="ShowTextBorder"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowTextBorderProperty =
            DependencyProperty.Register(
                "ShowTextBorder",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnTextChanged));

        /// <summary>
        /// Identifies the <see cref="TextBorderBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextBorderBrushProperty =
            DependencyProperty.Register(
                "TextBorderBrush",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.Black, new PropertyChangedCallback(OnTextChanged)));

        /// <summary>
        /// Identifies the <see cref="TextBorderThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextBorderThicknessProperty =
            DependencyProperty.Register(
                "TextBorderThickness",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, new PropertyChangedCallback(OnTextChanged), new CoerceValueCallback(CoerceValuePositive)));

        /// <summary>
        /// Identifies the <see cref="TextIsSelected"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextIsSelectedProperty =
            DependencyProperty.Register(
                "TextIsSelected",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnTextChanged));

        /// <summary>
        /// Identifies the <see cref="TextIsSelectedBorderBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextIsSelectedBorderBrushProperty =
            DependencyProperty.Register(
                "TextIsSelectedBorderBrush",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.Blue, OnTextChanged));

        /// <summary>
        /// Identifies the <see cref="TextIsSelectedInnerBorderBrush"/> dependency property.
        /// if TextIsSelectedInnerBorderBrush is Null, the rectangle doesn't have any special inside color.
        /// </summary>
        public static readonly DependencyProperty TextIsSelectedInnerBorderBrushProperty =
            DependencyProperty.Register(
                "TextIsSelectedInnerBorderBrush",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(null, OnTextChanged));

        /// <summary>
        /// Identifies the <see cref="TextIsSelectedBorderThickness"/> dependency property.
        /// if BorderThickness is zero, a border in 3*ThicknessFactor thickness will be created.
        /// </summary>
        public static readonly DependencyProperty TextIsSelectedBorderThicknessProperty =
            DependencyProperty.Register(
                "TextIsSelectedBorderThickness",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, OnTextChanged, CoerceValuePositive));

        /// <summary>
        /// Identifies the <see cref="TextIsSelectedBorderDashArray"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextIsSelectedBorderDashArrayProperty =
            DependencyProperty.Register(
                "TextIsSelectedBorderDashArray",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(5.0, OnTextChanged, CoerceValuePositive));

        /// <summary>
        /// Identifies the <see cref="AllowOffCenteredTexts"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowOffCenteredTextsProperty =
            DependencyProperty.Register(
                "AllowOffCenteredTexts",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnAllowOffCenteredTextsChanged));

        /// <summary>
        /// Identifies the <see cref="ChildrenImageSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildrenImageSourceProperty =
            DependencyProperty.Register(
                "ChildrenImageSource",
                typeof(BitmapSource),
                typeof(BasePreviewControl),
                new PropertyMetadata(null, new PropertyChangedCallback(OnChildrenImageSourceChanged)));

        /// <summary>
        /// Identifies the <see cref="ChildrenImageWidth  "/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildrenImageWidthProperty =
            DependencyProperty.Register(
                "ChildrenImageWidth",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(-1.0, new PropertyChangedCallback(OnChildrenImageSourceChanged)));

        /// <summary>
        /// Identifies the <see cref="ChildrenImageHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildrenImageHeightProperty =
            DependencyProperty.Register(
                "ChildrenImageHeight",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(-1.0, new PropertyChangedCallback(OnChildrenImageSourceChanged)));

        /// <summary>
        /// Identifies the <see cref="ChildrenImageTextPosition"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildrenImageTextPositionProperty =
            DependencyProperty.Register(
                "ChildrenImageTextPosition",
                typeof(EnumImageTextPosition),
                typeof(BasePreviewControl),
                new PropertyMetadata(EnumImageTextPosition.Default, new PropertyChangedCallback(OnTextChanged)));

        /// <summary>
        /// Identifies the <see cref="ChildrenImageTextGap"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildrenImageTextGapProperty =
            DependencyProperty.Register(
                "ChildrenImageTextGap",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, OnTextChanged, new CoerceValueCallback(CoerceValuePositive)));

        /// <summary>
        /// Identifies the <see cref="OnlyTextOrChildrenImage"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OnlyTextOrChildrenImageProperty =
            DependencyProperty.Register(
                "OnlyTextOrChildrenImage",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, new PropertyChangedCallback(OnTextChanged)));

        /// <summary>
        /// Identifies the <see cref="NumberOfTextAndImageDropAreas"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NumberOfTextAndImageDropAreasProperty =
            DependencyProperty.Register(
                "NumberOfTextAndImageDropAreas",
                typeof(int),
                typeof(BasePreviewControl),
                new PropertyMetadata(0));

        /// <summary>
        /// Identifies the <see cref="TextAndImageDropAreasBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextAndImageDropAreasBrushProperty =
            DependencyProperty.Register(
                "TextAndImageDropAreasBrush",
                typeof(Brush),
                typeof(BasePreviewControl),
                new PropertyMetadata(Brushes.Gray));

        /// <summary>
        /// Identifies the <see cref="TextAndImageDropAreasOpacity"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextAndImageDropAreasOpacityProperty =
            DependencyProperty.Register(
                "TextAndImageDropAreasOpacity",
                typeof(double),
                typeof(BasePreviewControl),
                new PropertyMetadata(0.0, null, new CoerceValueCallback(CoerceValuePositive)));

        /// <summary>
        /// Identifies the <see cref="ChildOnTop"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildOnTopProperty =
            DependencyProperty.Register(
                "ChildOnTop",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false, OnChildOnTopChanged));

        /// <summary>
        /// Identifies the <see cref="IsAreaSelectionsBoundariesSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsAreaSelectionsBoundariesSourceProperty =
            DependencyProperty.Register(
                "IsAreaSelectionsBoundariesSource",
                typeof(bool),
                typeof(BasePreviewControl),
                new PropertyMetadata(false));
    #endregion

    #region properties

        /// <summary>
        /// Gets or sets a value indicating whether coordinates of this
        /// preview control are expressed in pixels, otherwise they are
        /// expressed in a scale from 0 to 1. The default value is false.
        /// </summary>
        /// <value>True if the coordinates are expressed in pixels; false if
        /// scaled between 0 and 1.</value>
        public bool AbsoluteCoordinates
        {
            get
            {
                // Returns the effective value, which may come from a local value, a binding, a
                // style or the false default.
                return (bool)GetValue(AbsoluteCoordinatesProperty);
            }

            // Bindings, styles, animations and XAML write through SetValue directly and skip this
            // CLR setter, so no logic may be added here; it belongs in
            // OnAbsoluteCoordinatesChanged. The same holds for every wrapper below.
            set
            {
                SetValue(AbsoluteCoordinatesProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the preview control to use to get the width and height
        /// to calculate the positions of this control. If not set (usually in the very
        /// base level, height and width of rendered image will be used by default).
        /// </summary>
        public BasePreviewControl PositioningRelativeSource
        {
            get
            {
                return (BasePreviewControl)GetValue(PositioningRelativeSourceProperty);
            }

            // Keeps a strong reference to the other control for as long as it is set.
            // OnPositioningRelativeSourceChanged also runs when the value is cleared back to null.
            set
            {
                SetValue(PositioningRelativeSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the element x position.
        /// </summary>
        /// <value>A <see cref="Double"/> that specifies the x position of this element.</value>
        public double XPosition
        {
            get
            {
                return (double)GetValue(XPositionProperty);
            }

            // Each change runs OnXPositionChanged. Setting X and then Y runs two separate
            // callbacks, the first while Y still holds its old value.
            set
            {
                SetValue(XPositionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the element y position.
        /// </summary>
        /// <value>A <see cref="Double"/> that specifies the y position of this element.</value>
        public double YPosition
        {
            get
            {
                return (double)GetValue(YPositionProperty);
            }

            // Each change runs OnYPositionChanged independently of X; the default is 0.0.
            set
            {
                SetValue(YPositionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the items as string of this container (block).
        /// </summary>
        public IEnumerable Items
        {
            get
            {
                return (IEnumerable)GetValue(ItemsProperty);
            }

            // Only assigning a different object runs OnItemsChanged. Adding to or removing from
            // the current collection in place is not reported through this property.
            set
            {
                SetValue(ItemsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the image source.
        /// </summary>
        /// <value>A <see cref="BitmapSource"/> that specifies the source of the image to be
        /// rendered in this control.</value>
        public BitmapSource ImageSource
        {
            get
            {
                return (BitmapSource)GetValue(ImageSourceProperty);
            }

            // Typed as BitmapSource, so the property system rejects other ImageSource kinds, such
            // as a DrawingImage, with an ArgumentException.
            set
            {
                SetValue(ImageSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the high resolution part of the image source when needed.
        /// </summary>
        /// <value>A <see cref="BitmapSource"/> that specifies the source of the image to be
        /// rendered in this control.</value>
        public BitmapSource HighResolutionImageSource
        {
            get
            {
                return (BitmapSource)GetValue(HighResolutionImageSourceProperty);
            }

            // Also typed as BitmapSource, with the same rejection of other image kinds. A change
            // runs OnHighResolutionImageSourceChanged, separately from changes to the area.
            set
            {
                SetValue(HighResolutionImageSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the High resolution area of the image when needed.
        /// </summary>
        /// <value>A <see cref="BitmapSource"/> that specifies the High resolution area of the image to be
        /// rendered in this control.</value>
        /// <remarks>In this area only, the image is rendered in high resolution, the rest in low resolution.</remarks>
        public Rect HighResolutionImageArea
        {
            get
            {
                return (Rect)GetValue(HighResolutionImageAreaProperty);
            }

            // The default is Rect.Empty, so test with IsEmpty. An empty Rect reports infinite X
            // and Y and negative infinity for Width and Height, so arithmetic on it gives
            // infinities, not zeros. Assigning a Rect equal to the current one does not run
            // OnHighResolutionImageAreaChanged.
            set
            {
                SetValue(HighResolutionImageAreaProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the high resolution cache must be cleared.
        /// </summary>
        /// <value>True if the cache must be cleared; false otherwise.</value>
        /// <remarks>If lots of high resolution images are rendered, the memory may increase a lot.</remarks>
        public bool ClearHighResolutionCache
        {
            get
            {
                return (bool)GetValue(ClearHighResolutionCacheProperty);
            }

            // A PropertyChangedCallback runs only when the effective value changes. Setting true
            // while it is already true does not call OnClearHighResolutionCacheChanged again, so
            // the value must go back to false before another true is noticed. The true-to-false
            // change also runs the callback.
            set
            {
                SetValue(ClearHighResolutionCacheProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the block name.
        /// </summary>
        public string ItemName
        {
            get
            {
                return (string)GetValue(ItemNameProperty);
            }

            set
            {
                // No change callback: a plain value other code reads.
                SetValue(ItemNameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this block can be dragged into an area selection (drop area) or not.
        /// </summary>
        public bool CanBeDragged
        {
            get
            {
                return (bool)GetValue(CanBeDraggedProperty);
            }

            set
            {
                // A change runs OnCanBeDraggedChanged.
                SetValue(CanBeDraggedProperty, value);
            }
        }

        /// <summary>
        ///  Gets or sets a value indicating whether this block can and overflow the limits of the page/container.
        /// </summary>
        public bool AllowsOverflowing
        {
            get
            {
                return (bool)GetValue(AllowsOverflowingProperty);
            }

            set
            {
                // Registered without a change callback, so flipping it alone changes nothing on
                // screen until other code reads it.
                SetValue(AllowsOverflowingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this container overflowed on the horizontal, and so it should fit to fill all the
        /// horizontal space.
        /// </summary>
        /// <value><c>true</c> if [horizontal overflowing to the limit]; otherwise, <c>false</c>.</value>
        public bool HorizontalOverflowingToTheLimit
        {
            get
            {
                return (bool)GetValue(HorizontalOverflowingToTheLimitProperty);
            }

            set
            {
                // No change callback: a plain flag that other code reads.
                SetValue(HorizontalOverflowingToTheLimitProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this container overflowed on the vertical, and so it should fit to fill all the vertical space.
        /// </summary>
        /// <value><c>true</c> if [vertical overflowing to the limit]; otherwise, <c>false</c>.</value>
        public bool VerticalOverflowingToTheLimit
        {
            get
            {
                return (bool)GetValue(VerticalOverflowingToTheLimitProperty);
            }

            set
            {
                // No change callback, the same as the horizontal flag.
                SetValue(VerticalOverflowingToTheLimitProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the command to be executed when a drop element is received from the left panel.
        /// </summary>
        public ICommand DropItemCommand
        {
            get
            {
                return (ICommand)GetValue(DropItemCommandProperty);
            }

            set
            {
                // Read each time ExecuteDropItemCommand runs, so rebinding takes effect at the
                // next drop. With null, drops go unhandled.
                SetValue(DropItemCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the command to be executed when a drop element is received from the left panel.
        /// </summary>
        public ICommand DragItemCommand
        {
            get
            {
                return (ICommand)GetValue(DragItemCommandProperty);
            }

            set
            {
                // Read each time ExecuteDragItemCommand runs. The command receives null as its
                // parameter.
                SetValue(DragItemCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the block is being dragged (by the user).
        /// </summary>
        public bool IsBeingDragged
        {
            get
            {
                return (bool)GetValue(IsBeingDraggedProperty);
            }

            // Registered without a change callback: it is a flag other code reads, and setting it
            // redraws nothing by itself. A local set replaces a OneWay binding.
            set
            {
                SetValue(IsBeingDraggedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the scaling mode.
        /// </summary>
        public BasePreviewControlScalingMode ScalingMode
        {
            get
            {
                return (BasePreviewControlScalingMode)GetValue(ScalingModeProperty);
            }

            set
            {
                // Default BackgroundImage; a change runs OnScalingModeChanged.
                SetValue(ScalingModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether left edge scaling is enabled or not.
        /// </summary>
        public bool LeftEdgeScaling
        {
            get
            {
                return (bool)GetValue(LeftEdgeScalingProperty);
            }

            set
            {
                // The four edge flags have no callback. Changing one mid-interaction takes effect
                // only when other code next reads it.
                SetValue(LeftEdgeScalingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether right edge scaling is enabled or not.
        /// </summary>
        public bool RightEdgeScaling
        {
            get
            {
                return (bool)GetValue(RightEdgeScalingProperty);
            }

            set
            {
                SetValue(RightEdgeScalingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether top edge scaling is enabled or not.
        /// </summary>
        public bool TopEdgeScaling
        {
            get
            {
                return (bool)GetValue(TopEdgeScalingProperty);
            }

            set
            {
                SetValue(TopEdgeScalingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether bottom edge scaling is enabled or not.
        /// </summary>
        public bool BottomEdgeScaling
        {
            get
            {
                return (bool)GetValue(BottomEdgeScalingProperty);
            }

            set
            {
                SetValue(BottomEdgeScalingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the scaling thumb size in pixels.
        /// </summary>
        public double ScalingThumbSize
        {
            get
            {
                return (double)GetValue(ScalingThumbSizeProperty);
            }

            set
            {
                // Default 0.0 pixels, stored as given with no coercion.
                SetValue(ScalingThumbSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the command to be send on scaling started event.
        /// </summary>
        public ICommand ScalingStartedCommand
        {
            get
            {
                return (ICommand)GetValue(ScalingStartedCommandProperty);
            }

            set
            {
                // Read when ExecuteScalingStartedCommand runs.
                SetValue(ScalingStartedCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the command to be send on scaling finished event.
        /// </summary>
        public ICommand ScalingFinishedCommand
        {
            get
            {
                return (ICommand)GetValue(ScalingFinishedCommandProperty);
            }

            set
            {
                // Read when ExecuteScalingFinishedCommand runs, so the command bound at the end of
                // a resize receives the result.
                SetValue(ScalingFinishedCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the NW-SE cursor to be used while scaling.
        /// </summary>
        public Cursor ScalingNWSECursor
        {
            get
            {
                return (Cursor)GetValue(ScalingNWSECursorProperty);
            }

            set
            {
                SetValue(ScalingNWSECursorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the NE-SW cursor to be used while scaling.
        /// </summary>
        public Cursor ScalingNESWCursor
        {
            get
            {
                return (Cursor)GetValue(ScalingNESWCursorProperty);
            }

            set
            {
                SetValue(ScalingNESWCursorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the N-S cursor to be used while scaling.
        /// </summary>
        public Cursor ScalingNSCursor
        {
            get
            {
                return (Cursor)GetValue(ScalingNSCursorProperty);
            }

            set
            {
                SetValue(ScalingNSCursorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the W-E cursor to be used while scaling.
        /// </summary>
        public Cursor ScalingWECursor
        {
            get
            {
                return (Cursor)GetValue(ScalingWECursorProperty);
            }

            set
            {
                SetValue(ScalingWECursorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum scaling width (absolute width).
        /// </summary>
        public double MinimumScalingWidth
        {
            get
            {
                return (double)GetValue(MinimumScalingWidthProperty);
            }

            set
            {
                // Default 0.0, with no coercion and no callback.
                SetValue(MinimumScalingWidthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum scaling height (absolute height).
        /// </summary>
        public double MinimumScalingHeight
        {
            get
            {
                return (double)GetValue(MinimumScalingHeightProperty);
            }

            set
            {
                // Default 0.0, with no coercion and no callback.
                SetValue(MinimumScalingHeightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether visual feedback for edge
        /// scaling must be given or not.
        /// </summary>
        public bool EdgeScalingVisualFeedback
        {
            get
            {
                return (bool)GetValue(EdgeScalingVisualFeedbackProperty);
            }

            set
            {
                // No callback, so the value counts only when scaling next reads it.
                SetValue(EdgeScalingVisualFeedbackProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the opacity of the image while scaling when <see cref="EdgeScalingVisualFeedback"/> is true.
        /// </summary>
        public double EdgeScalingAdornerOpacity
        {
            get
            {
                return (double)GetValue(EdgeScalingAdornerOpacityProperty);
            }

            set
            {
                // Default 0.5 and not coerced, so values outside 0 to 1 are stored as given.
                SetValue(EdgeScalingAdornerOpacityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to hide the image or not.
        /// </summary>
        /// <value>True to hide the image; false otherwise.</value>
        public bool HideItem
        {
            get
            {
                return (bool)GetValue(HideItemProperty);
            }

            set
            {
                // No change callback: setting it does not hide anything by itself.
                SetValue(HideItemProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the border brush of item.
        /// </summary>
        public Brush BorderBrush
        {
            get
            {
                return (Brush)GetValue(BorderBrushProperty);
            }

            set
            {
                // The default is the frozen Brushes.Black, shared by every instance. Editing its
                // Color throws InvalidOperationException, so a new brush must be assigned to
                // change the color.
                SetValue(BorderBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the border thickness of this item.
        /// </summary>
        public double BorderThickness
        {
            get
            {
                return (double)GetValue(BorderThicknessProperty);
            }

            set
            {
                // Default 0.0; a change runs OnBorderThicknessChanged.
                SetValue(BorderThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the border should be
        /// shown or not.
        /// </summary>
        /// <value>True if the border should be shown; false otherwise.</value>
        public bool ShowBorder
        {
            get
            {
                return (bool)GetValue(ShowBorderProperty);
            }

            set
            {
                // A change runs OnShowBorderChanged.
                SetValue(ShowBorderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the cutting line color.
        /// </summary>
        /// <value>The color of the lines used to represent the cutting bars.</value>
        public Brush CuttingLinesBrush
        {
            get
            {
                return (Brush)GetValue(CuttingLinesBrushProperty);
            }

            set
            {
                // Shares OnCuttingLinesBrushChanged with CuttingLinesWarningBrush, so that
                // callback runs when either brush changes.
                SetValue(CuttingLinesBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the cutting line color when a warning needs to be shown.
        /// </summary>
        /// <value>The color of the lines used to represent the cutting bars when a
        /// warning needs to be shown.</value>
        public Brush CuttingLinesWarningBrush
        {
            get
            {
                return (Brush)GetValue(CuttingLinesWarningBrushProperty);
            }

            set
            {
                // The default is the frozen Brushes.Red. Assigning a new brush runs the same
                // callback as CuttingLinesBrush.
                SetValue(CuttingLinesWarningBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the dash array to be used to represent cutting bars.
        /// </summary>
        public DoubleCollection CuttingLinesDashArray
        {
            get
            {
                return (DoubleCollection)GetValue(CuttingLinesDashArrayProperty);
            }

            set
            {
                // The default is null. Assigning a new collection runs
                // OnCuttingLinesDashArrayChanged.
                SetValue(CuttingLinesDashArrayProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the cutting lines thickness.
        /// </summary>
        /// <value>The thickness of the lines used to represent the cutting bars.</value>
        public double CuttingLinesThickness
        {
            get
            {
                return (double)GetValue(CuttingLinesThicknessProperty);
            }

            set
            {
                // Default 0.0; a change runs OnCuttingLinesThicknessChanged.
                SetValue(CuttingLinesThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the left cutting bar should be
        /// rendered or not.
        /// </summary>
        /// <value>True if the left cutting bar should be rendered; false otherwise.</value>
        public bool ShowLeftCuttingLine
        {
            get
            {
                return (bool)GetValue(ShowLeftCuttingLineProperty);
            }

            set
            {
                // Each side has its own Show flag and IsWarning flag, each with its own callback,
                // so showing one side never touches the others.
                SetValue(ShowLeftCuttingLineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the left cutting bar should be
        /// warning colored or not.
        /// </summary>
        /// <value>True and the left cutting bar will be warning colored; false otherwise.</value>
        public bool LeftCuttingLineIsWarning
        {
            get
            {
                return (bool)GetValue(LeftCuttingLineIsWarningProperty);
            }

            set
            {
                // Independent of ShowLeftCuttingLine: it can be true while the line is hidden, and
                // it runs its own callback.
                SetValue(LeftCuttingLineIsWarningProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the right cutting bar should be
        /// rendered or not.
        /// </summary>
        /// <value>True if the right cutting bar should be rendered; false otherwise.</value>
        public bool ShowRightCuttingLine
        {
            get
            {
                return (bool)GetValue(ShowRightCuttingLineProperty);
            }

            set
            {
                // Same per-side pattern as the left line, with its own Show and IsWarning
                // callbacks.
                SetValue(ShowRightCuttingLineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the right cutting bar should be
        /// warning colored or not.
        /// </summary>
        /// <value>True and the right cutting bar will be warning colored; false otherwise.</value>
        public bool RightCuttingLineIsWarning
        {
            get
            {
                return (bool)GetValue(RightCuttingLineIsWarningProperty);
            }

            set
            {
                SetValue(RightCuttingLineIsWarningProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the top cutting bar should be
        /// rendered or not.
        /// </summary>
        /// <value>True if the top cutting bar should be rendered; false otherwise.</value>
        public bool ShowTopCuttingLine
        {
            get
            {
                return (bool)GetValue(ShowTopCuttingLineProperty);
            }

            set
            {
                // Same per-side pattern, for the top edge.
                SetValue(ShowTopCuttingLineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the top cutting bar should be
        /// warning colored or not.
        /// </summary>
        /// <value>True and the top cutting bar will be warning colored; false otherwise.</value>
        public bool TopCuttingLineIsWarning
        {
            get
            {
                return (bool)GetValue(TopCuttingLineIsWarningProperty);
            }

            set
            {
                SetValue(TopCuttingLineIsWarningProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the bottom cutting bar should be
        /// rendered or not.
        /// </summary>
        /// <value>True if the bottom cutting bar should be rendered; false otherwise.</value>
        public bool ShowBottomCuttingLine
        {
            get
            {
                return (bool)GetValue(ShowBottomCuttingLineProperty);
            }

            set
            {
                // Same per-side pattern, for the bottom edge.
                SetValue(ShowBottomCuttingLineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the bottom cutting bar should be
        /// warning colored or not.
        /// </summary>
        /// <value>True and the bottom cutting bar will be warning colored; false otherwise.</value>
        public bool BottomCuttingLineIsWarning
        {
            get
            {
                return (bool)GetValue(BottomCuttingLineIsWarningProperty);
            }

            set
            {
                SetValue(BottomCuttingLineIsWarningProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the V-trimmer margin. If the left or right cutting bars are just
        /// overlapped with this margin, the reference V-trimmers are activated.
        /// </summary>
        public double VTrimmerMargin
        {
            get
            {
                // No callback, so changing only the margin redraws no trimmer.
                return (double)GetValue(VTrimmerMarginProperty);
            }

            set
            {
                SetValue(VTrimmerMarginProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the V-trimmer line color.
        /// </summary>
        /// <value>The color of the lines used to represent the vertical trimmers.</value>
        public Brush VTrimmerBrush
        {
            get
            {
                return (Brush)GetValue(VTrimmerBrushProperty);
            }

            set
            {
                // The default is the frozen Brushes.Black; a new brush runs
                // OnVTrimmerBrushChanged.
                SetValue(VTrimmerBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the V-trimmer dash array.
        /// </summary>
        /// <value>The <see cref="DoubleCollection"/> array used to represent the vertical trimmers.</value>
        public DoubleCollection VTrimmerDashArray
        {
            get
            {
                return (DoubleCollection)GetValue(VTrimmerDashArrayProperty);
            }

            set
            {
                SetValue(VTrimmerDashArrayProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the V-trimmer lines thickness.
        /// </summary>
        /// <value>The thickness of the lines used to represent the vertical trimmers.</value>
        public double VTrimmerThickness
        {
            get
            {
                return (double)GetValue(VTrimmerThicknessProperty);
            }

            set
            {
                SetValue(VTrimmerThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the left V-trimmer should be
        /// rendered or not.
        /// </summary>
        /// <value>True if the left V-trimmer should be rendered; false otherwise.</value>
        public bool ShowLeftVTrimmer
        {
            get
            {
                return (bool)GetValue(ShowLeftVTrimmerProperty);
            }

            set
            {
                // The left and right trimmers each have their own Show callback.
                SetValue(ShowLeftVTrimmerProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the right V-trimmer should be
        /// rendered or not.
        /// </summary>
        /// <value>True if the right V-trimmer should be rendered; false otherwise.</value>
        public bool ShowRightVTrimmer
        {
            get
            {
                return (bool)GetValue(ShowRightVTrimmerProperty);
            }

            set
            {
                SetValue(ShowRightVTrimmerProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this preview control is borderless or not.
        /// </summary>
        public bool IsBorderless
        {
            get
            {
                return (bool)GetValue(IsBorderlessProperty);
            }

            set
            {
                // A change runs OnIsBorderlessChanged.
                SetValue(IsBorderlessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the horizontal cutter brush.
        /// </summary>
        /// <value>The color of the lines used to represent the horizontal cutter bars.</value>
        public Brush HorizontalCutterBrush
        {
            get
            {
                return (Brush)GetValue(HorizontalCutterBrushProperty);
            }

            set
            {
                // The default is the frozen Brushes.Black; a new brush runs
                // OnHorizontalCutterBrushChanged.
                SetValue(HorizontalCutterBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the dash array to be used to represent the horizontal cutter bars.
        /// </summary>
        public DoubleCollection HorizontalCutterDashArray
        {
            get
            {
                return (DoubleCollection)GetValue(HorizontalCutterDashArrayProperty);
            }

            set
            {
                SetValue(HorizontalCutterDashArrayProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the horizontal cutter bar thickness.
        /// </summary>
        /// <value>The thickness of the lines used to represent the horizontal cut bar.</value>
        public double HorizontalCutterThickness
        {
            get
            {
                return (double)GetValue(HorizontalCutterThicknessProperty);
            }

            set
            {
                SetValue(HorizontalCutterThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the bottom horizontal cutter should be
        /// rendered or not.
        /// </summary>
        /// <value>True if the bottom horizontal cutter should be rendered; false otherwise.</value>
        public bool ShowBottomHorizontalCutter
        {
            get
            {
                return (bool)GetValue(ShowBottomHorizontalCutterProperty);
            }

            set
            {
                // A change runs OnShowBottomHorizontalCutterChanged.
                SetValue(ShowBottomHorizontalCutterProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the warning lines brush.
        /// </summary>
        /// <value>The color to be used to represent lines for warnings.</value>
        public Brush WarningLinesBrush
        {
            get
            {
                return (Brush)GetValue(WarningLinesBrushProperty);
            }

            set
            {
                // The default is the frozen Brushes.Red; a new brush runs
                // OnWarningLinesBrushChanged.
                SetValue(WarningLinesBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets thickness of the lines to be used for warnings.
        /// </summary>
        /// <value>The thickness of the lines to be used to represent lines for warnings.</value>
        public double WarningLinesThickness
        {
            get
            {
                return (double)GetValue(WarningLinesThicknessProperty);
            }

            set
            {
                SetValue(WarningLinesThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the left warning line should be
        /// rendered or not.
        /// </summary>
        /// <value>True if the left warning line should be rendered; false otherwise.</value>
        public bool ShowLeftWarningLine
        {
            get
            {
                return (bool)GetValue(ShowLeftWarningLineProperty);
            }

            set
            {
                // Each warning line side has its own Show callback.
                SetValue(ShowLeftWarningLineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the right warning line should be
        /// rendered or not.
        /// </summary>
        /// <value>True if the right warning line should be rendered; false otherwise.</value>
        public bool ShowRightWarningLine
        {
            get
            {
                return (bool)GetValue(ShowRightWarningLineProperty);
            }

            set
            {
                SetValue(ShowRightWarningLineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the top warning line should be
        /// rendered or not.
        /// </summary>
        /// <value>True if the top warning line should be rendered; false otherwise.</value>
        public bool ShowTopWarningLine
        {
            get
            {
                return (bool)GetValue(ShowTopWarningLineProperty);
            }

            set
            {
                SetValue(ShowTopWarningLineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the bottom warning line should be
        /// rendered or not.
        /// </summary>
        /// <value>True if the bottom warning line should be rendered; false otherwise.</value>
        public bool ShowBottomWarningLine
        {
            get
            {
                return (bool)GetValue(ShowBottomWarningLineProperty);
            }

            set
            {
                SetValue(ShowBottomWarningLineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the crop marks brush.
        /// </summary>
        /// <value>The color of the lines used to represent the crop marks.</value>
        public Brush CropMarksBrush
        {
            get
            {
                return (Brush)GetValue(CropMarksBrushProperty);
            }

            set
            {
                // The default is the frozen Brushes.Black; a new brush runs
                // OnCropMarksBrushChanged.
                SetValue(CropMarksBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets crop marks lines thickness.
        /// </summary>
        /// <value>The thickness of the lines used to represent the crop marks.</value>
        public double CropMarksThickness
        {
            get
            {
                return (double)GetValue(CropMarksThicknessProperty);
            }

            set
            {
                SetValue(CropMarksThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether cropp marks should be shown or not. If they are
        /// shown, CutterAdjustment is applied.
        /// </summary>
        /// <value>True if crop marks should be shown; false otherwise.</value>
        public bool ShowCropMarks
        {
            get
            {
                return (bool)GetValue(ShowCropMarksProperty);
            }

            set
            {
                // A change runs OnShowCropMarksChanged.
                SetValue(ShowCropMarksProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this control is selected or not.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }

            set
            {
                // A local SetValue replaces a OneWay binding on this property; SetCurrentValue
                // would keep it. A change runs OnIsSelectedChanged.
                SetValue(IsSelectedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this control is selectable or not.
        /// </summary>
        public bool IsSelectable
        {
            get
            {
                return (bool)GetValue(IsSelectableProperty);
            }

            set
            {
                // No callback: a plain flag read by other code.
                SetValue(IsSelectableProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the command to be executed when something is dropped from
        /// a source view ( <see cref="ImageSourceListPreviewControl"/> or <see cref="TextListPreviewControl"/>).
        /// </summary>
        /// <value>An <see cref="ICommand"/>. If null, this control cannot be changed to
        /// be the selected one.</value>
        public ICommand SelectedItemCommand
        {
            get
            {
                return (ICommand)GetValue(SelectedItemCommandProperty);
            }

            set
            {
                SetValue(SelectedItemCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether mouse interaction is enabled
        /// subject to the interaction group. This will have no effect if the control is not in
        /// an interaction group. Nor in a selectable list preview control (e.g.: <see cref="ImageSourceListPreviewControl"/>).
        /// </summary>
        /// <value>True if the interaction is enabled; false otherwise.</value>
        public bool IsInteractionEnabled
        {
            get
            {
                return (bool)GetValue(IsInteractionEnabledProperty);
            }

            set
            {
                // Defaults to true, unlike most flags here. There is no callback, so the value
                // counts only when other code next reads it.
                SetValue(IsInteractionEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this control should be considered or not for user interaction
        /// including grouping. This will have no effect if the control is not in
        /// an interaction group nor in a selectable list preview control.
        /// </summary>
        /// <value>True if user interaction should not be enabled for this control; false otherwise.</value>
        public bool IgnoredForUserInteraction
        {
            get
            {
                return (bool)GetValue(IgnoredForUserInteractionProperty);
            }

            set
            {
                // Default false; there is no callback, so setting it alone does not update
                // anything on screen.
                SetValue(IgnoredForUserInteractionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the index of the interaction group this BasePreviewControl belongs to.
        /// </summary>
        /// <value>The interaction group index.</value>
        public int InteractionGroup
        {
            get
            {
                return (int)GetValue(InteractionGroupProperty);
            }

            set
            {
                // Default 0, with no callback and no coercion.
                SetValue(InteractionGroupProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether interaction group must be enforced for movement (drag).
        /// The movement here means the left and top dependency property X and Y are changed.
        /// The size changes are taken as scaling and if the scaling mode is <see cref="BasePreviewControlScalingMode.Both"/>,
        /// then the top and left positions keep the same in <see cref="EnforceInteractionGroupForScaling"/> method, even if
        /// this property is set to false.
        /// </summary>
        /// <value>True if interaction group must be enforced for movement; otherwise false.</value>
        public bool EnforceInteractionGroupForMovement
        {
            get
            {
                return (bool)GetValue(EnforceInteractionGroupForMovementProperty);
            }

            set
            {
                // Defaults to true, with no callback.
                SetValue(EnforceInteractionGroupForMovementProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether interaction group must be enforced for scaling. The scaling here is
        /// a horizontal or vertical resizing of the control. This may be due to the X/Y or Width/Height properties changes.
        /// </summary>
        /// <value>True if interaction group must be enforced for resizing; otherwise false.</value>
        public bool EnforceInteractionGroupForScaling
        {
            get
            {
                return (bool)GetValue(EnforceInteractionGroupForScalingProperty);
            }

            set
            {
                // Defaults to true, with no callback.
                SetValue(EnforceInteractionGroupForScalingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether interaction group must not only
        /// affect on the movement but also in the inner distances between them in the interaction group.
        /// </summary>
        public bool EnforceDistancesOnInteractionGroup
        {
            get
            {
                return (bool)GetValue(EnforceDistancesOnInteractionGroupProperty);
            }

            set
            {
                // Defaults to true, with no callback.
                SetValue(EnforceDistancesOnInteractionGroupProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether @-shape cursor should be shown when
        /// over this preview control.
        /// </summary>
        public bool AllowDragCursor
        {
            get
            {
                return (bool)GetValue(AllowDragCursorProperty);
            }

            set
            {
                // Defaults to true, unlike most flags here, and a change runs
                // OnAllowDragCursorChanged.
                SetValue(AllowDragCursorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the actual drag cursor to use.
        /// </summary>
        public Cursor ActualDragCursor
        {
            get
            {
                return (Cursor)GetValue(ActualDragCursorProperty);
            }

            set
            {
                // Registered without metadata, so the default is null and no callback runs on
                // change.
                SetValue(ActualDragCursorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the thickness factor, which changes the thickness dependent properties like
        /// border thickness or cutting lines thickness.
        /// </summary>
        /// <value>The thickness factor, 1.0 by default.</value>
        public double ThicknessFactor
        {
            get
            {
                return (double)GetValue(ThicknessFactorProperty);
            }

            // Default 1.0; a change runs OnThicknessFactorChanged. It is not coerced, so zero or
            // negative values are stored as given.
            set
            {
                SetValue(ThicknessFactorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the alternative background.
        /// </summary>
        /// <value>The alternative background.</value>
        public Brush AlternativeBackground
        {
            get
            {
                return (Brush)GetValue(AlternativeBackgroundProperty);
            }

            set
            {
                // The default is the frozen Brushes.DimGray, with no callback.
                SetValue(AlternativeBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the text to be render inside rectangle.
        /// </summary>
        /// <value>The text inside rectangle.</value>
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }

            set
            {
                // The getter returns the value after CoerceText has run, which can differ from the
                // string last assigned. A change runs OnTextChanged.
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the font family for the rectangle.
        /// </summary>
        /// <value>The font family.</value>
        public FontFamily TextFontFamily
        {
            get
            {
                return (FontFamily)GetValue(TextFontFamilyProperty);
            }

            set
            {
                // The default FontFamily is created once at registration and shared by every
                // instance without a local value.
                SetValue(TextFontFamilyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the font size for the rectangle.
        /// </summary>
        /// <value>The font size.</value>
        public double TextFontSize
        {
            get
            {
                return (double)GetValue(TextFontSizeProperty);
            }

            set
            {
                // Default 6.0. Reads return the value after CoerceValuePositive, not necessarily
                // the value assigned.
                SetValue(TextFontSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the font style for the rectangle.
        /// </summary>
        /// <value>The font style.</value>
        public FontStyle TextFontStyle
        {
            get
            {
                return (FontStyle)GetValue(TextFontStyleProperty);
            }

            set
            {
                SetValue(TextFontStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the font weight for the rectangle.
        /// </summary>
        /// <value>The font weight.</value>
        public FontWeight TextFontWeight
        {
            get
            {
                return (FontWeight)GetValue(TextFontWeightProperty);
            }

            set
            {
                SetValue(TextFontWeightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the horizontal margin of text for the rectangle.
        /// </summary>
        /// <value>The horizontal margin of text.</value>
        public HorizontalAlignment TextHorizontalAlignment
        {
            get
            {
                return (HorizontalAlignment)GetValue(TextHorizontalAlignmentProperty);
            }

            set
            {
                // Default Center, like the vertical alignment.
                SetValue(TextHorizontalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the vertical margin of text for the rectangle.
        /// </summary>
        /// <value>The vertical margin of text.</value>
        public VerticalAlignment TextVerticalAlignment
        {
            get
            {
                return (VerticalAlignment)GetValue(TextVerticalAlignmentProperty);
            }

            set
            {
                SetValue(TextVerticalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the horizontal margin of text for the rectangle.
        /// </summary>
        /// <value>The horizontal margin of text.</value>
        public double TextHorizontalMargin
        {
            get
            {
                return (double)GetValue(TextHorizontalMarginProperty);
            }

            set
            {
                // Coerced through CoerceValuePositive; reads return the coerced value.
                SetValue(TextHorizontalMarginProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the vertical margin of text for the rectangle.
        /// </summary>
        /// <value>The vertical margin of text.</value>
        public double TextVerticalMargin
        {
            get
            {
                return (double)GetValue(TextVerticalMarginProperty);
            }

            set
            {
                // Coerced through CoerceValuePositive, the same as the horizontal margin.
                SetValue(TextVerticalMarginProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the foreground brush of the text to be render.
        /// </summary>
        /// <value>The foreground brush.</value>
        public Brush TextForeground
        {
            get
            {
                return (Brush)GetValue(TextForegroundProperty);
            }

            set
            {
                SetValue(TextForegroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the opacity of the text.
        /// </summary>
        /// <value>The opacity of the text.</value>
        public double TextOpacity
        {
            get
            {
                return (double)GetValue(TextOpacityProperty);
            }

            set
            {
                // Default 1.0 and coerced through CoerceValuePositive.
                SetValue(TextOpacityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the rotation of the text plus rectangle.
        /// </summary>
        /// <value>The main rotation.</value>
        public double TextMainRotation
        {
            get
            {
                return (double)GetValue(TextMainRotationProperty);
            }

            set
            {
                // Coerced by CoerceMainRotation, which is separate from the CoerceRotation used
                // for TextRotation.
                SetValue(TextMainRotationProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the rotation to be apply to the text.
        /// </summary>
        /// <value>The rotation.</value>
        public double TextRotation
        {
            get
            {
                return (double)GetValue(TextRotationProperty);
            }

            set
            {
                // Coerced by CoerceRotation. A read after a set returns the coerced angle.
                SetValue(TextRotationProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this text component has a border or not.
        /// </summary>
        public bool ShowTextBorder
        {
            get
            {
                return (bool)GetValue(ShowTextBorderProperty);
            }

            set
            {
                SetValue(ShowTextBorderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets border color.
        /// </summary>
        public Brush TextBorderBrush
        {
            get
            {
                return (Brush)GetValue(TextBorderBrushProperty);
            }

            set
            {
                SetValue(TextBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Thickness of the border around the text.
        /// </summary>
        public double TextBorderThickness
        {
            get
            {
                return (double)GetValue(TextBorderThicknessProperty);
            }

            set
            {
                // Coerced through CoerceValuePositive; a change runs OnTextChanged.
                SetValue(TextBorderThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether text markers are visible "selected" or not.
        /// </summary>
        public bool TextIsSelected
        {
            get
            {
                return (bool)GetValue(TextIsSelectedProperty);
            }

            set
            {
                // A change runs OnTextChanged, not a separate selection callback.
                SetValue(TextIsSelectedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the color of the outer frame of a selected text.
        /// </summary>
        public Brush TextIsSelectedBorderBrush
        {
            get
            {
                return (Brush)GetValue(TextIsSelectedBorderBrushProperty);
            }

            set
            {
                // The default is the frozen Brushes.Blue; assign a new brush to change the color.
                SetValue(TextIsSelectedBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the color of the inner frame of a selected text.
        /// </summary>
        public Brush TextIsSelectedInnerBorderBrush
        {
            get
            {
                return (Brush)GetValue(TextIsSelectedInnerBorderBrushProperty);
            }

            set
            {
                // Default null; a change runs OnTextChanged.
                SetValue(TextIsSelectedInnerBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the thickness of the inner frame of a selected text.
        /// </summary>
        public double TextIsSelectedBorderThickness
        {
            get
            {
                return (double)GetValue(TextIsSelectedBorderThicknessProperty);
            }

            set
            {
                // Default 0.0 and coerced through CoerceValuePositive.
                SetValue(TextIsSelectedBorderThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the dashArray of the inner frame of a selected text.
        /// </summary>
        public double TextIsSelectedBorderDashArray
        {
            get
            {
                return (double)GetValue(TextIsSelectedBorderDashArrayProperty);
            }

            set
            {
                // A single double, default 5.0, coerced through CoerceValuePositive. Unlike the
                // DoubleCollection dash arrays of the lines, it holds one number.
                SetValue(TextIsSelectedBorderDashArrayProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text is allow to be off-centered.
        /// </summary>
        public bool AllowOffCenteredTexts
        {
            get
            {
                return (bool)GetValue(AllowOffCenteredTextsProperty);
            }

            set
            {
                // A change runs its own OnAllowOffCenteredTextsChanged, not OnTextChanged.
                SetValue(AllowOffCenteredTextsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets image source, that may be rendered on the side of the text.
        /// </summary>
        public BitmapSource ChildrenImageSource
        {
            get
            {
                return (BitmapSource)GetValue(ChildrenImageSourceProperty);
            }

            set
            {
                // Source, width and height all run OnChildrenImageSourceChanged, so changing all
                // three runs it up to three times.
                SetValue(ChildrenImageSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets image width, that may be rendered on the side of the text.
        /// </summary>
        /// <value>The width of the image.</value>
        public double ChildrenImageWidth
        {
            get
            {
                return (double)GetValue(ChildrenImageWidthProperty);
            }

            set
            {
                // Default -1.0. FrameworkElement.Width rejects negative values with an
                // ArgumentException, so this value has to be checked before it is copied onto an
                // element's Width.
                SetValue(ChildrenImageWidthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets image height, that may be rendered on the side of the text.
        /// </summary>
        /// <value>The height of the image.</value>
        public double ChildrenImageHeight
        {
            get
            {
                return (double)GetValue(ChildrenImageHeightProperty);
            }

            set
            {
                // Default -1.0, with the same negative default and the same shared callback as the
                // width.
                SetValue(ChildrenImageHeightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the relative position of the child image and the text.
        /// </summary>
        /// <value>The image text position.</value>
        public EnumImageTextPosition ChildrenImageTextPosition
        {
            get
            {
                return (EnumImageTextPosition)GetValue(ChildrenImageTextPositionProperty);
            }

            set
            {
                // Runs OnTextChanged, not OnChildrenImageSourceChanged, even though it concerns
                // the children image.
                SetValue(ChildrenImageTextPositionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the distance between the children image and text.
        /// </summary>
        /// <value>The image text gap.</value>
        public double ChildrenImageTextGap
        {
            get
            {
                return (double)GetValue(ChildrenImageTextGapProperty);
            }

            set
            {
                // Default 0.0 and coerced through CoerceValuePositive; a change runs
                // OnTextChanged.
                SetValue(ChildrenImageTextGapProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this text only or children image only can be draged into an area selection (drop area).
        /// </summary>
        /// <value><c>true</c> if [only text or children image]; otherwise, <c>false</c>.</value>
        public bool OnlyTextOrChildrenImage
        {
            get
            {
                return (bool)GetValue(OnlyTextOrChildrenImageProperty);
            }

            set
            {
                // A change runs OnTextChanged.
                SetValue(OnlyTextOrChildrenImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the number of text and image drop areas. Those areas are allowed to received parameters.
        /// </summary>
        /// <value>The number of text and image drop areas.</value>
        public int NumberOfTextAndImageDropAreas
        {
            get
            {
                return (int)GetValue(NumberOfTextAndImageDropAreasProperty);
            }

            set
            {
                // No callback and no coercion: default 0, and any int, including a negative one,
                // is stored as given.
                SetValue(NumberOfTextAndImageDropAreasProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the brush of the text and image drop areas.
        /// </summary>
        /// <value>The text and image drop areas brush.</value>
        public Brush TextAndImageDropAreasBrush
        {
            get
            {
                return (Brush)GetValue(TextAndImageDropAreasBrushProperty);
            }

            set
            {
                // The default is the frozen Brushes.Gray. There is no callback, so a new brush is
                // seen only when other code next reads it.
                SetValue(TextAndImageDropAreasBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the opacity of the text and image drop areas.
        /// </summary>
        /// <value>The text and image drop areas opacity.</value>
        public double TextAndImageDropAreasOpacity
        {
            get
            {
                return (double)GetValue(TextAndImageDropAreasOpacityProperty);
            }

            set
            {
                // Registered with a null change callback but with CoerceValuePositive. Values are
                // coerced, but changing it alone triggers no redraw.
                SetValue(TextAndImageDropAreasOpacityProperty, value);
            }
        }

        /// <summary>
        /// Sets a value indicating whether the child control must be place on top of the others (and therefore be visible) or not.
        /// </summary>
        /// <value><c>true</c> if [child on top]; otherwise, <c>false</c>.</value>
        public bool ChildOnTop
        {
            get
            {
                return (bool)GetValue(ChildOnTopProperty);
            }

            set
            {
                // A change runs OnChildOnTopChanged.
                SetValue(ChildOnTopProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="BasePreviewControl"/> is selection area boundaries source or not.
        /// This is used to decide if this object must be taken into consideration or not when area selections is rendering the 
        /// boundaries strings/icons: left, right, top and bottom.
        /// Only <see cref="ImageSource"/> property affects this property. Children are never considered (for area selections).
        /// </summary>
        public bool IsAreaSelectionsBoundariesSource
        {
            get
            {
                return (bool)GetValue(IsAreaSelectionsBoundariesSourceProperty);
            }

            set
            {
                // No callback, so changing it alone does not refresh anything.
                SetValue(IsAreaSelectionsBoundariesSourceProperty, value);
            }
        }
    #endregion
    }
}
