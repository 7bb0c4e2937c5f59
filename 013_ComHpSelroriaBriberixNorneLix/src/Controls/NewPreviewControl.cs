using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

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
        public static readonly DependencyProperty ExtendedZoomAndPanPreviewScrollWheelSpeedProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanPreviewScrollWheelSpeed",
                typeof(double),
                typeof(NewPreviewControl),
                new FrameworkPropertyMetadata(0.5, null, PreviewScrollWheelSpeedCoerceValueCallback));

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
        public static readonly DependencyProperty ExtendedZoomAndPanScaleToFitHorizontallyProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanScaleToFitHorizontally",
                typeof(bool),
                typeof(NewPreviewControl),
                new PropertyMetadata(ExtendedZoomAndPanScaleToFitHorizontallyPropertyChangedCallback));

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
        public static readonly DependencyProperty ExtendedZoomAndPanScaleToFitVerticallyProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanScaleToFitVertically",
                typeof(bool),
                typeof(NewPreviewControl),
                new PropertyMetadata(ExtendedZoomAndPanScaleToFitVerticallyPropertyChangedCallback));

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
        public static readonly DependencyProperty ExtendedZoomAndPanPercentualZoomStepProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanPercentualZoomStep",
                typeof(double),
                typeof(NewPreviewControl),
                new PropertyMetadata(10.0, ExtendedZoomAndPanPercentualZoomStepPropertyChangedCallback, ExtendedZoomAndPanPercentualZoomStepCoerceValueCallback));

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
        public static readonly DependencyProperty ExtendedZoomAndPanPercentualZoomStepsProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanPercentualZoomSteps",
                typeof(Collection<double>),
                typeof(NewPreviewControl),
                new PropertyMetadata());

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
        public static readonly DependencyProperty ExtendedZoomAndPanZoomPercentageProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanZoomPercentage",
                typeof(double?),
                typeof(NewPreviewControl),
                new PropertyMetadata(ExtendedZoomAndPanZoomPercentagePropertyChangedCallback));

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

            // ExtendedZoomAndPanZoomPercentagePropertyChangedCallback runs only on a real change.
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
        public static readonly DependencyProperty ExtendedZoomAndPanContentVerticalAlignmentProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanContentVerticalAlignment",
                typeof(VerticalAlignment),
                typeof(NewPreviewControl),
                new PropertyMetadata(VerticalAlignment.Center));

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
        public static readonly DependencyProperty ExtendedZoomAndPanContentHorizontalAlignmentProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanContentHorizontalAlignment",
                typeof(HorizontalAlignment),
                typeof(NewPreviewControl),
                new PropertyMetadata(HorizontalAlignment.Center));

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
        public static readonly DependencyProperty ExtendedZoomAndPanScrollViewerStyleProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanScrollViewerStyle",
                typeof(Style),
                typeof(NewPreviewControl),
                new PropertyMetadata());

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
        public static readonly DependencyProperty ExtendedZoomAndPanZoomAndPanControlStyleProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanZoomAndPanControlStyle",
                typeof(Style),
                typeof(NewPreviewControl),
                new PropertyMetadata());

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
        public static readonly DependencyProperty ExtendedZoomAndPanStyleProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanStyle", typeof(Style), typeof(NewPreviewControl), new PropertyMetadata());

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
        public static readonly DependencyProperty ExtendedZoomAndPanZoomRectangleFillProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanZoomRectangleFill",
                typeof(Brush),
                typeof(NewPreviewControl),
                new PropertyMetadata());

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
        public static readonly DependencyProperty ExtendedZoomAndPanContentOffsetXProperty =
            DependencyProperty.Register("ExtendedZoomAndPanContentOffsetX",
                typeof(double),
                typeof(NewPreviewControl),
                new PropertyMetadata(0.0, ExtendedZoomAndPanContentOffsetXPropertyChangedCallback));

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
        public static readonly DependencyProperty ExtendedZoomAndPanContentOffsetYProperty =
            DependencyProperty.Register("ExtendedZoomAndPanContentOffsetY",
                typeof(double),
                typeof(NewPreviewControl),
                new PropertyMetadata(0.0, ExtendedZoomAndPanContentOffsetYPropertyChangedCallback, ExtendedZoomAndPanContentOffsetYCoerceValueCallback));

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
        public static readonly DependencyProperty ExtendedZoomAndPanContentScaleProperty =
            DependencyProperty.Register("ExtendedZoomAndPanContentScale",
                typeof(double),
                typeof(NewPreviewControl),
                new PropertyMetadata(0.0, ExtendedZoomAndPanContentScalePropertyChangedCallback));

        /// <summary>
        /// Allows us to change the zoom of the preview. Takes precedence over fit modes.
        /// </summary>
        public double ExtendedZoomAndPanContentScale
        {
            // The unset default is 0.0. Code that divides by this scale or multiplies by it must
            // expect zero before a real scale has been set.
            get
            {
                return (double)GetValue(ExtendedZoomAndPanContentScaleProperty);
            }

            // ExtendedZoomAndPanContentScalePropertyChangedCallback runs only on an actual change.
            // Reassigning the current scale does not trigger it.
            set
            {
                SetValue(ExtendedZoomAndPanContentScaleProperty, value);
            }
        }

        /// <summary>
        /// Width of the ExtendedZoomAndPanViewport.
        /// </summary>
        public static readonly DependencyProperty ExtendedZoomAndPanContentViewportWidthProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanContentViewportWidth",
                typeof(double),
                typeof(NewPreviewControl),
                new PropertyMetadata(ExtendedZoomAndPanContentViewportWidthPropertyChangedCallback));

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
        public static readonly DependencyProperty ExtendedZoomAndPanContentViewportHeightProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanContentViewportHeight",
                typeof(double),
                typeof(NewPreviewControl),
                new PropertyMetadata(ExtendedZoomAndPanContentViewportHeightPropertyChangedCallback));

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
        public static readonly DependencyProperty ExtendedZoomAndPanContentRotationProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanContentRotation",
                typeof(int),
                typeof(NewPreviewControl),
                new PropertyMetadata(ExtendedZoomAndPanContentRotationPropertyChangedCallback));        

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
        public static readonly DependencyProperty ExtendedZoomAndPanActivePreviewToolProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanActivePreviewTool",
                typeof(PreviewTool),
                typeof(NewPreviewControl),
                new PropertyMetadata(ExtendedZoomAndPanActivePreviewToolPropertyChangedCallback));        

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
        public static readonly DependencyProperty ExtendedZoomAndPanNoToolCursorProperty =
                    DependencyProperty.Register(
                        "ExtendedZoomAndPanNoToolCursor",
                        typeof(Cursor),
                        typeof(NewPreviewControl),
                        new PropertyMetadata(Cursors.Arrow));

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
        public static readonly DependencyProperty ExtendedZoomAndPanAllowPanningCursorProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanAllowPanningCursor", 
                typeof(Cursor), 
                typeof(NewPreviewControl), 
                new PropertyMetadata(Cursors.ScrollAll));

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
        public static readonly DependencyProperty ExtendedZoomAndPanActualPanningCursorProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanActualPanningCursor",
                typeof(Cursor),
                typeof(NewPreviewControl),
                new PropertyMetadata());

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
        public static readonly DependencyProperty ExtendedZoomAndPanAllowZoomCursorProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanAllowZoomCursor", 
                typeof(Cursor), 
                typeof(NewPreviewControl), 
                new PropertyMetadata(Cursors.SizeAll));        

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
        public static readonly DependencyProperty ExtendedZoomAndPanAllowZoomInCursorProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanAllowZoomInCursor",
                typeof(Cursor),
                typeof(NewPreviewControl),
                new PropertyMetadata());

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
        public static readonly DependencyProperty ExtendedZoomAndPanAllowZoomOutCursorProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanAllowZoomOutCursor", 
                typeof(Cursor), 
                typeof(NewPreviewControl), 
                new PropertyMetadata());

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
        public static readonly DependencyProperty ExtendedZoomAndPanAreaSelectionCursorProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanAreaSelectionCursor", 
                typeof(Cursor), 
                typeof(NewPreviewControl), 
                new PropertyMetadata(Cursors.Cross));  
        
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
        public static readonly DependencyProperty ExtendedZoomAndPanOuterBorderStyleProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanOuterBorderStyle", typeof(Style), typeof(NewPreviewControl), new PropertyMetadata());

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
        public static readonly DependencyProperty ExtendedZoomAndPanInnerBorderStyleProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanInnerBorderStyle", typeof(Style), typeof(NewPreviewControl), new PropertyMetadata());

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
        public static readonly DependencyProperty ExtendedZoomAndPanDisableDirectionalZoomAndPageMovementKeysProperty =
            DependencyProperty.Register(
                "ExtendedZoomAndPanDisableDirectionalZoomAndPageMovementKeys",
                typeof(bool),
                typeof(NewPreviewControl),
                new PropertyMetadata(false));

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
        public static readonly DependencyProperty BasePreviewControlRootItemProperty =
            DependencyProperty.Register(
                "BasePreviewControlRootItem", 
                typeof(object), 
                typeof(NewPreviewControl), 
                new PropertyMetadata(BasePreviewControlRootItemPropertyChangedCallback));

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
        public static readonly DependencyProperty BasePreviewControlAbsoluteCoordinatesPathProperty =
            DependencyProperty.Register(
                "BasePreviewControlAbsoluteCoordinatesPath",
                typeof(string),
                typeof(NewPreviewControl),
                new PropertyMetadata(BasePreviewControlAbsoluteCoordinatesPathPropertyChangedCallback));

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
        public static readonly DependencyProperty BasePreviewControlXPositionPathProperty =
            DependencyProperty.Register(
                "BasePreviewControlXPositionPath", typeof(string), typeof(NewPreviewControl), new PropertyMetadata());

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
        public static readonly DependencyProperty BasePreviewControlYPositionPathProperty =
            DependencyProperty.Register(
                "BasePreviewControlYPositionPath", typeof(string), typeof(NewPreviewControl), new PropertyMetadata());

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
    }
}
