namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Documents;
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
        public static readonly DependencyProperty AbsoluteCoordinatesProperty;

        /// <summary>
        /// Identifies the <see cref="PositioningRelativeSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PositioningRelativeSourceProperty;

        /// <summary>
        /// Identifies the <see cref="XPosition"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty XPositionProperty;

        /// <summary>
        /// Identifies the <see cref="YPosition"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty YPositionProperty;

        /// <summary>
        /// Identifies the <see cref="Items"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty;

        /// <summary>
        /// Identifies the <see cref="ImageSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty;

        /// <summary>
        /// Identifies the <see cref="HighResolutionImageSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighResolutionImageSourceProperty;

        /// <summary>
        /// Identifies the <see cref="HighResolutionImageArea"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HighResolutionImageAreaProperty;

        /// <summary>
        /// Identifies the <see cref="ClearHighResolutionCache"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ClearHighResolutionCacheProperty;

        /// <summary>
        /// Identifies the <see cref="ItemName"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemNameProperty;

        /// <summary>
        /// Identifies the <see cref="CanBeDragged"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CanBeDraggedProperty;

        /// <summary>
        /// Identifies the <see cref="AllowsOverflowing"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowsOverflowingProperty;

        /// <summary>
        /// Identifies the <see cref="HorizontalOverflowingToTheLimit"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalOverflowingToTheLimitProperty;

        /// <summary>
        /// Identifies the <see cref="VerticalOverflowingToTheLimit"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalOverflowingToTheLimitProperty;

        /// <summary>
        /// Identifies the <see cref="DropItemCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropItemCommandProperty;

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
        public static readonly DependencyProperty DragItemCommandProperty;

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
        public static readonly DependencyProperty IsBeingDraggedProperty;

        /// <summary>
        /// Identifies the <see cref="ScalingMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingModeProperty;

        /// <summary>
        /// Identifies the <see cref="LeftEdgeScaling"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LeftEdgeScalingProperty;

        /// <summary>
        /// Identifies the <see cref="RightEdgeScaling"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RightEdgeScalingProperty;

        /// <summary>
        /// Identifies the <see cref="TopEdgeScaling"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TopEdgeScalingProperty;

        /// <summary>
        /// Identifies the <see cref="BottomEdgeScaling"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BottomEdgeScalingProperty;

        /// <summary>
        /// Identifies the <see cref="ScalingThumbSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingThumbSizeProperty;

        /// <summary>
        /// Identifies the <see cref="ScalingStartedCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingStartedCommandProperty;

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
        public static readonly DependencyProperty ScalingFinishedCommandProperty;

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
        public static readonly DependencyProperty ScalingNWSECursorProperty;

        /// <summary>
        /// Identifies the <see cref="ScalingNESWCursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingNESWCursorProperty;

        /// <summary>
        /// Identifies the <see cref="ScalingNSCursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingNSCursorProperty;

        /// <summary>
        /// Identifies the <see cref="ScalingWECursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScalingWECursorProperty;

        /// <summary>
        /// Identifies the <see cref="MinimumScalingWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumScalingWidthProperty;

        /// <summary>
        /// Identifies the <see cref="MinimumScalingHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumScalingHeightProperty;

        /// <summary>
        /// Identifies the <see cref="EdgeScalingVisualFeedback"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EdgeScalingVisualFeedbackProperty;

        /// <summary>
        /// Identifies the <see cref="EdgeScalingAdornerOpacity"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EdgeScalingAdornerOpacityProperty;

        /// <summary>
        /// Identifies the <see cref="HideItem"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HideItemProperty;

        /// <summary>
        /// Identifies the <see cref="BorderBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BorderBrushProperty;

        /// <summary>
        /// Identifies the <see cref="BorderThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BorderThicknessProperty;

        /// <summary>
        /// Identifies the <see cref="ShowBorder"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowBorderProperty;

        /// <summary>
        /// Identifies the <see cref="CuttingLinesBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CuttingLinesBrushProperty;

        /// <summary>
        /// Identifies the <see cref="CuttingLinesWarningBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CuttingLinesWarningBrushProperty;

        /// <summary>
        /// Identifies the <see cref="CuttingLinesDashArray"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CuttingLinesDashArrayProperty;

        /// <summary>
        /// Identifies the <see cref="CuttingLinesThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CuttingLinesThicknessProperty;

        /// <summary>
        /// Identifies the <see cref="ShowLeftCuttingLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowLeftCuttingLineProperty;

        /// <summary>
        /// Identifies the <see cref="LeftCuttingLineIsWarning"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LeftCuttingLineIsWarningProperty;

        /// <summary>
        /// Identifies the <see cref="ShowRightCuttingLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowRightCuttingLineProperty;

        /// <summary>
        /// Identifies the <see cref="RightCuttingLineIsWarning"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RightCuttingLineIsWarningProperty;

        /// <summary>
        /// Identifies the <see cref="ShowTopCuttingLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowTopCuttingLineProperty;

        /// <summary>
        /// Identifies the <see cref="TopCuttingLineIsWarning"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TopCuttingLineIsWarningProperty;

        /// <summary>
        /// Identifies the <see cref="ShowBottomCuttingLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowBottomCuttingLineProperty;

        /// <summary>
        /// Identifies the <see cref="BottomCuttingLineIsWarning"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BottomCuttingLineIsWarningProperty;

        /// <summary>
        /// Identifies the <see cref="VTrimmerMargin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VTrimmerMarginProperty;

        /// <summary>
        /// Identifies the <see cref="VTrimmerBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VTrimmerBrushProperty;

        /// <summary>
        /// Identifies the <see cref="VTrimmerDashArray"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VTrimmerDashArrayProperty;

        /// <summary>
        /// Identifies the <see cref="VTrimmerThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VTrimmerThicknessProperty;

        /// <summary>
        /// Identifies the <see cref="ShowLeftVTrimmer "/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowLeftVTrimmerProperty;

        /// <summary>
        /// Identifies the <see cref="ShowRightVTrimmer"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowRightVTrimmerProperty;

        /// <summary>
        /// Identifies the <see cref="IsBorderless"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsBorderlessProperty;

        /// <summary>
        /// Identifies the <see cref="HorizontalCutterBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalCutterBrushProperty;

        /// <summary>
        /// Identifies the <see cref="HorizontalCutterDashArray"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalCutterDashArrayProperty;

        /// <summary>
        /// Identifies the <see cref="HorizontalCutterThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalCutterThicknessProperty;

        /// <summary>
        /// Identifies the <see cref="ShowBottomHorizontalCutter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowBottomHorizontalCutterProperty;

        /// <summary>
        /// Identifies the <see cref="WarningLinesBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WarningLinesBrushProperty;

        /// <summary>
        /// Identifies the <see cref="WarningLinesThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WarningLinesThicknessProperty;

        /// <summary>
        /// Identifies the <see cref="ShowLeftWarningLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowLeftWarningLineProperty;

        /// <summary>
        /// Identifies the <see cref="ShowRightWarningLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowRightWarningLineProperty;

        /// <summary>
        /// Identifies the <see cref="ShowTopWarningLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowTopWarningLineProperty;

        /// <summary>
        /// Identifies the <see cref="ShowBottomWarningLine"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowBottomWarningLineProperty;

        /// <summary>
        /// Identifies the <see cref="CropMarksBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CropMarksBrushProperty;

        /// <summary>
        /// Identifies the <see cref="CropMarksThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CropMarksThicknessProperty;

        /// <summary>
        /// Identifies the <see cref="ShowCropMarks"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowCropMarksProperty;

        /// <summary>
        /// Identifies the <see cref="IsSelected"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty;

        /// <summary>
        /// Identifies the <see cref="IsSelectable"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectableProperty;


        /// <summary>
        /// Identifies the <see cref="SelectedItemCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemCommandProperty;

        /// <summary>
        /// Identifies the SelectedItemDoubleClickCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemDoubleClickCommandProperty;

        /// <summary>
        /// Identifies the <see cref="IsInteractionEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsInteractionEnabledProperty;

        /// <summary>
        /// Identifies the <see cref="IgnoredForUserInteraction"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IgnoredForUserInteractionProperty;

        /// <summary>
        /// Identifies the <see cref="InteractionGroup"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InteractionGroupProperty;

        /// <summary>
        /// Identifies the <see cref="EnforceInteractionGroupForMovement"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnforceInteractionGroupForMovementProperty;

        /// <summary>
        /// Identifies the <see cref="EnforceInteractionGroupForScaling"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnforceInteractionGroupForScalingProperty;

        /// <summary>
        /// Identifies the <see cref="EnforceDistancesOnInteractionGroup"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnforceDistancesOnInteractionGroupProperty;

        /// <summary>
        /// Identifies the <see cref="AllowDragCursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowDragCursorProperty;

        /// <summary>
        /// Identifies the <see cref="ActualDragCursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActualDragCursorProperty;

        /// <summary>
        /// Identifies the <see cref="ThicknessFactor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ThicknessFactorProperty;

        /// <summary>
        /// Identifies the <see cref="AlternativeBackground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AlternativeBackgroundProperty;

        /// <summary>
        /// Identifies the <see cref="Text"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty;

        /// <summary>
        /// Identifies the <see cref="TextFontFamily "/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextFontFamilyProperty;

        /// <summary>
        /// Identifies the <see cref="TextFontSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextFontSizeProperty;

        /// <summary>
        /// Identifies the <see cref="TextFontStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextFontStyleProperty;

        /// <summary>
        /// Identifies the <see cref="TextFontWeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextFontWeightProperty;

        /// <summary>
        /// Identifies the <see cref="TextHorizontalAlignment"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextHorizontalAlignmentProperty;

        /// <summary>
        /// Identifies the <see cref="TextVerticalAlignment"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextVerticalAlignmentProperty;

        /// <summary>
        /// Identifies the <see cref="TextHorizontalMargin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextHorizontalMarginProperty;

        /// <summary>
        /// Identifies the <see cref="TextVerticalMargin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextVerticalMarginProperty;

        /// <summary>
        /// Identifies the <see cref="TextForeground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextForegroundProperty;

        /// <summary>
        /// Identifies the <see cref="TextOpacity"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextOpacityProperty;

        /// <summary>
        /// Identifies the <see cref="TextMainRotation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextMainRotationProperty;

        /// <summary>
        /// Identifies the <see cref="TextRotation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextRotationProperty;

        /// <summary>
        /// Identifies the <see cref="ShowTextBorder"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowTextBorderProperty;

        /// <summary>
        /// Identifies the <see cref="TextBorderBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextBorderBrushProperty;

        /// <summary>
        /// Identifies the <see cref="TextBorderThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextBorderThicknessProperty;

        /// <summary>
        /// Identifies the <see cref="TextIsSelected"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextIsSelectedProperty;

        /// <summary>
        /// Identifies the <see cref="TextIsSelectedBorderBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextIsSelectedBorderBrushProperty;

        /// <summary>
        /// Identifies the <see cref="TextIsSelectedInnerBorderBrush"/> dependency property.
        /// if TextIsSelectedInnerBorderBrush is Null, the rectangle doesn't have any special inside color.
        /// </summary>
        public static readonly DependencyProperty TextIsSelectedInnerBorderBrushProperty;

        /// <summary>
        /// Identifies the <see cref="TextIsSelectedBorderThickness"/> dependency property.
        /// if BorderThickness is zero, a border in 3*ThicknessFactor thickness will be created.
        /// </summary>
        public static readonly DependencyProperty TextIsSelectedBorderThicknessProperty;

        /// <summary>
        /// Identifies the <see cref="TextIsSelectedBorderDashArray"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextIsSelectedBorderDashArrayProperty;

        /// <summary>
        /// Identifies the <see cref="AllowOffCenteredTexts"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowOffCenteredTextsProperty;

        /// <summary>
        /// Identifies the <see cref="ChildrenImageSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildrenImageSourceProperty;

        /// <summary>
        /// Identifies the <see cref="ChildrenImageWidth  "/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildrenImageWidthProperty;

        /// <summary>
        /// Identifies the <see cref="ChildrenImageHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildrenImageHeightProperty;

        /// <summary>
        /// Identifies the <see cref="ChildrenImageTextPosition"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildrenImageTextPositionProperty;

        /// <summary>
        /// Identifies the <see cref="ChildrenImageTextGap"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildrenImageTextGapProperty;

        /// <summary>
        /// Identifies the <see cref="OnlyTextOrChildrenImage"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OnlyTextOrChildrenImageProperty;

        /// <summary>
        /// Identifies the <see cref="NumberOfTextAndImageDropAreas"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NumberOfTextAndImageDropAreasProperty;

        /// <summary>
        /// Identifies the <see cref="TextAndImageDropAreasBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextAndImageDropAreasBrushProperty;

        /// <summary>
        /// Identifies the <see cref="TextAndImageDropAreasOpacity"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextAndImageDropAreasOpacityProperty;

        /// <summary>
        /// Identifies the <see cref="ChildOnTop"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildOnTopProperty;

        /// <summary>
        /// Identifies the <see cref="IsAreaSelectionsBoundariesSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsAreaSelectionsBoundariesSourceProperty;
    #endregion

    #region properties

        /// <summary>
        /// Gets or sets a value indicating whether coordinates of this
        /// preview control are expressed in pixels, otherwise they are
        /// expressed in a scale from 0 to 1. The default value is true.
        /// </summary>
        /// <value>True if the coordinates are expressed in pixels; false if
        /// scaled between 0 and 1.</value>
        public bool AbsoluteCoordinates
        {
            get
            {
                // Returns the effective value, which may come from a local value, a binding, a
                // style or the true default.
                return (bool)GetValue(AbsoluteCoordinatesProperty);
            }

            // Bindings, styles, animations and XAML write through SetValue directly and skip this
            // CLR setter, so no logic may be added here; it belongs in
            // AbsoluteCoordinatesChanged. The same holds for every wrapper below.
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

            // Each change runs XPositionChanged. Setting X and then Y runs two separate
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

            // Each change runs YPositionChanged independently of X; the default is NaN (unset).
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

            // Only assigning a different object runs ItemsChanged. Adding to or removing from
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
            // runs HighResolutionImageSourceChanged, separately from changes to the area.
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

            // The default is a zero-sized Rect at 0,0, and an area without width covers the whole
            // control. Assigning a Rect equal to the current one does not run
            // HighResolutionImageAreaChanged.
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
            // while it is already true does not call ClearHighResolutionCacheChanged again, so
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
                // Default None; a change runs ScalingSettingsChanged.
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
                // The four edge flags run ScalingSettingsChanged, which rebuilds the scaling
                // handles.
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
                // Default 10.0 pixels, stored as given with no coercion.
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
                // Default 0.0 and not coerced, so values outside 0 to 1 are stored as given.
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
                // A change runs HideItemChanged, which hides the control.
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
                // The default is null, so no border is drawn until a brush is set.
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
                // Default 0.0; a change runs BorderThicknessChanged.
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
                // A change runs ShowBorderChanged.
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
                // Shares CuttingLinesStyleChanged with CuttingLinesWarningBrush, so that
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
                // The default is null. Assigning a new brush runs the same callback as
                // CuttingLinesBrush.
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
                // CuttingLinesStyleChanged.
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
                // Default 0.0; a change runs CuttingLinesStyleChanged.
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
                // A change runs VTrimmerStyleChanged, which redraws the trimmers.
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
                // The default is null; a new brush runs VTrimmerStyleChanged.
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
                // A change runs CuttersIsBorderlessChanged.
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
                // The default is null; a new brush runs HorizontalCutterStyleChanged.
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
                // A change runs BottomHorizontalCutterChanged.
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
                // The default is null; a new brush runs WarningLinesStyleChanged.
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
                // The default is null; a new brush runs CropMarksChanged.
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
                // A change runs CropMarksChanged.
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
                // would keep it. A change runs IsSelectedChanged.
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
    #endregion

    #region behaviour

        /// <summary>
        /// Builds the layers in the z-order listed in the class remarks; the canvas background
        /// catches the mouse under the children.
        /// </summary>
        public BasePreviewControl()
        {
            m_backgroundBrush = Brushes.Transparent;
            Background = m_backgroundBrush;
            AllowDrop = true;
            m_image = AddLayer(new Image { Stretch = Stretch.Fill }, ImageZIndex);
            m_highResolutionCacheCanvas = AddLayer(new Canvas(), HighResolutionCacheZIndex);
            m_highResolutionImage = AddLayer(new Image { Stretch = Stretch.Fill }, HighResolutionImageZIndex);
            m_childrenImage = AddLayer(new Image { Stretch = Stretch.Fill }, ChildrenImageZIndex);
            m_textBlock = AddLayer(new TextBlock { TextWrapping = TextWrapping.Wrap, RenderTransformOrigin = new Point(0.5, 0.5) }, TextZIndex);
            m_textRectangle = AddLayer(new Rectangle(), TextBorderZIndex);
            m_textOuterRectangle = AddLayer(new Rectangle(), TextBorderZIndex);
            m_rectangle = AddLayer(new Rectangle(), BorderZIndex);
            m_leftVTrimmer = AddLayer(new Line(), VTrimmerZIndex);
            m_rightVTrimmer = AddLayer(new Line(), VTrimmerZIndex);
            m_leftVTrimmerTriangle = AddLayer(new Polygon(), VTrimmerZIndex);
            m_rightVTrimmerTriangle = AddLayer(new Polygon(), VTrimmerZIndex);
            m_bottomHorizontalCutter = AddLayer(new Line(), VTrimmerZIndex);
            m_bottomHorizontalCutterTriangle = AddLayer(new Polygon(), VTrimmerZIndex);
            m_topLeftCropMark = AddLayer(new Path(), CropMarksZIndex);
            m_bottomLeftCropMark = AddLayer(new Path(), CropMarksZIndex);
            m_topRightCropMark = AddLayer(new Path(), CropMarksZIndex);
            m_bottomRightCropMark = AddLayer(new Path(), CropMarksZIndex);
            m_leftCuttingLine = AddLayer(new Line(), CuttingLinesZIndex);
            m_rightCuttingLine = AddLayer(new Line(), CuttingLinesZIndex);
            m_topCuttingLine = AddLayer(new Line(), CuttingLinesZIndex);
            m_bottomCuttingLine = AddLayer(new Line(), CuttingLinesZIndex);
            m_leftWarningLine = AddLayer(new Line(), WarningLinesZIndex);
            m_rightWarningLine = AddLayer(new Line(), WarningLinesZIndex);
            m_topWarningLine = AddLayer(new Line(), WarningLinesZIndex);
            m_bottomWarningLine = AddLayer(new Line(), WarningLinesZIndex);
            m_edgeScalingOverlay = AddLayer(new Canvas(), DropAreasZIndex);
            SizeChanged += (sender, e) => UpdateAllLayers();
            Loaded += (sender, e) => UpdatePosition();
        }

        private T AddLayer<T>(T layer, int zIndex) where T : UIElement
        {
            layer.IsHitTestVisible = zIndex == TextZIndex;
            SetZIndex(layer, zIndex);
            Children.Add(layer);
            return layer;
        }

        /// <summary>
        /// The preview controls inside this one, without the layers.
        /// </summary>
        public IEnumerable<BasePreviewControl> ChildControls
        {
            get { return Children.OfType<BasePreviewControl>(); }
        }

        private double Factor(double thickness)
        {
            return thickness * ThicknessFactor;
        }

        private void UpdateAllLayers()
        {
            UpdateImages();
            UpdateBorder();
            UpdateCuttingLines();
            UpdateVTrimmers();
            UpdateHorizontalCutter();
            UpdateWarningLines();
            UpdateCropMarks();
            UpdateText();
            if (m_scalingAdorner != null)
            {
                m_scalingAdorner.InvalidateArrange();
            }
        }

        private void UpdatePosition()
        {
            FrameworkElement reference = (FrameworkElement)PositioningRelativeSource ?? m_parent;
            double referenceWidth = reference != null ? reference.ActualWidth : (ImageSource != null ? ImageSource.PixelWidth : 0);
            double referenceHeight = reference != null ? reference.ActualHeight : (ImageSource != null ? ImageSource.PixelHeight : 0);
            double x = AbsoluteCoordinates ? XPosition : XPosition * referenceWidth;
            double y = AbsoluteCoordinates ? YPosition : YPosition * referenceHeight;
            if (!double.IsNaN(x))
            {
                SetLeft(this, x);
            }

            if (!double.IsNaN(y))
            {
                SetTop(this, y);
            }

            OnLayoutChanged();
        }

        private void UpdateImages()
        {
            m_image.Source = ImageSource;
            m_image.Width = ActualWidth;
            m_image.Height = ActualHeight;
            m_highResolutionImage.Source = HighResolutionImageSource;
            Rect area = HighResolutionImageArea;
            if (area.IsEmpty || area.Width <= 0)
            {
                area = new Rect(0, 0, ActualWidth, ActualHeight);
            }

            SetLeft(m_highResolutionImage, area.X);
            SetTop(m_highResolutionImage, area.Y);
            m_highResolutionImage.Width = area.Width;
            m_highResolutionImage.Height = area.Height;
        }

        /// <summary>
        /// The high-resolution image being replaced stays visible in the cache under the new one,
        /// up to the cache size, so areas seen before keep their sharp picture.
        /// </summary>
        private void CacheHighResolutionImage(ImageSource source)
        {
            if (source == null || source == m_imageSourceWhenClearingHighResolutionCache)
            {
                return;
            }

            var cached = new Image { Source = source, Stretch = Stretch.Fill, Width = m_highResolutionImage.Width, Height = m_highResolutionImage.Height };
            SetLeft(cached, GetLeft(m_highResolutionImage));
            SetTop(cached, GetTop(m_highResolutionImage));
            m_highResolutionCacheCanvas.Children.Add(cached);
            while (m_highResolutionCacheCanvas.Children.Count > NumberOfHighResolutionImagesToKeepCached)
            {
                m_highResolutionCacheCanvas.Children.RemoveAt(0);
            }
        }

        private void UpdateBorder()
        {
            Background = AlternativeBackground ? new SolidColorBrush(Color.FromArgb(0x40, 0x80, 0x80, 0x80)) : m_backgroundBrush;
            m_rectangle.Width = ActualWidth;
            m_rectangle.Height = ActualHeight;
            m_rectangle.Stroke = ShowBorder && !IsBorderless ? BorderBrush : null;
            m_rectangle.StrokeThickness = Factor(BorderThickness);
            m_rectangle.Effect = IsSelected ? new DropShadowEffect { ShadowDepth = 0, BlurRadius = 8 } : null;
        }

        private static void SetLine(Line line, bool show, double x1, double y1, double x2, double y2, Brush brush, double thickness, DoubleCollection dashArray)
        {
            line.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            line.X1 = x1;
            line.Y1 = y1;
            line.X2 = x2;
            line.Y2 = y2;
            line.Stroke = brush;
            line.StrokeThickness = thickness;
            line.StrokeDashArray = dashArray;
        }

        private void UpdateCuttingLines()
        {
            double w = ActualWidth, h = ActualHeight, t = Factor(CuttingLinesThickness);
            SetLine(m_leftCuttingLine, ShowLeftCuttingLine, 0, 0, 0, h, LeftCuttingLineIsWarning ? CuttingLinesWarningBrush : CuttingLinesBrush, t, CuttingLinesDashArray);
            SetLine(m_rightCuttingLine, ShowRightCuttingLine, w, 0, w, h, RightCuttingLineIsWarning ? CuttingLinesWarningBrush : CuttingLinesBrush, t, CuttingLinesDashArray);
            SetLine(m_topCuttingLine, ShowTopCuttingLine, 0, 0, w, 0, TopCuttingLineIsWarning ? CuttingLinesWarningBrush : CuttingLinesBrush, t, CuttingLinesDashArray);
            SetLine(m_bottomCuttingLine, ShowBottomCuttingLine, 0, h, w, h, BottomCuttingLineIsWarning ? CuttingLinesWarningBrush : CuttingLinesBrush, t, CuttingLinesDashArray);
        }

        /// <summary>
        /// The v-trimmers stand VTrimmerMargin inside the left and right edges (at the edges when
        /// borderless), each with a triangle marker on top.
        /// </summary>
        private void UpdateVTrimmers()
        {
            double margin = IsBorderless ? 0 : VTrimmerMargin, h = ActualHeight, t = Factor(VTrimmerThickness), size = Math.Max(t * 3, 6);
            double left = margin, right = ActualWidth - margin;
            SetLine(m_leftVTrimmer, ShowLeftVTrimmer, left, 0, left, h, VTrimmerBrush, t, VTrimmerDashArray);
            SetLine(m_rightVTrimmer, ShowRightVTrimmer, right, 0, right, h, VTrimmerBrush, t, VTrimmerDashArray);
            SetTriangle(m_leftVTrimmerTriangle, ShowLeftVTrimmer, new Point(left - size / 2, -size), new Point(left + size / 2, -size), new Point(left, 0), VTrimmerBrush);
            SetTriangle(m_rightVTrimmerTriangle, ShowRightVTrimmer, new Point(right - size / 2, -size), new Point(right + size / 2, -size), new Point(right, 0), VTrimmerBrush);
        }

        private static void SetTriangle(Polygon triangle, bool show, Point a, Point b, Point c, Brush brush)
        {
            triangle.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            triangle.Points = new PointCollection { a, b, c };
            triangle.Fill = brush;
        }

        private void UpdateHorizontalCutter()
        {
            double h = ActualHeight, t = Factor(HorizontalCutterThickness), size = Math.Max(t * 3, 6);
            SetLine(m_bottomHorizontalCutter, ShowBottomHorizontalCutter, 0, h, ActualWidth, h, HorizontalCutterBrush, t, HorizontalCutterDashArray);
            SetTriangle(m_bottomHorizontalCutterTriangle, ShowBottomHorizontalCutter, new Point(-size, h - size / 2), new Point(-size, h + size / 2), new Point(0, h), HorizontalCutterBrush);
        }

        private void UpdateWarningLines()
        {
            double w = ActualWidth, h = ActualHeight, t = Factor(WarningLinesThickness);
            SetLine(m_leftWarningLine, ShowLeftWarningLine, 0, 0, 0, h, WarningLinesBrush, t, null);
            SetLine(m_rightWarningLine, ShowRightWarningLine, w, 0, w, h, WarningLinesBrush, t, null);
            SetLine(m_topWarningLine, ShowTopWarningLine, 0, 0, w, 0, WarningLinesBrush, t, null);
            SetLine(m_bottomWarningLine, ShowBottomWarningLine, 0, h, w, h, WarningLinesBrush, t, null);
        }

        /// <summary>
        /// One L-shaped mark outside each corner, pointing along the edges that meet there.
        /// </summary>
        private void UpdateCropMarks()
        {
            double w = ActualWidth, h = ActualHeight, length = Math.Max(Factor(CropMarksThickness) * 10, 10), gap = length / 2;
            SetCropMark(m_topLeftCropMark, string.Format(CultureInfo.InvariantCulture, "M{0},{1} H{2} M{1},{0} V{2}", -gap - length, 0, -gap), w, h);
            SetCropMark(m_topRightCropMark, string.Format(CultureInfo.InvariantCulture, "M{0},0 H{1} M{2},{3} V{4}", w + gap, w + gap + length, w, -gap - length, -gap), w, h);
            SetCropMark(m_bottomLeftCropMark, string.Format(CultureInfo.InvariantCulture, "M{0},{1} H{2} M0,{3} V{4}", -gap - length, h, -gap, h + gap, h + gap + length), w, h);
            SetCropMark(m_bottomRightCropMark, string.Format(CultureInfo.InvariantCulture, "M{0},{1} H{2} M{3},{4} V{5}", w + gap, h, w + gap + length, w, h + gap, h + gap + length), w, h);
        }

        private void SetCropMark(Path mark, string data, double width, double height)
        {
            mark.Visibility = ShowCropMarks && width > 0 && height > 0 ? Visibility.Visible : Visibility.Collapsed;
            mark.Data = Geometry.Parse(data);
            mark.Stroke = CropMarksBrush;
            mark.StrokeThickness = Factor(CropMarksThickness);
        }

        /// <summary>
        /// Places the text and the children image inside the margins: the text beside the image
        /// as ChildrenImageTextPosition says, both aligned by the text alignments (centered unless
        /// off-centered texts are allowed), then rotated by the main and the fine rotation.
        /// </summary>
        private void UpdateText()
        {
            bool hasText = !string.IsNullOrEmpty(Text);
            bool showImage = ChildrenImageSource != null && !(OnlyTextOrChildrenImage && hasText);
            m_textBlock.Text = Text;
            m_textBlock.FontFamily = TextFontFamily ?? m_textBlock.FontFamily;
            m_textBlock.FontSize = TextFontSize > 0 ? TextFontSize : 12;
            m_textBlock.FontStyle = TextFontStyle;
            m_textBlock.FontWeight = TextFontWeight;
            m_textBlock.Foreground = TextForeground;
            m_textBlock.Opacity = TextOpacity;
            m_textBlock.Visibility = hasText ? Visibility.Visible : Visibility.Collapsed;
            m_childrenImage.Source = ChildrenImageSource;
            m_childrenImage.Visibility = showImage ? Visibility.Visible : Visibility.Collapsed;

            Rect box = new Rect(TextHorizontalMargin.Left, TextVerticalMargin.Top, Math.Max(0, ActualWidth - TextHorizontalMargin.Left - TextHorizontalMargin.Right), Math.Max(0, ActualHeight - TextVerticalMargin.Top - TextVerticalMargin.Bottom));
            m_textBlock.MaxWidth = box.Width;
            m_textBlock.Measure(box.Size);
            Size text = hasText ? m_textBlock.DesiredSize : new Size();
            Size image = showImage ? new Size(ChildrenImageWidth > 0 ? ChildrenImageWidth : ChildrenImageSource.Width, ChildrenImageHeight > 0 ? ChildrenImageHeight : ChildrenImageSource.Height) : new Size();
            m_childrenImage.Width = image.Width;
            m_childrenImage.Height = image.Height;
            double gap = hasText && showImage ? ChildrenImageTextGap : 0;
            bool sideBySide = ChildrenImageTextPosition == BasePreviewControlImageTextPosition.Left || ChildrenImageTextPosition == BasePreviewControlImageTextPosition.Right;
            Size block = sideBySide ? new Size(text.Width + gap + image.Width, Math.Max(text.Height, image.Height)) : new Size(Math.Max(text.Width, image.Width), text.Height + gap + image.Height);
            HorizontalAlignment horizontal = AllowOffCenteredTexts ? TextHorizontalAlignment : HorizontalAlignment.Center;
            VerticalAlignment vertical = AllowOffCenteredTexts ? TextVerticalAlignment : VerticalAlignment.Center;
            double x = box.X + (horizontal == HorizontalAlignment.Right ? box.Width - block.Width : horizontal == HorizontalAlignment.Center || horizontal == HorizontalAlignment.Stretch ? (box.Width - block.Width) / 2 : 0);
            double y = box.Y + (vertical == VerticalAlignment.Bottom ? box.Height - block.Height : vertical == VerticalAlignment.Center || vertical == VerticalAlignment.Stretch ? (box.Height - block.Height) / 2 : 0);
            Point textAt = new Point(x, y), imageAt = new Point(x, y);
            switch (ChildrenImageTextPosition)
            {
                case BasePreviewControlImageTextPosition.Left:
                    imageAt.X += text.Width + gap;
                    break;
                case BasePreviewControlImageTextPosition.Right:
                    textAt.X += image.Width + gap;
                    break;
                case BasePreviewControlImageTextPosition.Top:
                    imageAt.Y += text.Height + gap;
                    break;
                default:
                    textAt.Y += image.Height + gap;
                    break;
            }

            SetLeft(m_textBlock, textAt.X);
            SetTop(m_textBlock, textAt.Y);
            SetLeft(m_childrenImage, imageAt.X);
            SetTop(m_childrenImage, imageAt.Y);
            m_textBlock.RenderTransform = new RotateTransform((int)TextMainRotation + TextRotation);

            Rect frame = new Rect(textAt, text);
            SetFrame(m_textRectangle, frame, hasText && (ShowTextBorder || TextIsSelected), TextIsSelected ? TextIsSelectedInnerBorderBrush : TextBorderBrush, TextIsSelected ? TextIsSelectedBorderThickness : TextBorderThickness, TextIsSelected ? TextIsSelectedBorderDashArray : null);
            frame.Inflate(TextIsSelectedBorderThickness, TextIsSelectedBorderThickness);
            SetFrame(m_textOuterRectangle, frame, hasText && TextIsSelected, TextIsSelectedBorderBrush, TextIsSelectedBorderThickness, null);
        }

        private void SetFrame(Rectangle rectangle, Rect frame, bool show, Brush brush, double thickness, DoubleCollection dashArray)
        {
            rectangle.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            SetLeft(rectangle, frame.X);
            SetTop(rectangle, frame.Y);
            rectangle.Width = frame.Width;
            rectangle.Height = frame.Height;
            rectangle.Stroke = brush;
            rectangle.StrokeThickness = Factor(thickness);
            rectangle.StrokeDashArray = dashArray;
            rectangle.RenderTransformOrigin = new Point(0.5, 0.5);
            rectangle.RenderTransform = m_textBlock.RenderTransform;
        }

        /// <summary>
        /// Shows the scaling handles while the control is selected and can be scaled.
        /// </summary>
        private void UpdateScalingAdorner()
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (m_scalingAdorner != null && layer != null)
            {
                layer.Remove(m_scalingAdorner);
            }

            m_scalingAdorner = null;
            if (layer != null && IsSelected && ScalingMode != BasePreviewControlScalingMode.None && IsInteractionEnabled && !IgnoredForUserInteraction)
            {
                m_scalingAdorner = new BasePreviewControlScaleAdorner(this);
                layer.Add(m_scalingAdorner);
            }
        }

        private void UpdateCursor()
        {
            Cursor = CanBeDragged ? (ActualDragCursor ?? AllowDragCursor) : null;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == AlternativeBackgroundProperty)
            {
                UpdateBorder();
            }
            else if (e.Property == AllowDragCursorProperty || e.Property == ActualDragCursorProperty)
            {
                UpdateCursor();
            }
            else if (e.Property == ItemNameProperty)
            {
                AutomationProperties.SetName(this, ItemName);
            }
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            var child = visualAdded as BasePreviewControl;
            if (child != null)
            {
                child.m_parent = this;
                SetZIndex(child, child.ChildOnTop ? ChildrenOnTopZIndex : ChildrenZIndex);
                child.HierarchicalItemSelected += (sender, e) => OnHierarchicalItemSelected(sender, e);
                child.TextIsSelectedChangedEvent += (sender, e) => OnTextIsSelectedChanged(sender, e);
                child.GroupInteractionEvent += ChildGroupInteraction;
                child.UpdatePosition();
            }
        }

        /// <summary>
        /// The other children of the moved or scaled one's interaction group follow it, as far as
        /// each one enforces the group for that kind of interaction.
        /// </summary>
        private void ChildGroupInteraction(object sender, BasePreviewControlGroupInteractionEventArgs e)
        {
            foreach (BasePreviewControl sibling in ChildControls.Where(c => c != sender && c.InteractionGroup == e.InteractionGroup))
            {
                if (e.InteractionType == BasePreviewControlGroupInteractionType.Movement && sibling.EnforceInteractionGroupForMovement)
                {
                    sibling.MoveBy(e.HorizontalChange, e.VerticalChange);
                }
                else if (e.InteractionType == BasePreviewControlGroupInteractionType.Scaling && sibling.EnforceInteractionGroupForScaling)
                {
                    sibling.SetCurrentValue(WidthProperty, Math.Max(sibling.MinimumScalingWidth, sibling.ActualWidth + e.WidthChange));
                    sibling.SetCurrentValue(HeightProperty, Math.Max(sibling.MinimumScalingHeight, sibling.ActualHeight + e.HeightChange));
                    if (sibling.EnforceDistancesOnInteractionGroup)
                    {
                        sibling.MoveBy(e.HorizontalChange, e.VerticalChange);
                    }
                }
            }

            OnGroupInteraction(sender, e);
        }

        private bool CanInteract
        {
            get { return IsInteractionEnabled && !IgnoredForUserInteraction; }
        }

        /// <summary>
        /// Moves the control, kept inside its parent unless it may overflow; an overflow "to the
        /// limit" may go out until the control just touches the parent's edge from outside.
        /// </summary>
        internal void MoveBy(double horizontalChange, double verticalChange)
        {
            double left = GetLeft(this), top = GetTop(this);
            left = Limit((double.IsNaN(left) ? 0 : left) + horizontalChange, ActualWidth, m_parent == null ? double.NaN : m_parent.ActualWidth, HorizontalOverflowingToTheLimit);
            top = Limit((double.IsNaN(top) ? 0 : top) + verticalChange, ActualHeight, m_parent == null ? double.NaN : m_parent.ActualHeight, VerticalOverflowingToTheLimit);
            SetLeft(this, left);
            SetTop(this, top);
            OnLayoutChanged();
        }

        private double Limit(double position, double size, double parentSize, bool toTheLimit)
        {
            if (double.IsNaN(parentSize) || (AllowsOverflowing && !toTheLimit))
            {
                return position;
            }

            return AllowsOverflowing ? Math.Min(Math.Max(position, -size), parentSize) : Math.Min(Math.Max(position, 0), Math.Max(0, parentSize - size));
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (e.Handled || !CanInteract)
            {
                return;
            }

            OnInternalMouseDown(e.OriginalSource, e);
            if (IsSelectable)
            {
                m_selectedOnMouseInteraction = !IsSelected;
                SetCurrentValue(IsSelectedProperty, true);
                ExecuteSelectedItemCommand();
                OnHierarchicalItemSelected(this, e);
            }

            if (e.ClickCount == 2)
            {
                ExecuteSelectedItemDoubleClickCommand();
            }
            else if (e.OriginalSource == m_textBlock)
            {
                SetCurrentValue(TextIsSelectedProperty, !TextIsSelected);
            }

            m_draggingStartPoint = e.GetPosition(m_parent ?? (IInputElement)this);
            m_leftBeforeDragging = double.IsNaN(GetLeft(this)) ? 0 : GetLeft(this);
            m_topBeforeDragging = double.IsNaN(GetTop(this)) ? 0 : GetTop(this);
            m_dragCommandExecuted = false;
            m_isMouseCaptured = CaptureMouse();
            e.Handled = true;
        }

        /// <summary>
        /// With the button held, a control that can be dragged starts a drag-and-drop of its data
        /// towards an area selection; any other control moves, shown see-through, with its group.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            OnInternalMouseMove(e);
            if (!m_isMouseCaptured || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Point position = e.GetPosition(m_parent ?? (IInputElement)this);
            Vector change = position - m_draggingStartPoint;
            if (!IsBeingDragged && Math.Abs(change.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(change.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            if (CanBeDragged)
            {
                if (!m_dragCommandExecuted)
                {
                    m_dragCommandExecuted = true;
                    ReleaseMouseCapture();
                    ExecuteDragItemCommand();
                    SetCurrentValue(IsBeingDraggedProperty, true);
                    DragDrop.DoDragDrop(this, new DataObject(typeof(BasePreviewControl), this), DragDropEffects.Move | DragDropEffects.Copy);
                    SetCurrentValue(IsBeingDraggedProperty, false);
                }

                return;
            }

            if (m_parent == null)
            {
                return;
            }

            if (!IsBeingDragged)
            {
                SetCurrentValue(IsBeingDraggedProperty, true);
                m_currentZIndex = GetZIndex(this);
                SetZIndex(this, HugeZIndex);
                m_image.Opacity = MovingImageAndTextOpacity;
                m_textBlock.Opacity = MovingImageAndTextOpacity;
                OnInteraction(new BasePreviewControlInteractionEventArgs(BasePreviewControlGroupInteractionType.Movement, false, 0, 0, 0, 0));
            }

            double left = GetLeft(this), top = GetTop(this);
            MoveBy(m_leftBeforeDragging + change.X - left, m_topBeforeDragging + change.Y - top);
            if (InteractionGroup.HasValue)
            {
                OnGroupInteraction(this, new BasePreviewControlGroupInteractionEventArgs(InteractionGroup.Value, BasePreviewControlGroupInteractionType.Movement, GetLeft(this) - left, GetTop(this) - top, 0, 0));
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (m_isMouseCaptured)
            {
                m_isMouseCaptured = false;
                ReleaseMouseCapture();
            }

            if (IsBeingDragged && !CanBeDragged)
            {
                SetCurrentValue(IsBeingDraggedProperty, false);
                SetZIndex(this, m_currentZIndex);
                m_image.Opacity = 1;
                m_textBlock.Opacity = TextOpacity;
                OnInteraction(new BasePreviewControlInteractionEventArgs(BasePreviewControlGroupInteractionType.Movement, true, GetLeft(this) - m_leftBeforeDragging, GetTop(this) - m_topBeforeDragging, 0, 0));
            }
        }

        /// <summary>
        /// While something is dragged over the control, its drop areas show: the control split
        /// into NumberOfTextAndImageDropAreas equal rows.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            m_edgeScalingOverlay.Children.Clear();
            int count = NumberOfTextAndImageDropAreas;
            for (int index = 0; index < count; index++)
            {
                var area = new Rectangle { Width = ActualWidth, Height = ActualHeight / count, Fill = TextAndImageDropAreasBrush, Opacity = TextAndImageDropAreasOpacity, Stroke = Brushes.Gray };
                SetTop(area, index * ActualHeight / count);
                m_edgeScalingOverlay.Children.Add(area);
            }
        }

        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);
            m_edgeScalingOverlay.Children.Clear();
        }

        /// <summary>
        /// A drop runs DropItemCommand with the drop area (the row index, or "" without areas) and
        /// the alignment of the drop point within its third of the control.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            m_edgeScalingOverlay.Children.Clear();
            if (e.Handled || e.Data.GetData(typeof(BasePreviewControl)) == this)
            {
                return;
            }

            Point point = e.GetPosition(this);
            int count = NumberOfTextAndImageDropAreas;
            string dropArea = count > 0 ? ((int)Math.Min(count - 1, Math.Max(0, point.Y * count / ActualHeight))).ToString(CultureInfo.InvariantCulture) : string.Empty;
            var horizontal = point.X < ActualWidth / 3 ? HorizontalAlignment.Left : point.X > ActualWidth * 2 / 3 ? HorizontalAlignment.Right : HorizontalAlignment.Center;
            var vertical = point.Y < ActualHeight / 3 ? VerticalAlignment.Top : point.Y > ActualHeight * 2 / 3 ? VerticalAlignment.Bottom : VerticalAlignment.Center;
            ExecuteDropItemCommand(0, 0, dropArea, count > 0 ? horizontal : HorizontalAlignment.Left, count > 0 ? vertical : VerticalAlignment.Top);
            e.Handled = true;
        }

        internal void StartScaling()
        {
            m_layoutBeforeScaling = Tuple.Create(GetLeft(this), GetTop(this), ActualWidth, ActualHeight);
            m_childImageSizeBeforeScaling = new Size(m_childrenImage.Width, m_childrenImage.Height);
            m_imageTextGapOnScaling = ChildrenImageTextGap;
            m_cachedControlsForInnerScalingLimits = ChildControls.ToList();
            if (EdgeScalingVisualFeedback && ScalingMode == BasePreviewControlScalingMode.Edge)
            {
                m_image.Opacity = EdgeScalingAdornerOpacity;
            }

            m_scalingStartedCommandExecuted = true;
            ExecuteScalingStartedCommand();
            OnInteraction(new BasePreviewControlInteractionEventArgs(BasePreviewControlGroupInteractionType.Scaling, false, 0, 0, 0, 0));
        }

        /// <summary>
        /// Moves the dragged side(s); never smaller than the minimum sizes nor than the children
        /// need, and proportional scaling keeps the aspect ratio.
        /// </summary>
        internal void ScaleBy(int horizontalSide, int verticalSide, double horizontalChange, double verticalChange)
        {
            double left = double.IsNaN(GetLeft(this)) ? 0 : GetLeft(this), top = double.IsNaN(GetTop(this)) ? 0 : GetTop(this);
            double width = ActualWidth + horizontalSide * horizontalChange, height = ActualHeight + verticalSide * verticalChange;
            if (ScalingMode == BasePreviewControlScalingMode.Proportional && ActualWidth > 0 && ActualHeight > 0)
            {
                double ratio = Math.Max(width / ActualWidth, height / ActualHeight);
                width = ActualWidth * ratio;
                height = ActualHeight * ratio;
            }

            double innerRight = m_cachedControlsForInnerScalingLimits == null ? 0 : m_cachedControlsForInnerScalingLimits.Select(c => GetLeft(c) + c.ActualWidth).Where(v => !double.IsNaN(v)).DefaultIfEmpty(0).Max();
            double innerBottom = m_cachedControlsForInnerScalingLimits == null ? 0 : m_cachedControlsForInnerScalingLimits.Select(c => GetTop(c) + c.ActualHeight).Where(v => !double.IsNaN(v)).DefaultIfEmpty(0).Max();
            width = Math.Max(width, Math.Max(MinimumScalingWidth, innerRight));
            height = Math.Max(height, Math.Max(MinimumScalingHeight, innerBottom));
            double widthChange = width - ActualWidth, heightChange = height - ActualHeight;
            double horizontalMove = horizontalSide < 0 ? -widthChange : 0, verticalMove = verticalSide < 0 ? -heightChange : 0;
            SetLeft(this, left + horizontalMove);
            SetTop(this, top + verticalMove);
            SetCurrentValue(WidthProperty, width);
            SetCurrentValue(HeightProperty, height);
            if (InteractionGroup.HasValue)
            {
                OnGroupInteraction(this, new BasePreviewControlGroupInteractionEventArgs(InteractionGroup.Value, BasePreviewControlGroupInteractionType.Scaling, horizontalMove, verticalMove, widthChange, heightChange));
            }

            OnLayoutChanged();
        }

        internal void FinishScaling()
        {
            if (!m_scalingStartedCommandExecuted || m_layoutBeforeScaling == null)
            {
                return;
            }

            m_scalingStartedCommandExecuted = false;
            m_image.Opacity = 1;
            Tuple<double, double, double, double> before = m_layoutBeforeScaling;
            double horizontalScale = before.Item3 > 0 ? ActualWidth / before.Item3 : 1, verticalScale = before.Item4 > 0 ? ActualHeight / before.Item4 : 1;
            double horizontalIncrement = GetLeft(this) - (double.IsNaN(before.Item1) ? 0 : before.Item1), verticalIncrement = GetTop(this) - (double.IsNaN(before.Item2) ? 0 : before.Item2);
            double imageScale = m_childImageSizeBeforeScaling.Width > 0 ? Math.Min(horizontalScale, verticalScale) : 1;
            ExecuteScalingFinishedCommand(horizontalIncrement, verticalIncrement, ActualWidth - before.Item3, ActualHeight - before.Item4, horizontalScale, verticalScale, horizontalScale, verticalScale, m_imageTextGapOnScaling > 0 ? imageScale : 1);
            OnInteraction(new BasePreviewControlInteractionEventArgs(BasePreviewControlGroupInteractionType.Scaling, true, horizontalIncrement, verticalIncrement, ActualWidth - before.Item3, ActualHeight - before.Item4));
        }

        private static void AbsoluteCoordinatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdatePosition();
        }

        private static void OnPositioningRelativeSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdatePosition();
        }

        private static void XPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdatePosition();
        }

        private static void YPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdatePosition();
        }

        /// <summary>
        /// The owner (the preview) builds a child control per item on ChildrenCollectionChanged;
        /// a collection that notifies its changes passes them on.
        /// </summary>
        private static void ItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (BasePreviewControl)d;
            var oldItems = e.OldValue as INotifyCollectionChanged;
            if (oldItems != null)
            {
                oldItems.CollectionChanged -= control.ItemsCollectionChanged;
            }

            var newItems = e.NewValue as INotifyCollectionChanged;
            if (newItems != null)
            {
                newItems.CollectionChanged += control.ItemsCollectionChanged;
            }

            control.OnChildrenCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnChildrenCollectionChanged(e);
        }

        private static void ImageSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (BasePreviewControl)d;
            control.UpdateImages();
            control.UpdatePosition();
        }

        private static void HighResolutionImageSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (BasePreviewControl)d;
            control.CacheHighResolutionImage(e.OldValue as ImageSource);
            control.UpdateImages();
        }

        private static void HighResolutionImageAreaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateImages();
        }

        private static void ClearHighResolutionCacheChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (BasePreviewControl)d;
            if ((bool)e.NewValue)
            {
                control.m_highResolutionCacheCanvas.Children.Clear();
                control.m_imageSourceWhenClearingHighResolutionCache = control.HighResolutionImageSource;
            }
        }

        private static void ScalingSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateScalingAdorner();
        }

        private static void HideItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).Visibility = (bool)e.NewValue ? Visibility.Hidden : Visibility.Visible;
        }

        private static void BorderBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateBorder();
        }

        private static void BorderThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateBorder();
        }

        private static void ShowBorderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateBorder();
        }

        private static void CuttingLinesStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateCuttingLines();
        }

        private static void LeftCuttingLineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateCuttingLines();
        }

        private static void RightCuttingLineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateCuttingLines();
        }

        private static void TopCuttingLineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateCuttingLines();
        }

        private static void BottomCuttingLineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateCuttingLines();
        }

        private static void VTrimmerStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateVTrimmers();
        }

        private static void LeftVTrimmerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateVTrimmers();
        }

        private static void RightVTrimmerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateVTrimmers();
        }

        private static void CuttersIsBorderlessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (BasePreviewControl)d;
            control.UpdateVTrimmers();
            control.UpdateBorder();
        }

        private static void HorizontalCutterStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateHorizontalCutter();
        }

        private static void BottomHorizontalCutterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateHorizontalCutter();
        }

        private static void WarningLinesStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateWarningLines();
        }

        private static void LeftWarningLineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateWarningLines();
        }

        private static void RightWarningLineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateWarningLines();
        }

        private static void TopWarningLineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateWarningLines();
        }

        private static void BottomWarningLineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateWarningLines();
        }

        private static void CropMarksChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateCropMarks();
        }

        /// <summary>
        /// A control selected by code loses the mark it got from a mouse press; deselecting drops
        /// the scaling handles.
        /// </summary>
        private static void IsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (BasePreviewControl)d;
            if (!(bool)e.NewValue)
            {
                control.m_selectedOnMouseInteraction = false;
            }

            control.UpdateBorder();
            control.UpdateScalingAdorner();
        }

        private static void IsInteractionEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateScalingAdorner();
        }

        private static void IgnoredForUserInteractionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (BasePreviewControl)d;
            control.IsHitTestVisible = !(bool)e.NewValue;
            control.UpdateScalingAdorner();
        }

        private static void OnCanBeDraggedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateCursor();
        }

        private static void ThicknessFactorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateAllLayers();
        }

        private static void TextSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateText();
        }

        private static void TextOpacityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (BasePreviewControl)d;
            control.m_textBlock.Opacity = control.TextOpacity;
        }

        private static void TextIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (BasePreviewControl)d;
            control.UpdateText();
            control.OnTextIsSelectedChanged(control, new RoutedEventArgs());
        }

        private static void ChildrenImageSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateText();
        }

        private static void OnlyTextOrChildrenImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BasePreviewControl)d).UpdateText();
        }

        private static void ChildOnTopChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SetZIndex((UIElement)d, (bool)e.NewValue ? ChildrenOnTopZIndex : ChildrenZIndex);
        }

        private static object CoerceText(DependencyObject d, object value)
        {
            return value ?? string.Empty;
        }

        private static object CoerceValuePositive(DependencyObject d, object value)
        {
            return Math.Max(0.0, (double)value);
        }

        /// <summary>
        /// Keeps the fine rotation within 0 (inclusive) and 360 degrees.
        /// </summary>
        private static object CoerceRotation(DependencyObject d, object value)
        {
            double angle = (double)value % 360;
            return angle < 0 ? angle + 360 : angle;
        }

    #endregion
    }
}
