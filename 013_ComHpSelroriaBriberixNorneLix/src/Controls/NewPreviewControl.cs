using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Control able to preview an element on top of a printer, of a "screen" (which can represent a non printer device), or of a roll (printer with media).
    /// By default the preview element is attached to the bottom of the inner screen or printer or roll, but it is also possible to use the RootItemPosition 
    /// property to move it to the top (or even to any other coordinates). 
    /// Firstly, an element which represents a base class and which can be also parent of inner sub-elements is handled. This element, called BasePreviewControl, 
    /// can have borders (similar to the preview of the whole page), image(s) and text(s) which can be individually positioned (inside the bounds of the parent), 
    /// rotated (only 90 degrees at a time) and scaled (vertically, horizontally or both at the same time; by default this scaling will keep the original aspect ratio 
    /// of the content but this behavior can be changed if needed).
    /// In addition to practically any configuration which may be required to reflect all the possible combinations of elements on the preview, moving and scaling 
    /// support is available for all the inner elements (each one of them behaves differently and they are also related which each other) so the minimum set needed 
    /// to support this behavior (so a BasePreviewControl can be selected, moved and scaled) is passing a minimum widths and heights, and at least a width path
    /// and height path. The moving and scaling feedbacks are provided by an Adorner represented by a rectangle containing resize handles on its corners and sides.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification =
            "Very complex UI control which already includes a control hierarchy (ExtendedZoomAndPan, BasePreviewControls, etc), more decomposition is not desired at this moment.")]
    public partial class NewPreviewControl : UserControl
    {
        #region Constants and Fields

        /// <summary>
        /// Used to overcome WPF Image bug. 
        /// http://social.msdn.microsoft.com/forums/en-us/wpf/thread/3F330266-5D4E-47E7-BA9E-299E72D9E10E/
        /// </summary>
        public const int HugeZIndex = 20000;

        /// <summary>
        /// The inner extended zoom and pan.
        /// </summary>
        private ExtendedZoomAndPan m_extendedZoomAndPan;

        /// <summary>
        /// The inner preview base control.
        /// </summary>
        private BasePreviewControl m_basePreviewControl;

        /// <summary>
        /// The canvas which will host the preview element.  
        /// </summary>
        private Canvas m_previewCanvas;         

        /// <summary>
        /// The grid which simulates the printer image. 
        /// </summary>
        private Grid m_printerImage;

        /// <summary>
        /// The border which represents the preview element groove. 
        /// </summary>
        private Border m_printerPlatenGrooveBorder;

        /// <summary>
        /// The top ruler. 
        /// </summary>
        private Ruler m_topRuler;

        /// <summary>
        /// The top ruler scroll viewer. 
        /// </summary>
        private ScrollViewer m_topRulerScrollViewer;

        /// <summary>
        /// The left ruler. 
        /// </summary>
        private Ruler m_leftRuler;

        /// <summary>
        /// The left ruler scroll viewer 
        /// </summary>
        private ScrollViewer m_leftRulerScrollViewer;

        /// <summary>
        /// The paper margin canvas. 
        /// </summary>
        private Canvas m_paperMarginCanvas;

        /// <summary>
        /// The paper margin borders. For performance reasons a dictionary is used to cache the preview controls started at the moment 
        /// the borders are created (so they don't need to be asked for each BasePreviewControl using the property contained in the AbsoluteCoordinatesPath property, 
        /// which uses reflection).
        /// </summary>
        private readonly IDictionary<Border, BasePreviewControl> m_paperMarginBorders;

        /// <summary>
        /// The folding canvas. 
        /// </summary>
        private Canvas m_foldingCanvas;

        /// <summary>
        /// The folding borders.  For performance reasons a dictionary is used to cache the preview controls started at the moment 
        /// the borders are created (so they don't need to be asked for each BasePreviewControl using the property contained in the AbsoluteCoordinatesPath property, 
        /// which uses reflection).
        /// </summary>
        private readonly IDictionary<Border, BasePreviewControl> m_foldingBorders;

        /// <summary>
        /// The preview tracker. 
        /// </summary>
        private Canvas m_previewTracker;

        /// <summary>
        /// The preview tracker object. 
        /// </summary>
        private Thumb m_previewTrackerObject;

        /// <summary>
        /// The preview tracker outer object. 
        /// </summary>
        private Thumb m_previewTrackerOuterObject;

        /// <summary>
        /// The off set x when content is correct. 
        /// </summary>
        private double m_offSetXWhenContentIsCorrect;

        /// <summary>
        /// The off set y when content is correct. 
        /// </summary>
        private double m_offSetYWhenContentIsCorrect;

        /// <summary>
        /// Allows us to know if the last zoom change was caused by a fit action or if the user changed the zoom by mouse or by code using the exposed properties, 
        /// when this happens the fit modes are changed to Manual in case they are not already in this mode. 
        /// </summary>
        private bool m_zoomChangedByFitOperation;

        #region MoveSupport

        /// <summary>
        /// The selected preview control.
        /// </summary>
        private BasePreviewControl m_selectedBasePreviewControl;
        
        /// <summary>
        /// A flag used to know if the move started, so the corresponding command is launched when the move is finished.
        /// </summary>
        private bool m_moveStarted;

        /// <summary>
        /// The cumulative horizontal movement done since the last move step (based on the preview configured MinWhenDragging* values).
        /// </summary>
        private double m_cumulativeHorizontalMovement;

        /// <summary>
        /// The cumulative vertical movement done since the last move step (based on the preview configured MinWhenDragging* values).
        /// </summary>
        private double m_cumulativeVerticalMovement;

        /// <summary>
        /// A flag used to control that no new actions are started if the previous one is not already finished for all the preview controls 
        /// which may be  participating in it. 
        /// </summary>
        private bool m_interactingWithPreview;

        #endregion MoveSupport

        #region AreaSelectionSupport

        /// <summary>
        /// A flag used to know if an area selection it is in the process of being defined (by mouse). 
        /// </summary>
        private bool m_areaSelectionInProgress;

        /// <summary>
        /// A tracking list for multiple selections. Always used, for single or multiple selections. 
        /// </summary>
        private readonly List<BasePreviewControl> m_areaSelectionsTrackingList; 

        /// <summary>
        /// The selected area selection.
        /// </summary>
        private BasePreviewControl m_selectedAreaSelection;

        /// <summary>
        /// The area selection being drawn rectangle.
        /// </summary>
        private Rectangle m_areaSelectionBeingDrawnRectangle;

        /// <summary>
        /// The area selection start point.
        /// </summary>
        private Point m_areaSelectionStartPoint;

        /// <summary>
        /// The area selection boundaries.
        /// </summary>
        /// <remarks>X and Width refer to pixels while Left and Right on this source refer to inches on the object to which it belongs (usually a roll or a printer).</remarks>
        private Rect m_areaSelectionBoundaries;

        /// <summary>
        /// All the area selections used as a source of boundaries so we can avoid creating areas selections which collide with it.
        /// </summary>
        /// <remarks>In the case of a single selection, the walls matter. But not for multiple selections.</remarks>
        private BasePreviewControl m_areasSelectionBoundariesSource;        

        #endregion AreaSelectionSupport

        #endregion Constants and Fields

        #region Dependency properties
        
        #region ExtendedZoomAndPan

        /// <summary>
        /// Preview scroll wheel speed in the range from 0.1 to 2.0 in which a 0.1 means zoom in/out of 10% of our current zoom level, and 2.0 means 200% 
        /// so 2 for 2 times etc. For scrolling, the speed multiplies the "step" or amount that will be scrolled in pixels at once. 
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanPreviewScrollWheelSpeedProperty;

        /// <summary>
        /// Gets or sets the mouse wheel speed.
        /// </summary>
        public double ExtendedZoomAndPanPreviewScrollWheelSpeed
        {
            // WPF bindings, styles and animations read this value through GetValue directly and
            // never call this getter, so any logic placed here would be skipped for them. The
            // value returned is the one left after PreviewScrollWheelSpeedCoerceValueCallback has
            // run, so it can differ from what was last assigned.
            get
            {
                return (double)GetValue(ExtendedZoomAndPanPreviewScrollWheelSpeedProperty);
            }

            // Bindings and styles also bypass this setter. Validation or side effects belong in
            // the registered coerce callback, not here. The unset default is 0.5.
            set
            {
                SetValue(ExtendedZoomAndPanPreviewScrollWheelSpeedProperty, value);
            }
        }

        /// <summary>
        /// Allows us to force horizontal fit mode.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanScaleToFitHorizontallyProperty;

        /// <summary>
        /// If this property is true, the content is zoomed (if needed) to fit in the viewport automatically until it is changed to false. 
        /// Set it to false before changing the zoom by code or mouse. This property is automatically set to false when ScaleToFitVertically 
        /// is set to true. Do not modify this value directly, if required, use the FitHorizontallyToViewportVerticallyAtCenter method for 
        /// example, or send it as false using the corresponding method parameter. There’s a ScaleToFit default mode which can be configured 
        /// on the contract or the control to use manual mode so the preview doesn’t try to fit automatically on startup.
        /// </summary>
        public bool ExtendedZoomAndPanScaleToFitHorizontally
        {
            // The default is false, because the metadata gives no default value. Auto fitting is
            // therefore off until something sets this to true.
            get
            {
                return (bool)GetValue(ExtendedZoomAndPanScaleToFitHorizontallyProperty);
            }

            // Setting this runs ExtendedZoomAndPanScaleToFitHorizontallyPropertyChangedCallback
            // only when the new value differs from the current one. Assigning true a second time
            // while it is already true does not fit again.
            set
            {
                SetValue(ExtendedZoomAndPanScaleToFitHorizontallyProperty, value);
            }
        }

        /// <summary>
        /// Allows us to force vertical fit mode to fit the preview vertically.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanScaleToFitVerticallyProperty;

        /// <summary>
        /// When true, the preview fits its content vertically. Like its horizontal counterpart, it
        /// defaults to false and reacts through
        /// ExtendedZoomAndPanScaleToFitVerticallyPropertyChangedCallback only when the value
        /// actually changes.
        /// </summary>
        public bool ExtendedZoomAndPanScaleToFitVertically
        {
            // Returns the effective value, so a style setter or binding on this property is
            // reflected here even though it never passed through the setter below.
            get
            {
                return (bool)GetValue(ExtendedZoomAndPanScaleToFitVerticallyProperty);
            }

            // Any logic tied to switching the vertical fit on or off must live in the changed
            // callback, because bindings skip this wrapper.
            set
            {
                SetValue(ExtendedZoomAndPanScaleToFitVerticallyProperty, value);
            }
        }

        /// <summary>
        /// The step by which the zoom percentage changes in percentual mode.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanPercentualZoomStepProperty;

        /// <summary>
        /// Percentual Zoom Step must be a number between 0 and 100 (both not allowed) and represents the step by which the zoom percentage will change in precentual mode.
        /// </summary>
        public double ExtendedZoomAndPanPercentualZoomStep
        {
            // The returned step has already passed through
            // ExtendedZoomAndPanPercentualZoomStepCoerceValueCallback. The unset default is 10.0,
            // which means 10 percent per step.
            get
            {
                return (double)GetValue(ExtendedZoomAndPanPercentualZoomStepProperty);
            }

            // The coerce callback runs before the changed callback. The changed callback therefore
            // sees the coerced step, not necessarily the number assigned here.
            set
            {
                SetValue(ExtendedZoomAndPanPercentualZoomStepProperty, value);
            }
        }

        /// <summary>
        /// Zoom step values to be used on percentual mode.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanPercentualZoomStepsProperty;

        /// <summary>
        /// Zoom step values to be used on percentual mode in the order we want them to be used. Each value must be greater than 0 (zero included) and less than 100 (100 included) and represents the step by which the zoom percentage will change in precentual mode. If this collection is assigned it will be used instead of the ScaleToFitPercentualZoomStep values
        /// </summary>
        public Collection<double> ExtendedZoomAndPanPercentualZoomSteps
        {
            // No default value is registered for this property, so the getter returns null until a
            // collection is assigned. Callers must handle null before enumerating it.
            get
            {
                var value = (Collection<double>)GetValue(ExtendedZoomAndPanPercentualZoomStepsProperty);
                // This returns the stored instance itself. Adding or removing items on it changes
                // the steps in place but does not raise a property change, because only a new
                // assignment does that.
                return value;
            }

            // No changed or coerce callback is registered. A new collection is stored as is, and
            // nothing here checks that the values fall in the range that the summary describes.
            set
            {
                SetValue(ExtendedZoomAndPanPercentualZoomStepsProperty, value);
            }
        }

        /// <summary>
        /// Allows us to change the percentage to which the content is zoomed. Takes precedence over fit modes.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanZoomPercentageProperty;

        /// <summary>
        /// Gets or sets the zoom percentage applied to the whole preview.
        /// </summary>
        public double? ExtendedZoomAndPanZoomPercentage
        {
            // This value is nullable. Null means that no explicit zoom percentage is set, so
            // callers must check HasValue before using it.
            get
            {
                return (double?)GetValue(ExtendedZoomAndPanZoomPercentageProperty);
            }

            // ZoomPercentageChanged runs only on a real change.
            // For example, assigning 100 twice in a row fires once, and assigning null after 100
            // fires again.
            set
            {
                SetValue(ExtendedZoomAndPanZoomPercentageProperty, value);
            }
        }

        /// <summary>
        /// Vertical alignment of the zoombox/content - specifies how the content will be aligned along the Viewport's vertical axis - it works in the same way the normal alignment property does.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanContentVerticalAlignmentProperty;

        /// <summary>
        /// Gets or sets the vertical alignment of the preview content.
        /// </summary>
        public VerticalAlignment ExtendedZoomAndPanContentVerticalAlignment
        {
            // Defaults to VerticalAlignment.Center when unset. No callback is registered, so any
            // effect of a change comes from bindings on this property.
            get
            {
                return (VerticalAlignment)GetValue(ExtendedZoomAndPanContentVerticalAlignmentProperty);
            }

            // A plain store with no callback. The dependency property system compares and notifies
            // bindings, and no code in this class reacts to the change.
            set
            {
                SetValue(ExtendedZoomAndPanContentVerticalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Horizontal alignment of the zoombox/content - specifies how the content will be aligned along the Viewport's horizontal axis - it works in the same way the normal alignment property does.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanContentHorizontalAlignmentProperty;

        /// <summary>
        /// Gets or sets the horizontal alignment of the preview content.
        /// </summary>
        public HorizontalAlignment ExtendedZoomAndPanContentHorizontalAlignment
        {
            // Defaults to HorizontalAlignment.Center when unset.
            get
            {
                return (HorizontalAlignment)GetValue(ExtendedZoomAndPanContentHorizontalAlignmentProperty);
            }

            // A plain store with no callback, the same as the vertical alignment.
            set
            {
                SetValue(ExtendedZoomAndPanContentHorizontalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Preview scroll viewer control style.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanScrollViewerStyleProperty;

        /// <summary>
        /// Gets or sets the style of preview scroll viewer.
        /// </summary>
        public Style ExtendedZoomAndPanScrollViewerStyle
        {
            // Null when unset, because the metadata has no default. Consumers then fall back to
            // whatever style applies without it.
            get
            {
                return (Style)GetValue(ExtendedZoomAndPanScrollViewerStyleProperty);
            }

            // No callback is registered, so replacing the style reaches the scroll viewer only
            // through a binding on this property.
            set
            {
                SetValue(ExtendedZoomAndPanScrollViewerStyleProperty, value);
            }
        }

        /// <summary>
        /// Preview zoom and pan control style.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanZoomAndPanControlStyleProperty;

        /// <summary>
        /// Gets or sets the style of preview zoom and pan control.
        /// </summary>
        public Style ExtendedZoomAndPanZoomAndPanControlStyle
        {
            // Null when unset.
            get
            {
                return (Style)GetValue(ExtendedZoomAndPanZoomAndPanControlStyleProperty);
            }

            // No callback is registered, so changes reach the zoom and pan control only through
            // bindings.
            set
            {
                SetValue(ExtendedZoomAndPanZoomAndPanControlStyleProperty, value);
            }
        }

        /// <summary>
        /// Preview extended zoom and pan style.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanStyleProperty;

        /// <summary>
        /// Gets or sets the style of preview zoom and pan control.
        /// </summary>
        /// <value>
        /// The preview zoom and pan control style.
        /// </value>
        public Style ExtendedZoomAndPanStyle
        {
            // Null when unset.
            get
            {
                return (Style)GetValue(ExtendedZoomAndPanStyleProperty);
            }

            // No callback is registered.
            set
            {
                SetValue(ExtendedZoomAndPanStyleProperty, value);
            }
        }

        /// <summary>
        /// The preview zoom rectangle fill.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanZoomRectangleFillProperty;

        /// <summary>
        /// Gets or sets the fill of the zoom rectangle used to draw a mouse zoom operation.
        /// </summary>
        public Brush ExtendedZoomAndPanZoomRectangleFill
        {
            // Null when unset, so a zoom rectangle bound to it has no fill until one is assigned.
            get
            {
                return (Brush)GetValue(ExtendedZoomAndPanZoomRectangleFillProperty);
            }

            // No callback is registered.
            set
            {
                SetValue(ExtendedZoomAndPanZoomRectangleFillProperty, value);
            }
        }

        /// <summary>
        /// Horizontal offset to apply to the content in the range 0 to 1.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanContentOffsetXProperty;

        /// <summary>
        /// Allows us to change the horizontal scroll of the preview. Takes precedence over fit modes.
        /// </summary>
        public double ExtendedZoomAndPanContentOffsetX
        {
            // The unset default is 0.0. The summary gives the range as 0 to 1, but no coerce
            // callback is registered for X, so any double assigned here is stored unchanged.
            get
            {
                return (double)GetValue(ExtendedZoomAndPanContentOffsetXProperty);
            }

            // ExtendedZoomAndPanContentOffsetXPropertyChangedCallback receives the raw value. Any
            // clamping to the 0 to 1 range has to happen inside that callback.
            set
            {
                SetValue(ExtendedZoomAndPanContentOffsetXProperty, value);
            }
        }

        /// <summary>
        /// Vertical offset to apply to the content in the range 0 to 1.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanContentOffsetYProperty;

        /// <summary>
        /// Allows us to change the vertical scroll of the preview. Takes precedence over fit modes.
        /// </summary>
        public double ExtendedZoomAndPanContentOffsetY
        {
            // The unlike X, the value returned here is the output of
            // ExtendedZoomAndPanContentOffsetYCoerceValueCallback.
            get
            {
                return (double)GetValue(ExtendedZoomAndPanContentOffsetYProperty);
            }

            // The coerce callback runs first, and the changed callback runs only if the coerced
            // result differs from the current value. An out-of-range assignment that coerces to
            // the same value therefore raises no change.
            set
            {
                SetValue(ExtendedZoomAndPanContentOffsetYProperty, value);
            }
        }

        /// <summary>
        /// Scale to apply to the content.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanContentScaleProperty;

        /// <summary>
        /// Allows us to change the zoom of the preview. Takes precedence over fit modes.
        /// </summary>
        public double ExtendedZoomAndPanContentScale
        {
            // The unset default is 1.0, the content unscaled.
            get
            {
                return (double)GetValue(ExtendedZoomAndPanContentScaleProperty);
            }

            // ContentScaleChanged runs only on an actual change.
            // Reassigning the current scale does not trigger it.
            set
            {
                SetValue(ExtendedZoomAndPanContentScaleProperty, value);
            }
        }

        /// <summary>
        /// Width of the ExtendedZoomAndPanViewport.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanContentViewportWidthProperty;

        /// <summary>
        /// Gets or sets the content viewport width.
        /// </summary>
        public double ExtendedZoomAndPanContentViewportWidth
        {
            // The metadata gives no default, so the value is 0.0 until it is set. Computations
            // that use the viewport width as a divisor need to allow for that.
            get
            {
                return (double)GetValue(ExtendedZoomAndPanContentViewportWidthProperty);
            }

            // The changed callback fires on every distinct value. This includes the transition
            // from the initial 0.0 to the first real width.
            set
            {
                SetValue(ExtendedZoomAndPanContentViewportWidthProperty, value);
            }
        }

        /// <summary>
        /// Height of the ExtendedZoomAndPanViewport.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanContentViewportHeightProperty;

        /// <summary>
        /// Gets or sets the content viewport height.
        /// </summary>
        public double ExtendedZoomAndPanContentViewportHeight
        {
            // The value is 0.0 until it is set, for the same reason as the width.
            get
            {
                return (double)GetValue(ExtendedZoomAndPanContentViewportHeightProperty);
            }

            // The changed callback fires on every distinct height.
            set
            {
                SetValue(ExtendedZoomAndPanContentViewportHeightProperty, value);
            }
        }

        /// <summary>
        /// The content rotation.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanContentRotationProperty;        

        /// <summary>
        /// Rotation to apply to the content in horizontal or vertical (90, 270) values.
        /// </summary>
        public int ExtendedZoomAndPanContentRotation
        {
            // The value is 0 until it is set. The summary names 90 and 270 as the vertical values,
            // and nothing here restricts the integer to multiples of 90.
            get
            {
                return (int)GetValue(ExtendedZoomAndPanContentRotationProperty);
            }

            // ExtendedZoomAndPanContentRotationPropertyChangedCallback receives the integer
            // exactly as assigned, because no coerce callback is registered.
            set
            {
                SetValue(ExtendedZoomAndPanContentRotationProperty, value);
            }
        }

        /// <summary>
        /// The active preview tool.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanActivePreviewToolProperty;        

        /// <summary>
        /// Which tool is active on the preview.
        /// </summary>
        public PreviewTool ExtendedZoomAndPanActivePreviewTool
        {
            // When unset, this returns the PreviewTool member whose underlying value is 0, since
            // the metadata gives no default.
            get
            {
                return (PreviewTool)GetValue(ExtendedZoomAndPanActivePreviewToolProperty);
            }

            // The changed callback runs only when the tool really switches. Selecting the active
            // tool again does nothing.
            set
            {
                SetValue(ExtendedZoomAndPanActivePreviewToolProperty, value);
            }
        }

        /// <summary>
        /// The no tool cursor.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanNoToolCursorProperty;

        /// <summary>
        /// The mouse cursor to use when ExtendedZoomAndPanActivePreviewTool is None.
        /// </summary>
        public Cursor ExtendedZoomAndPanNoToolCursor
        {
            // Defaults to Cursors.Arrow.
            get
            {
                return (Cursor)GetValue(ExtendedZoomAndPanNoToolCursorProperty);
            }

            // No callback is registered. Any cursor update must come from a binding that reads
            // this property.
            set
            {
                SetValue(ExtendedZoomAndPanNoToolCursorProperty, value);
            }
        }

        /// <summary>
        /// The allow panning cursor.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanAllowPanningCursorProperty;

        /// <summary>
        /// The mouse cursor to use when ExtendedZoomAndPanActivePreviewTool is Pan and when, according to the Move Validation Strategy, it is possible to pan.
        /// </summary>
        public Cursor ExtendedZoomAndPanAllowPanningCursor
        {
            // Defaults to Cursors.ScrollAll.
            get
            {
                return (Cursor)GetValue(ExtendedZoomAndPanAllowPanningCursorProperty);
            }

            // No callback is registered.
            set
            {
                SetValue(ExtendedZoomAndPanAllowPanningCursorProperty, value);
            }
        }

        /// <summary>
        /// The actual panning cursor.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanActualPanningCursorProperty;

        /// <summary>
        /// The mouse cursor to show while the preview is panning.
        /// </summary>
        public Cursor ExtendedZoomAndPanActualPanningCursor
        {
            // Null when unset. Null as a WPF Cursor means no cursor override, so the inherited
            // cursor applies.
            get
            {
                return (Cursor)GetValue(ExtendedZoomAndPanActualPanningCursorProperty);
            }

            // No callback is registered.
            set
            {
                SetValue(ExtendedZoomAndPanActualPanningCursorProperty, value);
            }
        }

        /// <summary>
        /// The allow zoom cursor.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanAllowZoomCursorProperty;        

        /// <summary>
        /// The mouse cursor to use when it is possible to zoom.
        /// </summary>
        public Cursor ExtendedZoomAndPanAllowZoomCursor
        {
            // Defaults to Cursors.SizeAll.
            get
            {
                return (Cursor)GetValue(ExtendedZoomAndPanAllowZoomCursorProperty);
            }

            // No callback is registered.
            set
            {
                SetValue(ExtendedZoomAndPanAllowZoomCursorProperty, value);
            }
        }

        /// <summary>
        /// The allow zoom in cursor.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanAllowZoomInCursorProperty;

        /// <summary>
        /// The mouse cursor to use when ExtendedZoomAndPanActivePreviewTool is ZoomIn and when, according to the Move Validation Strategy, it is possible to zoom in.
        /// </summary>
        public Cursor ExtendedZoomAndPanAllowZoomInCursor
        {
            // Null when unset, unlike the general zoom cursor, which has a default.
            get
            {
                return (Cursor)GetValue(ExtendedZoomAndPanAllowZoomInCursorProperty);
            }

            // No callback is registered.
            set
            {
                SetValue(ExtendedZoomAndPanAllowZoomInCursorProperty, value);
            }
        }

        /// <summary>
        /// The allow zoom out cursor.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanAllowZoomOutCursorProperty;

        /// <summary>
        /// The mouse cursor to use when ExtendedZoomAndPanActivePreviewTool is ZoomOut and when, according to the Move Validation Strategy, it is possible to zoom out.
        /// </summary>
        public Cursor ExtendedZoomAndPanAllowZoomOutCursor
        {
            // Null when unset.
            get
            {
                return (Cursor)GetValue(ExtendedZoomAndPanAllowZoomOutCursorProperty);
            }

            // No callback is registered.
            set
            {
                SetValue(ExtendedZoomAndPanAllowZoomOutCursorProperty, value);
            }
        }

        /// <summary>
        /// The allow area selection cursor.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanAreaSelectionCursorProperty;  
        
        /// <summary>
        /// The mouse cursor to use when ExtendedZoomAndPanActivePreviewTool is ZoomSelect and the mouse is above the preview.
        /// </summary>
        public Cursor ExtendedZoomAndPanAreaSelectionCursor
        {
            // Defaults to Cursors.Cross.
            get
            {
                return (Cursor)GetValue(ExtendedZoomAndPanAreaSelectionCursorProperty);
            }

            // No callback is registered.
            set
            {
                SetValue(ExtendedZoomAndPanAreaSelectionCursorProperty, value);
            }
        }

        /// <summary>
        /// The outer border style.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanOuterBorderStyleProperty;

        /// <summary>
        /// Gets or sets the style of the preview outer border.
        /// </summary>
        public Style ExtendedZoomAndPanOuterBorderStyle
        {
            // Null when unset.
            get
            {
                return (Style)GetValue(ExtendedZoomAndPanOuterBorderStyleProperty);
            }

            // No callback is registered.
            set
            {
                SetValue(ExtendedZoomAndPanOuterBorderStyleProperty, value);
            }
        }

        /// <summary>
        /// The inner border style.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanInnerBorderStyleProperty;

        /// <summary>
        /// Gets or sets the style of the preview inner border.
        /// </summary>
        public Style ExtendedZoomAndPanInnerBorderStyle
        {
            // Null when unset.
            get
            {
                return (Style)GetValue(ExtendedZoomAndPanInnerBorderStyleProperty);
            }

            // No callback is registered.
            set
            {
                SetValue(ExtendedZoomAndPanInnerBorderStyleProperty, value);
            }
        }

        /// <summary>
        /// Disable zooming and panning keys.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanDisableDirectionalZoomAndPageMovementKeysProperty;

        /// <summary>
        /// Gets or sets a value indicating whether directional keys allow preview zoom and pan.
        /// </summary>
        public bool ExtendedZoomAndPanDisableDirectionalZoomAndPageMovementKeys
        {
            // Defaults to false, so the keys are enabled. The name is a negative, so true turns
            // the key handling off.
            get
            {
                return (bool)GetValue(ExtendedZoomAndPanDisableDirectionalZoomAndPageMovementKeysProperty);
            }

            // No callback is registered. Whatever handles the keys has to read this property at
            // the moment a key is processed.
            set
            {
                SetValue(ExtendedZoomAndPanDisableDirectionalZoomAndPageMovementKeysProperty, value);
            }
        }

        #endregion ExtendedZoomAndPan

        #region BasePreviewControl

        /// <summary>
        /// The root item of the Base Preview Control.
        /// </summary>
        public static readonly DependencyProperty BasePreviewControlRootItemProperty;

        /// <summary>
        /// Gets or sets the root item displayed on preview (SheetInformationBroker for example).
        /// </summary>
        public object BasePreviewControlRootItem
        {
            // The root item is typed as object. Its properties are reached only through the string
            // paths set on this control, so the paths must match the members of whatever object is
            // assigned here.
            get
            {
                return GetValue(BasePreviewControlRootItemProperty);
            }

            // BasePreviewControlRootItemPropertyChangedCallback runs only when the reference
            // changes. Mutating the same root object in place does not fire it.
            set
            {
                SetValue(BasePreviewControlRootItemProperty, value);
            }
        }

        /// <summary>
        /// The absolute coordinates path string
        /// </summary>
        public static readonly DependencyProperty BasePreviewControlAbsoluteCoordinatesPathProperty;

        /// <summary>
        /// Gets or sets the path string for item x and y positions, width and height on absolute coordinates.
        /// </summary>
        public string BasePreviewControlAbsoluteCoordinatesPath
        {
            // Null when unset, because the metadata gives no default.
            get
            {
                return (string)GetValue(BasePreviewControlAbsoluteCoordinatesPathProperty);
            }

            // The changed callback runs on every distinct path string. According to the field
            // comments above, this path is resolved by reflection, so the margin and folding
            // border dictionaries cache the controls instead of reading this path again for each
            // one.
            set
            {
                SetValue(BasePreviewControlAbsoluteCoordinatesPathProperty, value);
            }
        }

        /// <summary>
        /// The X position path string
        /// </summary>
        public static readonly DependencyProperty BasePreviewControlXPositionPathProperty;

        /// <summary>
        /// Gets or sets the path string for item x position.
        /// </summary>
        public string BasePreviewControlXPositionPath
        {
            // Null when unset. No callback is registered, so a new path takes effect only where it
            // is read later.
            get
            {
                return (string)GetValue(BasePreviewControlXPositionPathProperty);
            }

            // No callback is registered. Changing the path after controls have been built does not
            // rebind them from here.
            set
            {
                SetValue(BasePreviewControlXPositionPathProperty, value);
            }
        }

        /// <summary>
        /// The Y position path string
        /// </summary>
        public static readonly DependencyProperty BasePreviewControlYPositionPathProperty;

        /// <summary>
        /// Gets or sets the path string for item y position.
        /// </summary>
        public string BasePreviewControlYPositionPath
        {
            // Null when unset.
            get
            {
                return (string)GetValue(BasePreviewControlYPositionPathProperty);
            }

            // No callback is registered, the same as for the X path.
            set
            {
                SetValue(BasePreviewControlYPositionPathProperty, value);
            }
        }

        /// <summary>
        /// This field is static readonly without an initializer. The language allows it to be
        /// assigned only inside a static constructor of this class, and the field is null until
        /// that assignment.
        /// </summary>
        public static readonly DependencyProperty BasePreviewControlWidthPathProperty;

        public static readonly DependencyProperty BasePreviewControlHeightPathProperty;

        public static readonly DependencyProperty BasePreviewControlClipToBoundsPathProperty;

        public static readonly DependencyProperty BasePreviewControlItemsPathProperty;

        public static readonly DependencyProperty BasePreviewControlImageSourcePathProperty;

        public static readonly DependencyProperty BasePreviewControlHighResolutionImageSourcePathProperty;

        public static readonly DependencyProperty BasePreviewControlHighResolutionImageAreaPathProperty;

        public static readonly DependencyProperty BasePreviewControlClearHighResolutionCachePathProperty;

        public static readonly DependencyProperty BasePreviewControlItemNamePathProperty;

        public static readonly DependencyProperty BasePreviewControlCanBeDraggedPathProperty;

        public static readonly DependencyProperty BasePreviewControlAllowsOverflowingPathProperty;

        public static readonly DependencyProperty BasePreviewControlHorizontalOverflowingToTheLimitPathProperty;

        public static readonly DependencyProperty BasePreviewControlVerticalOverflowingToTheLimitPathProperty;

        public static readonly DependencyProperty BasePreviewControlDropItemCommandPathProperty;

        public static readonly DependencyProperty BasePreviewControlDragItemCommandPathProperty;

        public static readonly DependencyProperty BasePreviewControlScalingModePathProperty;

        public static readonly DependencyProperty BasePreviewControlScalingModeConverterProperty;

        public static readonly DependencyProperty BasePreviewControlLeftEdgeScalingPathProperty;

        public static readonly DependencyProperty BasePreviewControlRightEdgeScalingPathProperty;

        public static readonly DependencyProperty BasePreviewControlTopEdgeScalingPathProperty;

        public static readonly DependencyProperty BasePreviewControlBottomEdgeScalingPathProperty;

        public static readonly DependencyProperty BasePreviewControlScalingStartedCommandPathProperty;

        public static readonly DependencyProperty BasePreviewControlScalingFinishedCommandPathProperty;

        public static readonly DependencyProperty BasePreviewControlMinimumScalingWidthPathProperty;

        public static readonly DependencyProperty BasePreviewControlMinimumScalingHeightPathProperty;

        public static readonly DependencyProperty BasePreviewControlHideItemPathProperty;

        public static readonly DependencyProperty BasePreviewControlShowBorderPathProperty;

        public static readonly DependencyProperty BasePreviewControlShowLeftCuttingLinePathProperty;

        public static readonly DependencyProperty BasePreviewControlLeftCuttingLineIsWarningPathProperty;

        public static readonly DependencyProperty BasePreviewControlShowRightCuttingLinePathProperty;

        public static readonly DependencyProperty BasePreviewControlRightCuttingLineIsWarningPathProperty;

        public static readonly DependencyProperty BasePreviewControlShowTopCuttingLinePathProperty;

        public static readonly DependencyProperty BasePreviewControlTopCuttingLineIsWarningPathProperty;

        public static readonly DependencyProperty BasePreviewControlShowBottomCuttingLinePathProperty;

        public static readonly DependencyProperty BasePreviewControlBottomCuttingLineIsWarningPathProperty;

        public static readonly DependencyProperty BasePreviewControlVTrimmerMarginPathProperty;

        public static readonly DependencyProperty BasePreviewControlShowLeftVTrimmerPathProperty;

        public static readonly DependencyProperty BasePreviewControlShowRightVTrimmerPathProperty;

        public static readonly DependencyProperty BasePreviewControlIsBorderlessPathProperty;

        public static readonly DependencyProperty BasePreviewControlShowBottomHorizontalCutterPathProperty;

        public static readonly DependencyProperty BasePreviewControlShowLeftWarningLinePathProperty;

        public static readonly DependencyProperty BasePreviewControlShowRightWarningLinePathProperty;

        public static readonly DependencyProperty BasePreviewControlShowTopWarningLinePathProperty;

        public static readonly DependencyProperty BasePreviewControlShowBottomWarningLinePathProperty;

        public static readonly DependencyProperty BasePreviewControlShowCropMarksPathProperty;

        public static readonly DependencyProperty BasePreviewControlIsSelectedPathProperty;

        public static readonly DependencyProperty BasePreviewControlIsSelectablePathProperty;

        public static readonly DependencyProperty BasePreviewControlSelectedItemCommandPathProperty;

        public static readonly DependencyProperty BasePreviewControlSelectedItemDoubleClickCommandPathProperty;

        public static readonly DependencyProperty BasePreviewControlIsAreaSelectionsBoundariesSourcePathProperty;

        public static readonly DependencyProperty BasePreviewControlIsInteractionEnabledProperty;

        public static readonly DependencyProperty BasePreviewControlIgnoredForUserInteractionPathProperty;

        public static readonly DependencyProperty BasePreviewControlInteractionGroupPathProperty;

        public static readonly DependencyProperty BasePreviewControlEnforceInteractionGroupForMovementPathProperty;

        public static readonly DependencyProperty BasePreviewControlEnforceInteractionGroupForScalingPathProperty;

        public static readonly DependencyProperty BasePreviewControlEnforceDistancesOnInteractionGroupPathProperty;

        public static readonly DependencyProperty BasePreviewControlAllowDragCursorProperty;

        public static readonly DependencyProperty BasePreviewControlActualDragCursorProperty;

        public static readonly DependencyProperty BasePreviewControlAlternativeBackgroundPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextFontFamilyPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextFontFamilyConverterProperty;

        public static readonly DependencyProperty BasePreviewControlTextFontSizePathProperty;

        public static readonly DependencyProperty BasePreviewControlTextFontStylePathProperty;

        public static readonly DependencyProperty BasePreviewControlTextFontStyleConverterProperty;

        public static readonly DependencyProperty BasePreviewControlTextFontWeightPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextFontWeightConverterProperty;

        public static readonly DependencyProperty BasePreviewControlTextHorizontalAlignmentPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextHorizontalAlignmentConverterProperty;

        public static readonly DependencyProperty BasePreviewControlTextVerticalAlignmentPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextVerticalAlignmentConverterProperty;

        public static readonly DependencyProperty BasePreviewControlTextHorizontalMarginPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextVerticalMarginPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextMarginConverterProperty;

        public static readonly DependencyProperty BasePreviewControlTextForegroundPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextForegroundConverterProperty;

        public static readonly DependencyProperty BasePreviewControlTextOpacityPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextMainRotationPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextRotationPathProperty;

        public static readonly DependencyProperty BasePreviewControlTextRotationConverterProperty;

        public static readonly DependencyProperty BasePreviewControlShowTextBordersProperty;

        public static readonly DependencyProperty BasePreviewControlTextIsSelectedPathProperty;

        public static readonly DependencyProperty BasePreviewControlAllowOffCenteredTextsProperty;

        public static readonly DependencyProperty BasePreviewControlStyleProperty;

        public static readonly DependencyProperty BasePreviewControlChildrenImagePathProperty;

        public static readonly DependencyProperty BasePreviewControlChildrenImageWidthPathProperty;

        public static readonly DependencyProperty BasePreviewControlChildrenImageHeightPathProperty;

        public static readonly DependencyProperty BasePreviewControlChildrenImageTextPositionPathProperty;

        public static readonly DependencyProperty BasePreviewControlChildrenImageTextGapPathProperty;

        public static readonly DependencyProperty BasePreviewControlChildrenImageTextPositionConverterProperty;

        public static readonly DependencyProperty BasePreviewControlOnlyTextOrChildrenImagePathProperty;

        public static readonly DependencyProperty BasePreviewControlChildOnTopPathProperty;

        #endregion BasePreviewControl

        #region Printer

        /// <summary>
        /// This is static readonly with no initializer, so it can be assigned only in a static
        /// constructor of the type. The same rule holds for every property field in this group.
        /// </summary>
        public static readonly DependencyProperty PrinterMainPanelStyleProperty;

        public static readonly DependencyProperty PrinterLeftArmBorderStyleProperty;

        public static readonly DependencyProperty PrinterRightArmBorderStyleProperty;

        public static readonly DependencyProperty PrinterPlatenGrooveBorderStyleProperty;

        public static readonly DependencyProperty PrinterPlatenGrooveBevelBorderStyleProperty;

        public static readonly DependencyProperty PrinterCoverBorderStyleProperty;

        public static readonly DependencyProperty PrinterWidthProperty;

        public static readonly DependencyProperty PrinterHeightProperty;

        public static readonly DependencyProperty PrinterPlatenWidthProperty;

        public static readonly DependencyProperty PrinterCoverHeightProperty;

        public static readonly DependencyProperty HidePrinterProperty;

        public static readonly DependencyProperty RootItemPositionOnPrinterProperty;

        #endregion Printer

        #region Rulers

        /// <summary>
        /// This is static readonly with no initializer, so it can be assigned only in a static
        /// constructor. Any access that comes before that assignment would see null.
        /// </summary>
        public static readonly DependencyProperty TopRulerBorderStyleProperty;

        public static readonly DependencyProperty LeftRulerBorderStyleProperty;

        public static readonly DependencyProperty RulersStyleProperty;

        public static readonly DependencyProperty RulersUnitsProperty;

        public static readonly DependencyProperty HideRulersProperty;

        public static readonly DependencyProperty RulerSeparationVisibilityProperty;

        public static readonly DependencyProperty ForceRulerResetProperty;

        #endregion Rulers

        #region PaperMargin

        /// <summary>
        /// This is static readonly with no initializer, so it can be assigned only in a static
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty PaperMarginBorderStyleProperty;

        public static readonly DependencyProperty PaperMarginBorderTopMarginProperty;

        public static readonly DependencyProperty PaperMarginBorderBottomMarginProperty;

        public static readonly DependencyProperty PaperMarginBorderLeftMarginProperty;

        public static readonly DependencyProperty PaperMarginBorderRightMarginProperty;

        public static readonly DependencyProperty ShowPaperMarginBorderProperty;

        public static readonly DependencyProperty PaperMarginOnChildrenProperty;

        #endregion PaperMargin

        #region Folding

        /// <summary>
        /// This is static readonly with no initializer, so it can be assigned only in a static
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty FoldingBoxProperty;

        public static readonly DependencyProperty FoldingBrushProperty;

        public static readonly DependencyProperty FoldingBorderThicknessProperty;

        public static readonly DependencyProperty FoldingBoxOnChildrenProperty;

        public static readonly DependencyProperty HideFoldingBoxProperty;

        public static readonly DependencyProperty FoldingBoxOpacityProperty;

        #endregion Folding

        #region Tracker

        /// <summary>
        /// This is static readonly with no initializer, so it can be assigned only in a static
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty TrackerEnabledProperty;

        public static readonly DependencyProperty OuterTrackerStyleProperty;

        public static readonly DependencyProperty InnerTrackerStyleProperty;

        public static readonly DependencyProperty TrackerAllowDragCursorProperty;

        public static readonly DependencyProperty TrackerActualDragCursorProperty;

        public static readonly DependencyProperty TrackerWidthProperty;

        public static readonly DependencyProperty TrackerHeightProperty;

        public static readonly DependencyProperty TrackerTopProperty;

        public static readonly DependencyProperty TrackerLeftProperty;

        public static readonly DependencyProperty TrackerMinWidthProperty;

        public static readonly DependencyProperty TrackerMinHeightProperty;

        public static readonly DependencyProperty TrackerPositionChangedProperty;

        #endregion Tracker

        #region Fitting

        /// <summary>
        /// This is static readonly with no initializer, so it can be assigned only in a static
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty RollFittedOnPreviewProperty;

        public static readonly DependencyProperty PrinterFittedOnPreviewProperty;

        public static readonly DependencyProperty ScreenFittedOnPreviewProperty;

        public static readonly DependencyProperty ElementFittedOnPreviewProperty;

        public static readonly DependencyProperty ElementFittedOnPreviewReferenceProperty;

        public static readonly DependencyProperty AvoidApplyingFitToModesProperty;

        #endregion Fitting

        #region Others

        /// <summary>
        /// This is static readonly with no initializer, so it can be assigned only in a static
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty WarningImageVisibilityProperty;

        public static readonly DependencyProperty WarningImageImageSourceProperty;

        public static readonly DependencyProperty AreaSelectionBrushProperty;

        public static readonly DependencyProperty AreaSelectionCommandProperty;

        public static readonly DependencyProperty AreaSelectionsProperty;

        public static readonly DependencyProperty SelectedAreaSelectionProperty;

        public static readonly DependencyProperty BringSelectedAreaSelectionIntoViewProperty;

        public static readonly DependencyProperty AreaSelectionEnabledProperty;

        public static readonly DependencyProperty CursorPositionProperty;

        public static readonly DependencyProperty ContentWidthProperty;

        public static readonly DependencyProperty ContentHeightProperty;

        public static readonly DependencyProperty InitialViewZoomModeProperty;

        public static readonly DependencyProperty RequestHighResolutionCacheClearProperty;

        public static readonly DependencyProperty KeyMoveSpeedProperty;

        public static readonly DependencyProperty MultiplierKeyMoveSpeedProperty;

        public static readonly DependencyProperty SwitchToInteractiveToolOnDoubleClickProperty;

        public static readonly DependencyProperty HighResolutionRequestCommandProperty;

        public static readonly DependencyProperty HighResolutionRequestCommandTargetProperty;

        public static readonly DependencyProperty MoveStartedCommandProperty;

        public static readonly DependencyProperty MoveFinishedCommandProperty;

        #endregion Others

        #endregion Dependency properties

        #region Wrappers

        public double PaperMarginBorderLeftMargin
        {
            get { return (double)GetValue(PaperMarginBorderLeftMarginProperty); }
            set { SetValue(PaperMarginBorderLeftMarginProperty, value); }
        }

        public double PaperMarginBorderRightMargin
        {
            get { return (double)GetValue(PaperMarginBorderRightMarginProperty); }
            set { SetValue(PaperMarginBorderRightMarginProperty, value); }
        }

        public bool ShowPaperMarginBorder
        {
            get { return (bool)GetValue(ShowPaperMarginBorderProperty); }
            set { SetValue(ShowPaperMarginBorderProperty, value); }
        }

        public bool PaperMarginOnChildren
        {
            get { return (bool)GetValue(PaperMarginOnChildrenProperty); }
            set { SetValue(PaperMarginOnChildrenProperty, value); }
        }

        public Rect FoldingBox
        {
            get { return (Rect)GetValue(FoldingBoxProperty); }
            set { SetValue(FoldingBoxProperty, value); }
        }

        public Brush FoldingBrush
        {
            get { return (Brush)GetValue(FoldingBrushProperty); }
            set { SetValue(FoldingBrushProperty, value); }
        }

        public double FoldingBorderThickness
        {
            get { return (double)GetValue(FoldingBorderThicknessProperty); }
            set { SetValue(FoldingBorderThicknessProperty, value); }
        }

        public bool FoldingBoxOnChildren
        {
            get { return (bool)GetValue(FoldingBoxOnChildrenProperty); }
            set { SetValue(FoldingBoxOnChildrenProperty, value); }
        }

        public bool HideFoldingBox
        {
            get { return (bool)GetValue(HideFoldingBoxProperty); }
            set { SetValue(HideFoldingBoxProperty, value); }
        }

        public double FoldingBoxOpacity
        {
            get { return (double)GetValue(FoldingBoxOpacityProperty); }
            set { SetValue(FoldingBoxOpacityProperty, value); }
        }

        public bool TrackerEnabled
        {
            get { return (bool)GetValue(TrackerEnabledProperty); }
            set { SetValue(TrackerEnabledProperty, value); }
        }

        public Style OuterTrackerStyle
        {
            get { return (Style)GetValue(OuterTrackerStyleProperty); }
            set { SetValue(OuterTrackerStyleProperty, value); }
        }

        public Style InnerTrackerStyle
        {
            get { return (Style)GetValue(InnerTrackerStyleProperty); }
            set { SetValue(InnerTrackerStyleProperty, value); }
        }

        public Cursor TrackerAllowDragCursor
        {
            get { return (Cursor)GetValue(TrackerAllowDragCursorProperty); }
            set { SetValue(TrackerAllowDragCursorProperty, value); }
        }

        public Cursor TrackerActualDragCursor
        {
            get { return (Cursor)GetValue(TrackerActualDragCursorProperty); }
            set { SetValue(TrackerActualDragCursorProperty, value); }
        }

        public double TrackerWidth
        {
            get { return (double)GetValue(TrackerWidthProperty); }
            set { SetValue(TrackerWidthProperty, value); }
        }

        public double TrackerHeight
        {
            get { return (double)GetValue(TrackerHeightProperty); }
            set { SetValue(TrackerHeightProperty, value); }
        }

        public double TrackerTop
        {
            get { return (double)GetValue(TrackerTopProperty); }
            set { SetValue(TrackerTopProperty, value); }
        }

        public double TrackerLeft
        {
            get { return (double)GetValue(TrackerLeftProperty); }
            set { SetValue(TrackerLeftProperty, value); }
        }

        public double TrackerMinWidth
        {
            get { return (double)GetValue(TrackerMinWidthProperty); }
            set { SetValue(TrackerMinWidthProperty, value); }
        }

        public double TrackerMinHeight
        {
            get { return (double)GetValue(TrackerMinHeightProperty); }
            set { SetValue(TrackerMinHeightProperty, value); }
        }

        public bool TrackerPositionChanged
        {
            get { return (bool)GetValue(TrackerPositionChangedProperty); }
            set { SetValue(TrackerPositionChangedProperty, value); }
        }

        public bool RollFittedOnPreview
        {
            get { return (bool)GetValue(RollFittedOnPreviewProperty); }
            set { SetValue(RollFittedOnPreviewProperty, value); }
        }

        public bool PrinterFittedOnPreview
        {
            get { return (bool)GetValue(PrinterFittedOnPreviewProperty); }
            set { SetValue(PrinterFittedOnPreviewProperty, value); }
        }

        public bool ScreenFittedOnPreview
        {
            get { return (bool)GetValue(ScreenFittedOnPreviewProperty); }
            set { SetValue(ScreenFittedOnPreviewProperty, value); }
        }

        public bool ElementFittedOnPreview
        {
            get { return (bool)GetValue(ElementFittedOnPreviewProperty); }
            set { SetValue(ElementFittedOnPreviewProperty, value); }
        }

        public object ElementFittedOnPreviewReference
        {
            get { return (object)GetValue(ElementFittedOnPreviewReferenceProperty); }
            set { SetValue(ElementFittedOnPreviewReferenceProperty, value); }
        }

        public bool AvoidApplyingFitToModes
        {
            get { return (bool)GetValue(AvoidApplyingFitToModesProperty); }
            set { SetValue(AvoidApplyingFitToModesProperty, value); }
        }

        public Visibility WarningImageVisibility
        {
            get { return (Visibility)GetValue(WarningImageVisibilityProperty); }
            set { SetValue(WarningImageVisibilityProperty, value); }
        }

        public ImageSource WarningImageImageSource
        {
            get { return (ImageSource)GetValue(WarningImageImageSourceProperty); }
            set { SetValue(WarningImageImageSourceProperty, value); }
        }

        public Brush AreaSelectionBrush
        {
            get { return (Brush)GetValue(AreaSelectionBrushProperty); }
            set { SetValue(AreaSelectionBrushProperty, value); }
        }

        public ICommand AreaSelectionCommand
        {
            get { return (ICommand)GetValue(AreaSelectionCommandProperty); }
            set { SetValue(AreaSelectionCommandProperty, value); }
        }

        public IEnumerable AreaSelections
        {
            get { return (IEnumerable)GetValue(AreaSelectionsProperty); }
            set { SetValue(AreaSelectionsProperty, value); }
        }

        public object SelectedAreaSelection
        {
            get { return (object)GetValue(SelectedAreaSelectionProperty); }
            set { SetValue(SelectedAreaSelectionProperty, value); }
        }

        public bool BringSelectedAreaSelectionIntoView
        {
            get { return (bool)GetValue(BringSelectedAreaSelectionIntoViewProperty); }
            set { SetValue(BringSelectedAreaSelectionIntoViewProperty, value); }
        }

        public bool AreaSelectionEnabled
        {
            get { return (bool)GetValue(AreaSelectionEnabledProperty); }
            set { SetValue(AreaSelectionEnabledProperty, value); }
        }

        public Point CursorPosition
        {
            get { return (Point)GetValue(CursorPositionProperty); }
            set { SetValue(CursorPositionProperty, value); }
        }

        public double ContentWidth
        {
            get { return (double)GetValue(ContentWidthProperty); }
            set { SetValue(ContentWidthProperty, value); }
        }

        public double ContentHeight
        {
            get { return (double)GetValue(ContentHeightProperty); }
            set { SetValue(ContentHeightProperty, value); }
        }

        public NewPreviewControlZoomMode InitialViewZoomMode
        {
            get { return (NewPreviewControlZoomMode)GetValue(InitialViewZoomModeProperty); }
            set { SetValue(InitialViewZoomModeProperty, value); }
        }

        public bool RequestHighResolutionCacheClear
        {
            get { return (bool)GetValue(RequestHighResolutionCacheClearProperty); }
            set { SetValue(RequestHighResolutionCacheClearProperty, value); }
        }

        public double KeyMoveSpeed
        {
            get { return (double)GetValue(KeyMoveSpeedProperty); }
            set { SetValue(KeyMoveSpeedProperty, value); }
        }

        public double MultiplierKeyMoveSpeed
        {
            get { return (double)GetValue(MultiplierKeyMoveSpeedProperty); }
            set { SetValue(MultiplierKeyMoveSpeedProperty, value); }
        }

        public bool SwitchToInteractiveToolOnDoubleClick
        {
            get { return (bool)GetValue(SwitchToInteractiveToolOnDoubleClickProperty); }
            set { SetValue(SwitchToInteractiveToolOnDoubleClickProperty, value); }
        }

        public ICommand HighResolutionRequestCommand
        {
            get { return (ICommand)GetValue(HighResolutionRequestCommandProperty); }
            set { SetValue(HighResolutionRequestCommandProperty, value); }
        }

        public IInputElement HighResolutionRequestCommandTarget
        {
            get { return (IInputElement)GetValue(HighResolutionRequestCommandTargetProperty); }
            set { SetValue(HighResolutionRequestCommandTargetProperty, value); }
        }

        public ICommand MoveStartedCommand
        {
            get { return (ICommand)GetValue(MoveStartedCommandProperty); }
            set { SetValue(MoveStartedCommandProperty, value); }
        }

        public ICommand MoveFinishedCommand
        {
            get { return (ICommand)GetValue(MoveFinishedCommandProperty); }
            set { SetValue(MoveFinishedCommandProperty, value); }
        }

        #endregion Wrappers

        #region Behaviour

        /// <summary>
        /// The settings of the inner zoom and pan host; each mirrors this control's
        /// ExtendedZoomAndPan-prefixed property of the same name.
        /// </summary>
        private static readonly string[] ZoomAndPanSettings =
        {
            "PreviewScrollWheelSpeed", "ScaleToFitHorizontally", "ScaleToFitVertically", "PercentualZoomStep", "PercentualZoomSteps", "ZoomPercentage",
            "ContentVerticalAlignment", "ContentHorizontalAlignment", "ScrollViewerStyle", "ZoomAndPanControlStyle", "ZoomRectangleFill", "ContentOffsetX",
            "ContentOffsetY", "ContentScale", "ContentViewportWidth", "ContentViewportHeight", "ContentRotation", "ActivePreviewTool", "NoToolCursor",
            "AllowPanningCursor", "ActualPanningCursor", "AllowZoomCursor", "AllowZoomInCursor", "AllowZoomOutCursor", "AreaSelectionCursor",
            "OuterBorderStyle", "InnerBorderStyle", "DisableDirectionalZoomAndPageMovementKeys"
        };

        /// <summary>
        /// The high-resolution request runs once the view has stayed still for this long.
        /// </summary>
        private readonly DispatcherTimer m_highResolutionRequestTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };

        public NewPreviewControl()
        {
            m_paperMarginBorders = new Dictionary<Border, BasePreviewControl>();
            m_foldingBorders = new Dictionary<Border, BasePreviewControl>();
            m_areaSelectionsTrackingList = new List<BasePreviewControl>();
            m_highResolutionRequestTimer.Tick += (sender, e) =>
            {
                m_highResolutionRequestTimer.Stop();
                ExecuteHighResolutionRequestCommand();
            };
            Focusable = true;
            Loaded += (sender, e) => ApplyInitialViewZoomMode();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            m_extendedZoomAndPan = GetTemplateChild("PART_ExtendedZoomAndPan") as ExtendedZoomAndPan;
            m_previewCanvas = GetTemplateChild("PART_PreviewCanvas") as Canvas;
            m_printerImage = GetTemplateChild("PART_PrinterImage") as Grid;
            m_printerPlatenGrooveBorder = GetTemplateChild("PART_PrinterPlatenGroove") as Border;
            m_basePreviewControl = GetTemplateChild("PART_BasePreviewControl") as BasePreviewControl;
            m_topRuler = GetTemplateChild("PART_TopRuler") as Ruler;
            m_topRulerScrollViewer = GetTemplateChild("PART_TopRulerScrollViewer") as ScrollViewer;
            m_leftRuler = GetTemplateChild("PART_LeftRuler") as Ruler;
            m_leftRulerScrollViewer = GetTemplateChild("PART_LeftRulerScrollViewer") as ScrollViewer;
            m_paperMarginCanvas = GetTemplateChild("PART_PaperMarginCanvas") as Canvas;
            m_foldingCanvas = GetTemplateChild("PART_FoldingCanvas") as Canvas;
            m_previewTracker = GetTemplateChild("PART_PreviewTracker") as Canvas;
            m_previewTrackerOuterObject = GetTemplateChild("PART_PreviewTrackerOuterObject") as Thumb;
            m_previewTrackerObject = GetTemplateChild("PART_PreviewTrackerObject") as Thumb;
            if (m_extendedZoomAndPan == null || m_previewCanvas == null || m_basePreviewControl == null)
            {
                return;
            }

            foreach (string name in ZoomAndPanSettings)
            {
                var target = (DependencyProperty)typeof(ExtendedZoomAndPan).GetField(name + "Property").GetValue(null);
                m_extendedZoomAndPan.SetBinding(target, new Binding("ExtendedZoomAndPan" + name) { Source = this, Mode = BindingMode.TwoWay });
            }

            m_extendedZoomAndPan.SetBinding(StyleProperty, new Binding("ExtendedZoomAndPanStyle") { Source = this });
            m_previewCanvas.PreviewMouseLeftButtonDown += PreviewCanvasMouseLeftButtonDown;
            m_previewCanvas.MouseMove += PreviewCanvasMouseMove;
            m_previewCanvas.MouseLeftButtonUp += PreviewCanvasMouseLeftButtonUp;
            m_previewCanvas.SizeChanged += (sender, e) => ApplyFitModes();
            m_basePreviewControl.HierarchicalItemSelected += BasePreviewControlSelected;
            m_basePreviewControl.SizeChanged += (sender, e) => UpdatePrinter();
            if (m_previewTrackerOuterObject != null && m_previewTrackerObject != null)
            {
                m_previewTrackerOuterObject.DragDelta += (sender, e) => MoveTracker(e.HorizontalChange, e.VerticalChange, 0, 0);
                m_previewTrackerObject.DragDelta += (sender, e) => MoveTracker(0, 0, e.HorizontalChange, e.VerticalChange);
            }

            ApplyBindings(m_basePreviewControl, BasePreviewControlRootItem);
            UpdateAreaSelections();
            UpdatePrinter();
            UpdateTracker();
        }

        private IEnumerable<BasePreviewControl> AllPreviewControls(BasePreviewControl control)
        {
            return control == null ? Enumerable.Empty<BasePreviewControl>() : new[] { control }.Concat(control.ChildControls.SelectMany(AllPreviewControls));
        }

        private static DependencyProperty TargetProperty(string name)
        {
            FieldInfo field = typeof(BasePreviewControl).GetField((name == "ChildrenImage" ? "ChildrenImageSource" : name) + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            return field == null ? null : (DependencyProperty)field.GetValue(null);
        }

        private IValueConverter ConverterFor(string name)
        {
            name = name == "TextHorizontalMargin" || name == "TextVerticalMargin" ? "TextMargin" : name == "TextMainRotation" ? "TextRotation" : name == "TextRotation" ? string.Empty : name;
            FieldInfo field = typeof(NewPreviewControl).GetField("BasePreviewControl" + name + "ConverterProperty");
            return field == null ? null : (IValueConverter)GetValue((DependencyProperty)field.GetValue(null));
        }

        /// <summary>
        /// Binds each property of the preview control whose path is given to that path on the
        /// item, hands on the settings common to all controls, and builds a child control per item
        /// of its Items.
        /// </summary>
        private void ApplyBindings(BasePreviewControl control, object item)
        {
            control.ChildrenCollectionChanged -= BasePreviewControlChildrenChanged;
            control.InteractionEvent -= BasePreviewControlInteraction;
            control.LayoutChanged -= BasePreviewControlLayoutChanged;
            control.DataContext = item;
            foreach (FieldInfo field in typeof(NewPreviewControl).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.Name.StartsWith("BasePreviewControl", StringComparison.Ordinal) && f.Name.EndsWith("PathProperty", StringComparison.Ordinal)))
            {
                DependencyProperty target = TargetProperty(field.Name.Substring(18, field.Name.Length - 30));
                string path = (string)GetValue((DependencyProperty)field.GetValue(null));
                if (target == null)
                {
                    continue;
                }

                if (item == null || string.IsNullOrEmpty(path))
                {
                    BindingOperations.ClearBinding(control, target);
                }
                else
                {
                    control.SetBinding(target, new Binding(path) { Source = item, Converter = ConverterFor(field.Name.Substring(18, field.Name.Length - 30)) });
                }
            }

            control.Style = BasePreviewControlStyle;
            control.IsInteractionEnabled = BasePreviewControlIsInteractionEnabled;
            control.AllowDragCursor = BasePreviewControlAllowDragCursor;
            control.ActualDragCursor = BasePreviewControlActualDragCursor;
            control.ShowTextBorder = BasePreviewControlShowTextBorders;
            control.AllowOffCenteredTexts = BasePreviewControlAllowOffCenteredTexts;
            control.ChildrenCollectionChanged += BasePreviewControlChildrenChanged;
            control.InteractionEvent += BasePreviewControlInteraction;
            control.LayoutChanged += BasePreviewControlLayoutChanged;
            if (!m_areaSelectionsTrackingList.Contains(control))
            {
                BuildChildren(control);
            }
        }

        /// <summary>
        /// The settings handed on to every preview control are applied again when they change.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == BasePreviewControlIsInteractionEnabledProperty || e.Property == BasePreviewControlAllowDragCursorProperty || e.Property == BasePreviewControlActualDragCursorProperty
                || e.Property == BasePreviewControlShowTextBordersProperty || e.Property == BasePreviewControlAllowOffCenteredTextsProperty || e.Property == BasePreviewControlStyleProperty)
            {
                RebindAll();
            }
        }

        private void BuildChildren(BasePreviewControl control)
        {
            foreach (BasePreviewControl child in control.ChildControls.Except(m_areaSelectionsTrackingList).ToList())
            {
                control.Children.Remove(child);
            }

            if (control.Items != null)
            {
                foreach (object item in control.Items)
                {
                    var child = new BasePreviewControl();
                    control.Children.Add(child);
                    ApplyBindings(child, item);
                }
            }

            UpdateDecorations();
        }

        private void BasePreviewControlChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildChildren((BasePreviewControl)sender);
        }

        private void BasePreviewControlLayoutChanged(object sender, EventArgs e)
        {
            UpdateDecorations();
        }

        private void RebindAll()
        {
            if (m_basePreviewControl != null)
            {
                ApplyBindings(m_basePreviewControl, BasePreviewControlRootItem);
                UpdateAreaSelections();
            }
        }

        /// <summary>
        /// A click on a control selects it (an area selection becomes SelectedAreaSelection) and
        /// deselects the one selected before.
        /// </summary>
        private void BasePreviewControlSelected(object sender, EventArgs e)
        {
            var control = sender as BasePreviewControl;
            if (control == null)
            {
                return;
            }

            if (m_selectedBasePreviewControl != null && m_selectedBasePreviewControl != control)
            {
                m_selectedBasePreviewControl.SetCurrentValue(BasePreviewControl.IsSelectedProperty, false);
            }

            m_selectedBasePreviewControl = control;
            if (m_areaSelectionsTrackingList.Contains(control))
            {
                SetCurrentValue(SelectedAreaSelectionProperty, control.DataContext);
            }
        }

        /// <summary>
        /// A control moved by the mouse runs MoveStartedCommand with its item, then
        /// MoveFinishedCommand with the item and the horizontal and vertical change in pixels.
        /// </summary>
        private void BasePreviewControlInteraction(object sender, BasePreviewControlInteractionEventArgs e)
        {
            if (e.InteractionType != BasePreviewControlGroupInteractionType.Movement)
            {
                return;
            }

            m_selectedBasePreviewControl = (BasePreviewControl)sender;
            m_interactingWithPreview = !e.IsFinished;
            if (!e.IsFinished)
            {
                StartMove();
            }
            else
            {
                m_cumulativeHorizontalMovement = e.HorizontalChange;
                m_cumulativeVerticalMovement = e.VerticalChange;
                FinishMove();
            }
        }

        private void StartMove()
        {
            m_moveStarted = true;
            m_cumulativeHorizontalMovement = 0;
            m_cumulativeVerticalMovement = 0;
            ExecuteCommand(MoveStartedCommand, m_selectedBasePreviewControl.DataContext);
        }

        private void FinishMove()
        {
            m_moveStarted = false;
            ExecuteCommand(MoveFinishedCommand, new[] { m_selectedBasePreviewControl.DataContext, m_cumulativeHorizontalMovement, m_cumulativeVerticalMovement });
        }

        private static void ExecuteCommand(ICommand command, object parameter)
        {
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        /// <summary>
        /// The arrow keys move the selected control by KeyMoveSpeed, or MultiplierKeyMoveSpeed
        /// with Ctrl; releasing the key finishes the move.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            BasePreviewControl control = m_selectedBasePreviewControl;
            BasePreviewControlMoveDirection? direction = e.Key == Key.Left ? BasePreviewControlMoveDirection.Left : e.Key == Key.Right ? BasePreviewControlMoveDirection.Right : e.Key == Key.Up ? BasePreviewControlMoveDirection.Up : e.Key == Key.Down ? BasePreviewControlMoveDirection.Down : (BasePreviewControlMoveDirection?)null;
            if (e.Handled || direction == null || control == null || !control.IsSelected || !control.IsInteractionEnabled || control.IgnoredForUserInteraction)
            {
                return;
            }

            if (!m_moveStarted)
            {
                StartMove();
            }

            double distance = Keyboard.Modifiers == ModifierKeys.Control ? MultiplierKeyMoveSpeed : KeyMoveSpeed;
            double horizontal = direction == BasePreviewControlMoveDirection.Left ? -distance : direction == BasePreviewControlMoveDirection.Right ? distance : 0;
            double vertical = direction == BasePreviewControlMoveDirection.Up ? -distance : direction == BasePreviewControlMoveDirection.Down ? distance : 0;
            control.MoveBy(horizontal, vertical);
            m_cumulativeHorizontalMovement += horizontal;
            m_cumulativeVerticalMovement += vertical;
            e.Handled = true;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (m_moveStarted && !m_interactingWithPreview && (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down))
            {
                FinishMove();
                e.Handled = true;
            }
        }

        private Point ToRoot(MouseEventArgs e)
        {
            return e.GetPosition(m_basePreviewControl);
        }

        private void PreviewCanvasMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Focus();
            if (e.ClickCount == 2 && SwitchToInteractiveToolOnDoubleClick)
            {
                SetCurrentValue(ExtendedZoomAndPanActivePreviewToolProperty, PreviewTool.InteractiveContent);
                return;
            }

            if (!AreaSelectionEnabled || ExtendedZoomAndPanActivePreviewTool != PreviewTool.AreaSelection)
            {
                return;
            }

            m_areasSelectionBoundariesSource = AllPreviewControls(m_basePreviewControl).FirstOrDefault(c => c.IsAreaSelectionsBoundariesSource) ?? m_basePreviewControl;
            Point origin = m_areasSelectionBoundariesSource.TranslatePoint(new Point(), m_basePreviewControl);
            m_areaSelectionBoundaries = new Rect(origin, m_areasSelectionBoundariesSource.RenderSize);
            m_areaSelectionStartPoint = ToRoot(e);
            if (!m_areaSelectionBoundaries.Contains(m_areaSelectionStartPoint))
            {
                return;
            }

            m_areaSelectionInProgress = true;
            m_areaSelectionBeingDrawnRectangle = new Rectangle { Fill = AreaSelectionBrush, Stroke = Brushes.Gray, StrokeDashArray = new DoubleCollection { 4, 2 }, IsHitTestVisible = false };
            Panel.SetZIndex(m_areaSelectionBeingDrawnRectangle, HugeZIndex);
            m_basePreviewControl.Children.Add(m_areaSelectionBeingDrawnRectangle);
            m_previewCanvas.CaptureMouse();
            e.Handled = true;
        }

        private Rect DrawnArea(MouseEventArgs e)
        {
            Point point = ToRoot(e);
            point.X = Math.Min(Math.Max(point.X, m_areaSelectionBoundaries.Left), m_areaSelectionBoundaries.Right);
            point.Y = Math.Min(Math.Max(point.Y, m_areaSelectionBoundaries.Top), m_areaSelectionBoundaries.Bottom);
            return new Rect(m_areaSelectionStartPoint, point);
        }

        private void PreviewCanvasMouseMove(object sender, MouseEventArgs e)
        {
            SetCurrentValue(CursorPositionProperty, ToRoot(e));
            if (m_areaSelectionInProgress)
            {
                Rect area = DrawnArea(e);
                Canvas.SetLeft(m_areaSelectionBeingDrawnRectangle, area.X);
                Canvas.SetTop(m_areaSelectionBeingDrawnRectangle, area.Y);
                m_areaSelectionBeingDrawnRectangle.Width = area.Width;
                m_areaSelectionBeingDrawnRectangle.Height = area.Height;
            }
        }

        /// <summary>
        /// Ends a drawn area selection: AreaSelectionCommand gets the area relative to the
        /// boundaries source, in pixels.
        /// </summary>
        private void PreviewCanvasMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!m_areaSelectionInProgress)
            {
                return;
            }

            m_areaSelectionInProgress = false;
            m_previewCanvas.ReleaseMouseCapture();
            m_basePreviewControl.Children.Remove(m_areaSelectionBeingDrawnRectangle);
            Rect area = DrawnArea(e);
            area.Offset(-m_areaSelectionBoundaries.X, -m_areaSelectionBoundaries.Y);
            if (area.Width > 0 && area.Height > 0)
            {
                ExecuteCommand(AreaSelectionCommand, area);
            }
        }

        /// <summary>
        /// Each item of AreaSelections is shown as a preview control on the root item, bound like
        /// the others.
        /// </summary>
        private void UpdateAreaSelections()
        {
            if (m_basePreviewControl == null)
            {
                return;
            }

            foreach (BasePreviewControl control in m_areaSelectionsTrackingList)
            {
                m_basePreviewControl.Children.Remove(control);
            }

            m_areaSelectionsTrackingList.Clear();
            if (AreaSelections != null)
            {
                foreach (object item in AreaSelections)
                {
                    var control = new BasePreviewControl { Background = AreaSelectionBrush };
                    Panel.SetZIndex(control, HugeZIndex);
                    m_areaSelectionsTrackingList.Add(control);
                    m_basePreviewControl.Children.Add(control);
                    ApplyBindings(control, item);
                }
            }

            SelectAreaSelection();
        }

        private void AreaSelectionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateAreaSelections();
        }

        private void SelectAreaSelection()
        {
            m_selectedAreaSelection = null;
            foreach (BasePreviewControl control in m_areaSelectionsTrackingList)
            {
                control.SetCurrentValue(BasePreviewControl.IsSelectedProperty, SelectedAreaSelection != null && Equals(control.DataContext, SelectedAreaSelection));
                if (control.IsSelected)
                {
                    m_selectedAreaSelection = control;
                }
            }

            if (m_selectedAreaSelection != null && BringSelectedAreaSelectionIntoView)
            {
                m_selectedAreaSelection.BringIntoView();
            }
        }

        /// <summary>
        /// Sizes the printer image and puts the root item right under it, on the platen as
        /// RootItemPositionOnPrinter says; the content size follows.
        /// </summary>
        private void UpdatePrinter()
        {
            if (m_basePreviewControl == null || m_previewCanvas == null)
            {
                return;
            }

            bool showPrinter = !HidePrinter && m_printerImage != null;
            double rootWidth = m_basePreviewControl.ActualWidth, rootHeight = m_basePreviewControl.ActualHeight, left = 0, top = 0;
            if (showPrinter)
            {
                double platenLeft = (PrinterWidth - PrinterPlatenWidth) / 2;
                left = platenLeft + (RootItemPositionOnPrinter == HorizontalAlignment.Right ? PrinterPlatenWidth - rootWidth : RootItemPositionOnPrinter == HorizontalAlignment.Left ? 0 : (PrinterPlatenWidth - rootWidth) / 2);
                top = PrinterHeight;
            }

            // A root item wider than the platen may stick out left of the printer: all moves right.
            double shift = Math.Max(0, -left);
            if (m_printerImage != null)
            {
                m_printerImage.Visibility = showPrinter ? Visibility.Visible : Visibility.Collapsed;
                m_printerImage.Width = PrinterWidth;
                m_printerImage.Height = PrinterHeight;
                Canvas.SetLeft(m_printerImage, shift);
            }

            if (m_printerPlatenGrooveBorder != null)
            {
                m_printerPlatenGrooveBorder.Width = PrinterPlatenWidth;
            }

            Canvas.SetLeft(m_basePreviewControl, left + shift);
            Canvas.SetTop(m_basePreviewControl, top);
            SetCurrentValue(ContentWidthProperty, Math.Max(showPrinter ? PrinterWidth + shift : 0, left + shift + rootWidth));
            SetCurrentValue(ContentHeightProperty, top + rootHeight);
            m_previewCanvas.Width = ContentWidth;
            m_previewCanvas.Height = ContentHeight;
            UpdateRulers();
            UpdateDecorations();
            UpdateTracker();
        }

        /// <summary>
        /// The rulers count from the root item's corner, at the current zoom, and scroll with the
        /// view.
        /// </summary>
        private void UpdateRulers()
        {
            if (m_topRuler == null || m_leftRuler == null || m_topRulerScrollViewer == null || m_leftRulerScrollViewer == null || m_basePreviewControl == null)
            {
                return;
            }

            Visibility visibility = HideRulers ? Visibility.Collapsed : Visibility.Visible;
            m_topRulerScrollViewer.Visibility = visibility;
            m_leftRulerScrollViewer.Visibility = visibility;
            double scale = ExtendedZoomAndPanContentScale;
            double left = Canvas.GetLeft(m_basePreviewControl), top = Canvas.GetTop(m_basePreviewControl);
            m_topRuler.Zoom = scale;
            m_leftRuler.Zoom = scale;
            m_topRuler.Origin = double.IsNaN(left) ? 0 : left;
            m_leftRuler.Origin = double.IsNaN(top) ? 0 : top;
            m_topRuler.Width = (ContentWidth + ExtendedZoomAndPanContentViewportWidth) * scale;
            m_leftRuler.Height = (ContentHeight + ExtendedZoomAndPanContentViewportHeight) * scale;
            m_topRulerScrollViewer.ScrollToHorizontalOffset(ExtendedZoomAndPanContentOffsetX * scale);
            m_leftRulerScrollViewer.ScrollToVerticalOffset(ExtendedZoomAndPanContentOffsetY * scale);
        }

        /// <summary>
        /// Draws the paper margin borders and the folding boxes over the root item, or over each
        /// of its children when asked to.
        /// </summary>
        private void UpdateDecorations()
        {
            if (m_basePreviewControl == null || m_previewCanvas == null)
            {
                return;
            }

            IList<BasePreviewControl> marginTargets = PaperMarginOnChildren ? m_basePreviewControl.ChildControls.Except(m_areaSelectionsTrackingList).ToList() : new List<BasePreviewControl> { m_basePreviewControl };
            IList<BasePreviewControl> foldingTargets = FoldingBoxOnChildren ? m_basePreviewControl.ChildControls.Except(m_areaSelectionsTrackingList).ToList() : new List<BasePreviewControl> { m_basePreviewControl };
            if (m_paperMarginCanvas != null)
            {
                m_paperMarginCanvas.Children.Clear();
                m_paperMarginBorders.Clear();
                foreach (BasePreviewControl target in ShowPaperMarginBorder ? marginTargets : new List<BasePreviewControl>())
                {
                    Rect bounds = BoundsOf(target);
                    var border = PaperMarginBorderStyle != null ? new Border { Style = PaperMarginBorderStyle, IsHitTestVisible = false } : new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), IsHitTestVisible = false };
                    Place(m_paperMarginCanvas, border, new Rect(bounds.X + PaperMarginBorderLeftMargin, bounds.Y + PaperMarginBorderTopMargin, Math.Max(0, bounds.Width - PaperMarginBorderLeftMargin - PaperMarginBorderRightMargin), Math.Max(0, bounds.Height - PaperMarginBorderTopMargin - PaperMarginBorderBottomMargin)));
                    m_paperMarginBorders.Add(border, target);
                }
            }

            if (m_foldingCanvas != null)
            {
                m_foldingCanvas.Children.Clear();
                m_foldingBorders.Clear();
                Rect box = FoldingBox;
                foreach (BasePreviewControl target in !HideFoldingBox && box.Width > 0 && box.Height > 0 ? foldingTargets : new List<BasePreviewControl>())
                {
                    Rect bounds = BoundsOf(target);
                    var border = new Border { BorderBrush = FoldingBrush, BorderThickness = new Thickness(FoldingBorderThickness), Opacity = FoldingBoxOpacity, IsHitTestVisible = false };
                    Place(m_foldingCanvas, border, new Rect(bounds.X + box.X, bounds.Y + box.Y, box.Width, box.Height));
                    m_foldingBorders.Add(border, target);
                }
            }
        }

        private Rect BoundsOf(FrameworkElement element)
        {
            return element.IsDescendantOf(m_previewCanvas) ? new Rect(element.TranslatePoint(new Point(), m_previewCanvas), element.RenderSize) : Rect.Empty;
        }

        private static void Place(Canvas canvas, FrameworkElement element, Rect area)
        {
            if (area.IsEmpty)
            {
                return;
            }

            Canvas.SetLeft(element, area.X);
            Canvas.SetTop(element, area.Y);
            element.Width = area.Width;
            element.Height = area.Height;
            canvas.Children.Add(element);
        }

        /// <summary>
        /// The tracker frame (dragged to move it) and its corner handle (dragged to resize it),
        /// in root item pixels.
        /// </summary>
        private void UpdateTracker()
        {
            if (m_previewTracker == null || m_previewTrackerOuterObject == null || m_previewTrackerObject == null || m_basePreviewControl == null)
            {
                return;
            }

            m_previewTracker.Visibility = TrackerEnabled ? Visibility.Visible : Visibility.Collapsed;
            Rect root = BoundsOf(m_basePreviewControl);
            Rect tracker = new Rect((root.IsEmpty ? 0 : root.X) + TrackerLeft, (root.IsEmpty ? 0 : root.Y) + TrackerTop, Math.Max(TrackerMinWidth, TrackerWidth), Math.Max(TrackerMinHeight, TrackerHeight));
            m_previewTrackerOuterObject.Style = OuterTrackerStyle;
            m_previewTrackerObject.Style = InnerTrackerStyle;
            m_previewTrackerOuterObject.Cursor = TrackerActualDragCursor ?? TrackerAllowDragCursor;
            m_previewTracker.Children.Clear();
            Place(m_previewTracker, m_previewTrackerOuterObject, tracker);
            double handle = 8;
            Place(m_previewTracker, m_previewTrackerObject, new Rect(tracker.Right - handle, tracker.Bottom - handle, handle, handle));
        }

        private void MoveTracker(double horizontalChange, double verticalChange, double widthChange, double heightChange)
        {
            SetCurrentValue(TrackerLeftProperty, TrackerLeft + horizontalChange);
            SetCurrentValue(TrackerTopProperty, TrackerTop + verticalChange);
            SetCurrentValue(TrackerWidthProperty, Math.Max(TrackerMinWidth, TrackerWidth + widthChange));
            SetCurrentValue(TrackerHeightProperty, Math.Max(TrackerMinHeight, TrackerHeight + heightChange));
            SetCurrentValue(TrackerPositionChangedProperty, !TrackerPositionChanged);
        }

        /// <summary>
        /// Zooms to the roll (the root item), the printer, the whole screen or the element whose
        /// item is ElementFittedOnPreviewReference, whichever fit mode is on.
        /// </summary>
        private void ApplyFitModes()
        {
            if (AvoidApplyingFitToModes || m_extendedZoomAndPan == null || m_basePreviewControl == null || m_previewCanvas == null)
            {
                return;
            }

            BasePreviewControl element = ElementFittedOnPreview ? AllPreviewControls(m_basePreviewControl).FirstOrDefault(c => c.DataContext != null && Equals(c.DataContext, ElementFittedOnPreviewReference)) : null;
            Rect target = RollFittedOnPreview ? BoundsOf(m_basePreviewControl)
                : PrinterFittedOnPreview && m_printerImage != null && !HidePrinter ? BoundsOf(m_printerImage)
                : ScreenFittedOnPreview ? new Rect(0, 0, ContentWidth, ContentHeight)
                : element != null ? BoundsOf(element) : Rect.Empty;
            if (target.IsEmpty)
            {
                return;
            }

            m_zoomChangedByFitOperation = true;
            m_extendedZoomAndPan.ZoomToRectangle(target);
            m_zoomChangedByFitOperation = false;
        }

        private void ApplyInitialViewZoomMode()
        {
            switch (InitialViewZoomMode)
            {
                case NewPreviewControlZoomMode.FitToPrinter:
                    SetCurrentValue(PrinterFittedOnPreviewProperty, true);
                    break;
                case NewPreviewControlZoomMode.FitToRoll:
                    SetCurrentValue(RollFittedOnPreviewProperty, true);
                    break;
                case NewPreviewControlZoomMode.FitWithin:
                    SetCurrentValue(ScreenFittedOnPreviewProperty, true);
                    break;
                default:
                    SetCurrentValue(ElementFittedOnPreviewProperty, true);
                    break;
            }

            ApplyFitModes();
        }

        /// <summary>
        /// HighResolutionRequestCommand gets the visible area of the root item, in its pixels.
        /// </summary>
        private void ExecuteHighResolutionRequestCommand()
        {
            ICommand command = HighResolutionRequestCommand;
            if (command == null || m_basePreviewControl == null)
            {
                return;
            }

            Rect root = BoundsOf(m_basePreviewControl);
            var visible = new Rect(ExtendedZoomAndPanContentOffsetX - (root.IsEmpty ? 0 : root.X), ExtendedZoomAndPanContentOffsetY - (root.IsEmpty ? 0 : root.Y), ExtendedZoomAndPanContentViewportWidth, ExtendedZoomAndPanContentViewportHeight);
            var routedCommand = command as RoutedCommand;
            if (routedCommand != null)
            {
                if (routedCommand.CanExecute(visible, HighResolutionRequestCommandTarget))
                {
                    routedCommand.Execute(visible, HighResolutionRequestCommandTarget);
                }
            }
            else
            {
                ExecuteCommand(command, visible);
            }
        }

        private void RestartHighResolutionRequest()
        {
            m_highResolutionRequestTimer.Stop();
            m_highResolutionRequestTimer.Start();
        }

        private void HighResolutionRequestCanExecuteChanged(object sender, EventArgs e)
        {
            RestartHighResolutionRequest();
        }

        private static void HighResolutionRequestCommandChangedEventHandler(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NewPreviewControl)d;
            var oldCommand = e.OldValue as ICommand;
            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= control.HighResolutionRequestCanExecuteChanged;
            }

            var newCommand = e.NewValue as ICommand;
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += control.HighResolutionRequestCanExecuteChanged;
                control.RestartHighResolutionRequest();
            }
        }

        private static void BasePreviewControlItemBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).RebindAll();
        }

        private static void BasePreviewControlRootItemPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).RebindAll();
        }

        private static object PreviewScrollWheelSpeedCoerceValueCallback(DependencyObject d, object value)
        {
            return Math.Min(2.0, Math.Max(0.1, (double)value));
        }

        private static object ExtendedZoomAndPanPercentualZoomStepCoerceValueCallback(DependencyObject d, object value)
        {
            return Math.Max(0.1, (double)value);
        }

        private static object ExtendedZoomAndPanContentOffsetYCoerceValueCallback(DependencyObject d, object value)
        {
            return Math.Max(0.0, (double)value);
        }

        /// <summary>
        /// Fitting horizontally and vertically exclude each other.
        /// </summary>
        private static void ExtendedZoomAndPanScaleToFitHorizontallyPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                d.SetCurrentValue(ExtendedZoomAndPanScaleToFitVerticallyProperty, false);
            }
        }

        private static void ExtendedZoomAndPanScaleToFitVerticallyPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                d.SetCurrentValue(ExtendedZoomAndPanScaleToFitHorizontallyProperty, false);
            }
        }

        private static void ZoomPercentageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateRulers();
        }

        /// <summary>
        /// A zoom made by the user, not by a fit mode, turns the fit modes off (manual zoom).
        /// </summary>
        private static void ContentScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NewPreviewControl)d;
            if (!control.m_zoomChangedByFitOperation)
            {
                control.SetCurrentValue(RollFittedOnPreviewProperty, false);
                control.SetCurrentValue(PrinterFittedOnPreviewProperty, false);
                control.SetCurrentValue(ScreenFittedOnPreviewProperty, false);
                control.SetCurrentValue(ElementFittedOnPreviewProperty, false);
            }

            control.UpdateRulers();
            control.RestartHighResolutionRequest();
        }

        private static void ExtendedZoomAndPanContentOffsetXPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateRulers();
            ((NewPreviewControl)d).RestartHighResolutionRequest();
        }

        private static void ExtendedZoomAndPanContentOffsetYPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateRulers();
            ((NewPreviewControl)d).RestartHighResolutionRequest();
        }

        private static void ExtendedZoomAndPanContentViewportWidthPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateRulers();
        }

        private static void ExtendedZoomAndPanContentViewportHeightPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateRulers();
        }

        private static void ExtendedZoomAndPanContentRotationPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateRulers();
        }

        /// <summary>
        /// Another tool cancels an area selection being drawn.
        /// </summary>
        private static void ExtendedZoomAndPanActivePreviewToolPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NewPreviewControl)d;
            if (control.m_areaSelectionInProgress)
            {
                control.m_areaSelectionInProgress = false;
                control.m_previewCanvas.ReleaseMouseCapture();
                control.m_basePreviewControl.Children.Remove(control.m_areaSelectionBeingDrawnRectangle);
            }
        }

        private static void PrinterDimensionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdatePrinter();
        }

        private static void PrinterVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdatePrinter();
        }

        private static void RootItemPositionOnPrinterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdatePrinter();
        }

        private static void RulersVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateRulers();
        }

        private static void ForceRulerResetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                ((NewPreviewControl)d).UpdateRulers();
            }
        }

        private static void PaperMarginBorderMarginChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateDecorations();
        }

        private static void ShowPaperMarginBorderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateDecorations();
        }

        private static void PaperMarginOnChildrenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateDecorations();
        }

        private static void FoldingBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateDecorations();
        }

        private static void FoldingBorderThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateDecorations();
        }

        private static void FoldingBoxOnChildrenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateDecorations();
        }

        private static void HideFoldingBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateDecorations();
        }

        private static void FoldingBoxOpacityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateDecorations();
        }

        private static void TrackerEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateTracker();
        }

        private static void TrackerWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateTracker();
        }

        private static void TrackerHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateTracker();
        }

        private static void TrackerTopChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateTracker();
        }

        private static void TrackerLeftChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateTracker();
        }

        private static void TrackerPositionChangedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).UpdateTracker();
        }

        private static void RollFittedOnPreviewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).ApplyFitModes();
        }

        private static void PrinterFittedOnPreviewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).ApplyFitModes();
        }

        private static void ScreenFittedOnPreviewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).ApplyFitModes();
        }

        private static void ElementFittedOnPreviewReferenceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).ApplyFitModes();
        }

        private static void AreaSelectionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NewPreviewControl)d;
            var oldItems = e.OldValue as INotifyCollectionChanged;
            if (oldItems != null)
            {
                oldItems.CollectionChanged -= control.AreaSelectionsCollectionChanged;
            }

            var newItems = e.NewValue as INotifyCollectionChanged;
            if (newItems != null)
            {
                newItems.CollectionChanged += control.AreaSelectionsCollectionChanged;
            }

            control.UpdateAreaSelections();
        }

        private static void SelectedAreaSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NewPreviewControl)d).SelectAreaSelection();
        }

        private static void InitialViewZoomModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NewPreviewControl)d;
            if (control.IsLoaded)
            {
                control.ApplyInitialViewZoomMode();
            }
        }

        /// <summary>
        /// Each change clears the high-resolution cache of every preview control.
        /// </summary>
        private static void RequestHighResolutionCacheClearChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NewPreviewControl)d;
            foreach (BasePreviewControl preview in control.AllPreviewControls(control.m_basePreviewControl))
            {
                preview.SetCurrentValue(BasePreviewControl.ClearHighResolutionCacheProperty, true);
                preview.SetCurrentValue(BasePreviewControl.ClearHighResolutionCacheProperty, false);
            }
        }

        #endregion Behaviour
    }
}
