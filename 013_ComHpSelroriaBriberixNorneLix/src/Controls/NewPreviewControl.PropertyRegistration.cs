#region Resharper warnings suppresion

// ReSharper disable CSharpWarnings::CS1572

// ReSharper disable CSharpWarnings::CS1573

#pragma warning disable 1591

#endregion Resharper warnings suppresion

#region Namespaces

#region Standard namespaces

using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Binding = System.Windows.Data.Binding;
using Color = System.Windows.Media.Color;
using Cursor = System.Windows.Input.Cursor;
using Image = System.Windows.Controls.Image;
using Matrix = System.Windows.Media.Matrix;
using RectangleGeometry = System.Windows.Media.RectangleGeometry;
using Size = System.Windows.Size;

#endregion Standard namespaces

#region Project namespaces


#endregion Project namespaces

#endregion Namespaces

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// A control responsible for displaying a preview of a simulated Page or Roll.
    /// The preview is based on a binding to a hierarchy of business objects and the
    /// user interface rendering is generated from the hierarchy.
    /// </summary>
    public partial class NewPreviewControl : UserControl
    {
        /// <summary>
        /// Runs once per application domain, before the first NewPreviewControl is created or any
        /// of its static members is used, and assigns every static DependencyProperty field of the
        /// control. Each Register call ties a name to this owner type. Registering the same name
        /// twice for NewPreviewControl throws, so the names in this block must stay unique. The
        /// registered name is what bindings and styles resolve, so it must keep matching the
        /// property's public name. The default style key is overridden last, after every property
        /// exists.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Logic for preview is already spread over several controls, composition is being done, this can be enhanced but suppress for now.")]
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "In this case the static constructor is relevant to assign the new control's style with default template.")]
        static NewPreviewControl()
        {
            #region Extended Zoom And Pan Control Dependency Properties

            // The default is 0.5; the coerce callback keeps the speed between 0.1 and 2.0.
            ExtendedZoomAndPanPreviewScrollWheelSpeedProperty = DependencyProperty.Register("ExtendedZoomAndPanPreviewScrollWheelSpeed", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(0.5, null, PreviewScrollWheelSpeedCoerceValueCallback));
            // Defaults to false. WPF raises a change callback only when the effective value really
            // changes, so setting false again while it is already false runs nothing. Each axis
            // has its own flag and its own callback, so the horizontal and vertical fit can be set
            // on their own.
            ExtendedZoomAndPanScaleToFitHorizontallyProperty = DependencyProperty.Register("ExtendedZoomAndPanScaleToFitHorizontally", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false, ExtendedZoomAndPanScaleToFitHorizontallyPropertyChangedCallback));
            // This is the vertical partner of the horizontal fit flag. It is also false by default
            // and is routed to its own callback, so setting both flags runs two separate
            // callbacks, one per assignment.
            ExtendedZoomAndPanScaleToFitVerticallyProperty = DependencyProperty.Register("ExtendedZoomAndPanScaleToFitVertically", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false, ExtendedZoomAndPanScaleToFitVerticallyPropertyChangedCallback));
            // The percentual zoom step defaults to 10 percentage points, for example 100% to 110%.
            // The coerce callback keeps it at 0.1 or more.
            ExtendedZoomAndPanPercentualZoomStepProperty = DependencyProperty.Register("ExtendedZoomAndPanPercentualZoomStep", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(10.0, null, ExtendedZoomAndPanPercentualZoomStepCoerceValueCallback));

            // Registered with no metadata, so the collection of zoom steps starts as null rather
            // than empty, and no callback runs when it is replaced. Adding to or removing from a
            // collection that is already assigned does not change the property value, so WPF sees
            // no change at all.
            ExtendedZoomAndPanPercentualZoomStepsProperty = DependencyProperty.Register("ExtendedZoomAndPanPercentualZoomSteps", typeof(Collection<double>), typeof(NewPreviewControl));
            // Typed as nullable double, so the default is null, meaning no percentage has been set
            // yet. The one-argument metadata constructor only supplies ZoomPercentageChanged as
            // the change callback and leaves the default to the type. A move from null to a
            // number, such as null to 150.0, counts as a change and runs the callback like any
            // other.
            ExtendedZoomAndPanZoomPercentageProperty = DependencyProperty.Register("ExtendedZoomAndPanZoomPercentage", typeof(double?), typeof(NewPreviewControl), new FrameworkPropertyMetadata(ZoomPercentageChanged));
            // The content is centered in the viewport by default.
            ExtendedZoomAndPanContentVerticalAlignmentProperty = DependencyProperty.Register("ExtendedZoomAndPanContentVerticalAlignment", typeof(VerticalAlignment), typeof(NewPreviewControl), new FrameworkPropertyMetadata(VerticalAlignment.Center));
            // This is the horizontal counterpart of the vertical alignment above and is also
            // centered by default. Neither alignment has a change callback attached here.
            ExtendedZoomAndPanContentHorizontalAlignmentProperty = DependencyProperty.Register("ExtendedZoomAndPanContentHorizontalAlignment", typeof(HorizontalAlignment), typeof(NewPreviewControl), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
            // The scroll viewer style, the zoom-and-pan control style and the general style all
            // start as null. They are registered with no metadata, so no per-property callback
            // runs when one is assigned.
            ExtendedZoomAndPanScrollViewerStyleProperty = DependencyProperty.Register("ExtendedZoomAndPanScrollViewerStyle", typeof(Style), typeof(NewPreviewControl));
            ExtendedZoomAndPanZoomAndPanControlStyleProperty = DependencyProperty.Register("ExtendedZoomAndPanZoomAndPanControlStyle", typeof(Style), typeof(NewPreviewControl));
            ExtendedZoomAndPanStyleProperty = DependencyProperty.Register("ExtendedZoomAndPanStyle", typeof(Style), typeof(NewPreviewControl));
            // The default brush is a single SolidColorBrush created here, inside the static
            // constructor. Every NewPreviewControl that does not set its own value therefore
            // shares that one default instance as its zoom rectangle fill.
            ExtendedZoomAndPanZoomRectangleFillProperty = DependencyProperty.Register("ExtendedZoomAndPanZoomRectangleFill", typeof(Brush), typeof(NewPreviewControl), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Silver)));
            // This is the horizontal content offset, 0.0 by default. Unlike the vertical offset
            // below, it has a change callback but no coerce callback, so any double assigned is
            // stored exactly as given.
            ExtendedZoomAndPanContentOffsetXProperty = DependencyProperty.Register("ExtendedZoomAndPanContentOffsetX", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(0.0, ExtendedZoomAndPanContentOffsetXPropertyChangedCallback));
            // This is the vertical offset, 0.0 by default. WPF calls the coerce callback first and
            // stores what it returns, and the change callback then sees the coerced value, not the
            // one assigned. If the coercion yields the value already stored, no change callback
            // runs at all.
            ExtendedZoomAndPanContentOffsetYProperty = DependencyProperty.Register("ExtendedZoomAndPanContentOffsetY", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(0.0, ExtendedZoomAndPanContentOffsetYPropertyChangedCallback, ExtendedZoomAndPanContentOffsetYCoerceValueCallback));
            // The scale starts at 1.0, and ContentScaleChanged runs on each real change. No coerce
            // callback is attached, so the value is stored as assigned.
            ExtendedZoomAndPanContentScaleProperty = DependencyProperty.Register("ExtendedZoomAndPanContentScale", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(1.0, ContentScaleChanged));
            // The viewport width starts at 0.0 until a value is set. It has its own change
            // callback, separate from the height's.
            ExtendedZoomAndPanContentViewportWidthProperty = DependencyProperty.Register("ExtendedZoomAndPanContentViewportWidth", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(0.0, ExtendedZoomAndPanContentViewportWidthPropertyChangedCallback));
            // The viewport height also starts at 0.0 and has its own callback. Setting width and
            // then height runs two callbacks, one after the other.
            ExtendedZoomAndPanContentViewportHeightProperty = DependencyProperty.Register("ExtendedZoomAndPanContentViewportHeight", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(0.0, ExtendedZoomAndPanContentViewportHeightPropertyChangedCallback));
            // The rotation is stored as an int with a default of 0, so fractional angles cannot be
            // held. SetValue with a boxed double is rejected, because the value's type must match
            // the registered int.
            ExtendedZoomAndPanContentRotationProperty = DependencyProperty.Register("ExtendedZoomAndPanContentRotation", typeof(int), typeof(NewPreviewControl), new FrameworkPropertyMetadata(0, ExtendedZoomAndPanContentRotationPropertyChangedCallback));
            // The active tool starts at PreviewTool's zero value.
            ExtendedZoomAndPanActivePreviewToolProperty = DependencyProperty.Register("ExtendedZoomAndPanActivePreviewTool", typeof(PreviewTool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(ExtendedZoomAndPanActivePreviewToolPropertyChangedCallback));
            // The no-tool cursor defaults to the standard arrow. It has no callback, so a new
            // cursor takes effect wherever the property is read or bound.
            ExtendedZoomAndPanNoToolCursorProperty = DependencyProperty.Register("ExtendedZoomAndPanNoToolCursor", typeof(Cursor), typeof(NewPreviewControl), new FrameworkPropertyMetadata(Cursors.Arrow));
            // The allow-panning cursor defaults to the four-way ScrollAll cursor.
            ExtendedZoomAndPanAllowPanningCursorProperty = DependencyProperty.Register("ExtendedZoomAndPanAllowPanningCursor", typeof(Cursor), typeof(NewPreviewControl), new FrameworkPropertyMetadata(Cursors.ScrollAll));
            // The actual panning cursor is registered without metadata, so it stays null until
            // set. It is kept apart from the allow-panning cursor above, which does have a
            // default.
            ExtendedZoomAndPanActualPanningCursorProperty = DependencyProperty.Register("ExtendedZoomAndPanActualPanningCursor", typeof(Cursor), typeof(NewPreviewControl));
            // The allow-zoom cursor defaults to SizeAll. The zoom-in and zoom-out cursors that
            // follow have no default of their own.
            ExtendedZoomAndPanAllowZoomCursorProperty = DependencyProperty.Register("ExtendedZoomAndPanAllowZoomCursor", typeof(Cursor), typeof(NewPreviewControl), new FrameworkPropertyMetadata(Cursors.SizeAll));
            ExtendedZoomAndPanAllowZoomInCursorProperty = DependencyProperty.Register("ExtendedZoomAndPanAllowZoomInCursor", typeof(Cursor), typeof(NewPreviewControl));
            ExtendedZoomAndPanAllowZoomOutCursorProperty = DependencyProperty.Register("ExtendedZoomAndPanAllowZoomOutCursor", typeof(Cursor), typeof(NewPreviewControl));
            // The no-tool, panning, zoom and area selection cursors have defaults. The other
            // cursors default to null, which WPF treats as inheriting the parent's cursor.
            ExtendedZoomAndPanAreaSelectionCursorProperty = DependencyProperty.Register("ExtendedZoomAndPanAreaSelectionCursor", typeof(Cursor), typeof(NewPreviewControl), new FrameworkPropertyMetadata(Cursors.Cross));
            // The outer and inner border styles are both null by default and have no change
            // callback.
            ExtendedZoomAndPanOuterBorderStyleProperty = DependencyProperty.Register("ExtendedZoomAndPanOuterBorderStyle", typeof(Style), typeof(NewPreviewControl));
            ExtendedZoomAndPanInnerBorderStyleProperty = DependencyProperty.Register("ExtendedZoomAndPanInnerBorderStyle", typeof(Style), typeof(NewPreviewControl));
            // This plain flag is false by default and has no per-property change callback.
            ExtendedZoomAndPanDisableDirectionalZoomAndPageMovementKeysProperty = DependencyProperty.Register("ExtendedZoomAndPanDisableDirectionalZoomAndPageMovementKeys", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false));

            #endregion Extended Zoom And Pan Control Dependency Properties

            #region Base Preview Control Dependency Properties

            // The root item is typed as object so any business-object hierarchy can be bound.
            // Changing it binds the preview controls again to the new item.
            BasePreviewControlRootItemProperty = DependencyProperty.Register("BasePreviewControlRootItem", typeof(object), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlRootItemPropertyChangedCallback));
            // The absolute-coordinates path and the string properties that follow are each typed
            // string and named as paths. Every one defaults to null and sends its changes to the
            // shared BasePreviewControlItemBindingChanged callback, so changing any single path
            // goes through that one handler. The strings are not checked here, so an empty or
            // misspelled path is stored as given.
            BasePreviewControlAbsoluteCoordinatesPathProperty = DependencyProperty.Register("BasePreviewControlAbsoluteCoordinatesPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The X and Y position paths sit beside the absolute-coordinates path above, and all
            // three share the same callback. When XAML sets them one after another, each
            // assignment runs the callback on its own, with the paths not yet assigned still null
            // at that moment.
            BasePreviewControlXPositionPathProperty = DependencyProperty.Register("BasePreviewControlXPositionPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlYPositionPathProperty = DependencyProperty.Register("BasePreviewControlYPositionPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The width and height paths are registered exactly like the position paths. A change
            // to either one reaches the same shared handler.
            BasePreviewControlWidthPathProperty = DependencyProperty.Register("BasePreviewControlWidthPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlHeightPathProperty = DependencyProperty.Register("BasePreviewControlHeightPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The clip-to-bounds path is also a plain string. Its change is handled by the shared
            // callback, not by a callback of its own.
            BasePreviewControlClipToBoundsPathProperty = DependencyProperty.Register("BasePreviewControlClipToBoundsPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The items path is registered like the scalar paths. Switching it runs the same
            // callback as changing, for example, the width path.
            BasePreviewControlItemsPathProperty = DependencyProperty.Register("BasePreviewControlItemsPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // This is the image source path. The high-resolution image has a separate source path,
            // and the two do not share a property.
            BasePreviewControlImageSourcePathProperty = DependencyProperty.Register("BasePreviewControlImageSourcePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The high-resolution image has three paths: its source, its area, and one for
            // clearing its cache. The cache-clearing path here is distinct from
            // RequestHighResolutionCacheClear further down, which is a bool with its own callback
            // rather than a path.
            BasePreviewControlHighResolutionImageSourcePathProperty = DependencyProperty.Register("BasePreviewControlHighResolutionImageSourcePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlHighResolutionImageAreaPathProperty = DependencyProperty.Register("BasePreviewControlHighResolutionImageAreaPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlClearHighResolutionCachePathProperty = DependencyProperty.Register("BasePreviewControlClearHighResolutionCachePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The item name path is one more string under the shared callback.
            BasePreviewControlItemNamePathProperty = DependencyProperty.Register("BasePreviewControlItemNamePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // Dragging is described by paths as well: this can-be-dragged path, and further on the
            // paths to the drop and drag item commands. Here they are only strings handled by the
            // shared callback.
            BasePreviewControlCanBeDraggedPathProperty = DependencyProperty.Register("BasePreviewControlCanBeDraggedPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The allows-overflowing path is followed by separate horizontal and vertical
            // to-the-limit paths, which makes three overflow-related paths in all.
            BasePreviewControlAllowsOverflowingPathProperty = DependencyProperty.Register("BasePreviewControlAllowsOverflowingPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlHorizontalOverflowingToTheLimitPathProperty = DependencyProperty.Register("BasePreviewControlHorizontalOverflowingToTheLimitPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlVerticalOverflowingToTheLimitPathProperty = DependencyProperty.Register("BasePreviewControlVerticalOverflowingToTheLimitPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The drop and drag command paths name properties on the bound items. They are not
            // ICommand values themselves, which is why they are typed string.
            BasePreviewControlDropItemCommandPathProperty = DependencyProperty.Register("BasePreviewControlDropItemCommandPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlDragItemCommandPathProperty = DependencyProperty.Register("BasePreviewControlDragItemCommandPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The scaling mode has a path and, on the next line, a converter.
            BasePreviewControlScalingModePathProperty = DependencyProperty.Register("BasePreviewControlScalingModePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // This converter is registered next to its path with the same callback, so swapping it
            // is handled like changing a path. It defaults to null.
            BasePreviewControlScalingModeConverterProperty = DependencyProperty.Register("BasePreviewControlScalingModeConverter", typeof(IValueConverter), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // Each of the four edges, left, right, top and bottom, gets its own scaling path,
            // registered in that order.
            BasePreviewControlLeftEdgeScalingPathProperty = DependencyProperty.Register("BasePreviewControlLeftEdgeScalingPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlRightEdgeScalingPathProperty = DependencyProperty.Register("BasePreviewControlRightEdgeScalingPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTopEdgeScalingPathProperty = DependencyProperty.Register("BasePreviewControlTopEdgeScalingPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlBottomEdgeScalingPathProperty = DependencyProperty.Register("BasePreviewControlBottomEdgeScalingPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The scaling started and scaling finished command paths are a pair. Both are strings
            // under the shared callback.
            BasePreviewControlScalingStartedCommandPathProperty = DependencyProperty.Register("BasePreviewControlScalingStartedCommandPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlScalingFinishedCommandPathProperty = DependencyProperty.Register("BasePreviewControlScalingFinishedCommandPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The minimum scaling width and height paths are strings too, so any minimum comes
            // from the bound item, not from a number stored on this control.
            BasePreviewControlMinimumScalingWidthPathProperty = DependencyProperty.Register("BasePreviewControlMinimumScalingWidthPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlMinimumScalingHeightPathProperty = DependencyProperty.Register("BasePreviewControlMinimumScalingHeightPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The hide-item and show-border paths are per-item flags reached through paths.
            BasePreviewControlHideItemPathProperty = DependencyProperty.Register("BasePreviewControlHideItemPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlShowBorderPathProperty = DependencyProperty.Register("BasePreviewControlShowBorderPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // Cutting lines use a pair of paths for each edge: one for showing the line and one
            // for its warning state. The pairs run left, right, top and bottom, eight properties
            // in all.
            BasePreviewControlShowLeftCuttingLinePathProperty = DependencyProperty.Register("BasePreviewControlShowLeftCuttingLinePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlLeftCuttingLineIsWarningPathProperty = DependencyProperty.Register("BasePreviewControlLeftCuttingLineIsWarningPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlShowRightCuttingLinePathProperty = DependencyProperty.Register("BasePreviewControlShowRightCuttingLinePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlRightCuttingLineIsWarningPathProperty = DependencyProperty.Register("BasePreviewControlRightCuttingLineIsWarningPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // These are the top and bottom pairs of the cutting-line set, registered the same way
            // as the left and right pairs.
            BasePreviewControlShowTopCuttingLinePathProperty = DependencyProperty.Register("BasePreviewControlShowTopCuttingLinePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTopCuttingLineIsWarningPathProperty = DependencyProperty.Register("BasePreviewControlTopCuttingLineIsWarningPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlShowBottomCuttingLinePathProperty = DependencyProperty.Register("BasePreviewControlShowBottomCuttingLinePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlBottomCuttingLineIsWarningPathProperty = DependencyProperty.Register("BasePreviewControlBottomCuttingLineIsWarningPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The V-trimmer has a margin path and separate show paths for the left and right sides
            // only; no top or bottom trimmer is registered.
            BasePreviewControlVTrimmerMarginPathProperty = DependencyProperty.Register("BasePreviewControlVTrimmerMarginPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlShowLeftVTrimmerPathProperty = DependencyProperty.Register("BasePreviewControlShowLeftVTrimmerPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlShowRightVTrimmerPathProperty = DependencyProperty.Register("BasePreviewControlShowRightVTrimmerPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The is-borderless path is another string under the shared callback.
            BasePreviewControlIsBorderlessPathProperty = DependencyProperty.Register("BasePreviewControlIsBorderlessPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The horizontal cutter has only a bottom show path registered.
            BasePreviewControlShowBottomHorizontalCutterPathProperty = DependencyProperty.Register("BasePreviewControlShowBottomHorizontalCutterPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // Warning lines have one show path for each of the four edges. Unlike the cutting
            // lines, they have no separate is-warning paths.
            BasePreviewControlShowLeftWarningLinePathProperty = DependencyProperty.Register("BasePreviewControlShowLeftWarningLinePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlShowRightWarningLinePathProperty = DependencyProperty.Register("BasePreviewControlShowRightWarningLinePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlShowTopWarningLinePathProperty = DependencyProperty.Register("BasePreviewControlShowTopWarningLinePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlShowBottomWarningLinePathProperty = DependencyProperty.Register("BasePreviewControlShowBottomWarningLinePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The crop-marks path is a single flag path for the whole item.
            BasePreviewControlShowCropMarksPathProperty = DependencyProperty.Register("BasePreviewControlShowCropMarksPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // Selection is described by four paths: is-selected, is-selectable, the selected-item
            // command and the double-click command.
            BasePreviewControlIsSelectedPathProperty = DependencyProperty.Register("BasePreviewControlIsSelectedPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlIsSelectablePathProperty = DependencyProperty.Register("BasePreviewControlIsSelectablePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlSelectedItemCommandPathProperty = DependencyProperty.Register("BasePreviewControlSelectedItemCommandPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlSelectedItemDoubleClickCommandPathProperty = DependencyProperty.Register("BasePreviewControlSelectedItemDoubleClickCommandPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // This path marks which items act as the source of area-selection boundaries. It is
            // still only a string here, like its neighbours.
            BasePreviewControlIsAreaSelectionsBoundariesSourcePathProperty = DependencyProperty.Register("BasePreviewControlIsAreaSelectionsBoundariesSourcePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // This is a plain bool that defaults to false. Unlike its neighbours it is not a path:
            // a change is handed on to every preview control (see OnPropertyChanged).
            BasePreviewControlIsInteractionEnabledProperty = DependencyProperty.Register("BasePreviewControlIsInteractionEnabled", typeof(bool), typeof(NewPreviewControl));
            // After the plain interaction flag, the path properties return to the shared callback.
            // This path and the interaction-group paths that follow work that way.
            BasePreviewControlIgnoredForUserInteractionPathProperty = DependencyProperty.Register("BasePreviewControlIgnoredForUserInteractionPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The interaction group path is followed by three enforcement paths: for movement, for
            // scaling, and for distances within the group.
            BasePreviewControlInteractionGroupPathProperty = DependencyProperty.Register("BasePreviewControlInteractionGroupPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlEnforceInteractionGroupForMovementPathProperty = DependencyProperty.Register("BasePreviewControlEnforceInteractionGroupForMovementPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlEnforceInteractionGroupForScalingPathProperty = DependencyProperty.Register("BasePreviewControlEnforceInteractionGroupForScalingPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlEnforceDistancesOnInteractionGroupPathProperty = DependencyProperty.Register("BasePreviewControlEnforceDistancesOnInteractionGroupPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));

            // The allow-drag cursor and actual-drag cursor are registered without metadata, so
            // both stay null until assigned.
            BasePreviewControlAllowDragCursorProperty = DependencyProperty.Register("BasePreviewControlAllowDragCursor", typeof(Cursor), typeof(NewPreviewControl));
            BasePreviewControlActualDragCursorProperty = DependencyProperty.Register("BasePreviewControlActualDragCursor", typeof(Cursor), typeof(NewPreviewControl));
            // The alternative background path is handled by the shared callback like the other
            // item paths.
            BasePreviewControlAlternativeBackgroundPathProperty = DependencyProperty.Register("BasePreviewControlAlternativeBackgroundPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // Text properties come in path and converter pairs for font family, style, weight,
            // both alignments, foreground and rotation. Font size, opacity and main rotation have
            // a path with no converter, and the two margin paths share one converter.
            BasePreviewControlTextPathProperty = DependencyProperty.Register("BasePreviewControlTextPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextFontFamilyPathProperty = DependencyProperty.Register("BasePreviewControlTextFontFamilyPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The font family converter defaults to null, and replacing it runs the same shared
            // callback as changing a path.
            BasePreviewControlTextFontFamilyConverterProperty = DependencyProperty.Register("BasePreviewControlTextFontFamilyConverter", typeof(IValueConverter), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The font size path has no matching converter.
            BasePreviewControlTextFontSizePathProperty = DependencyProperty.Register("BasePreviewControlTextFontSizePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextFontStylePathProperty = DependencyProperty.Register("BasePreviewControlTextFontStylePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextFontStyleConverterProperty = DependencyProperty.Register("BasePreviewControlTextFontStyleConverter", typeof(IValueConverter), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextFontWeightPathProperty = DependencyProperty.Register("BasePreviewControlTextFontWeightPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextFontWeightConverterProperty = DependencyProperty.Register("BasePreviewControlTextFontWeightConverter", typeof(IValueConverter), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextHorizontalAlignmentPathProperty = DependencyProperty.Register("BasePreviewControlTextHorizontalAlignmentPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextHorizontalAlignmentConverterProperty = DependencyProperty.Register("BasePreviewControlTextHorizontalAlignmentConverter", typeof(IValueConverter), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextVerticalAlignmentPathProperty = DependencyProperty.Register("BasePreviewControlTextVerticalAlignmentPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextVerticalAlignmentConverterProperty = DependencyProperty.Register("BasePreviewControlTextVerticalAlignmentConverter", typeof(IValueConverter), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextHorizontalMarginPathProperty = DependencyProperty.Register("BasePreviewControlTextHorizontalMarginPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextVerticalMarginPathProperty = DependencyProperty.Register("BasePreviewControlTextVerticalMarginPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // A single converter property is registered for the horizontal and vertical margin
            // paths together.
            BasePreviewControlTextMarginConverterProperty = DependencyProperty.Register("BasePreviewControlTextMarginConverter", typeof(IValueConverter), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextForegroundPathProperty = DependencyProperty.Register("BasePreviewControlTextForegroundPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextForegroundConverterProperty = DependencyProperty.Register("BasePreviewControlTextForegroundConverter", typeof(IValueConverter), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The opacity path has no converter of its own.
            BasePreviewControlTextOpacityPathProperty = DependencyProperty.Register("BasePreviewControlTextOpacityPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // There are two rotation paths, a main rotation and a text rotation, and only the
            // second has a converter.
            BasePreviewControlTextMainRotationPathProperty = DependencyProperty.Register("BasePreviewControlTextMainRotationPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextRotationPathProperty = DependencyProperty.Register("BasePreviewControlTextRotationPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlTextRotationConverterProperty = DependencyProperty.Register("BasePreviewControlTextRotationConverter", typeof(IValueConverter), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // This is a plain bool, false by default, with no change callback. It is not a path,
            // so changing it does not run the shared binding callback.
            BasePreviewControlShowTextBordersProperty = DependencyProperty.Register("BasePreviewControlShowTextBorders", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false));
            // The text selection path goes back to the shared callback.
            BasePreviewControlTextIsSelectedPathProperty = DependencyProperty.Register("BasePreviewControlTextIsSelectedPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // This is another plain bool, false by default, with no callback. Like the
            // text-borders flag, it does not pass through the shared handler.
            BasePreviewControlAllowOffCenteredTextsProperty = DependencyProperty.Register("BasePreviewControlAllowOffCenteredTexts", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false));

            // This style defaults to null. A change is applied to every preview control (see
            // OnPropertyChanged).
            BasePreviewControlStyleProperty = DependencyProperty.Register("BasePreviewControlStyle", typeof(Style), typeof(NewPreviewControl));
            // The children image is described by five paths: image, width, height, text position
            // and text gap. Only the text position also has a converter.
            BasePreviewControlChildrenImagePathProperty = DependencyProperty.Register("BasePreviewControlChildrenImagePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlChildrenImageWidthPathProperty = DependencyProperty.Register("BasePreviewControlChildrenImageWidthPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlChildrenImageHeightPathProperty = DependencyProperty.Register("BasePreviewControlChildrenImageHeightPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlChildrenImageTextPositionPathProperty = DependencyProperty.Register("BasePreviewControlChildrenImageTextPositionPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            BasePreviewControlChildrenImageTextGapPathProperty = DependencyProperty.Register("BasePreviewControlChildrenImageTextGapPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));
            // The converter for the children image text position is null by default and is handled
            // by the shared callback.
            BasePreviewControlChildrenImageTextPositionConverterProperty = DependencyProperty.Register("BasePreviewControlChildrenImageTextPositionConverter", typeof(IValueConverter), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));

            // This path selects between text and children image. It is registered like any other
            // path.
            BasePreviewControlOnlyTextOrChildrenImagePathProperty = DependencyProperty.Register("BasePreviewControlOnlyTextOrChildrenImagePath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));

            // The child-on-top path is the last path in this group, also under the shared
            // callback.
            BasePreviewControlChildOnTopPathProperty = DependencyProperty.Register("BasePreviewControlChildOnTopPath", typeof(string), typeof(NewPreviewControl), new FrameworkPropertyMetadata(BasePreviewControlItemBindingChanged));

            #endregion Base Preview Control Dependency Properties

            #region Preview Control Dependency Properties

            // The six printer part styles, for the main panel, arms, platen groove, groove bevel
            // and cover, all default to null and carry no callback.
            PrinterMainPanelStyleProperty = DependencyProperty.Register("PrinterMainPanelStyle", typeof(Style), typeof(NewPreviewControl));
            PrinterLeftArmBorderStyleProperty = DependencyProperty.Register("PrinterLeftArmBorderStyle", typeof(Style), typeof(NewPreviewControl));
            PrinterRightArmBorderStyleProperty = DependencyProperty.Register("PrinterRightArmBorderStyle", typeof(Style), typeof(NewPreviewControl));
            PrinterPlatenGrooveBorderStyleProperty = DependencyProperty.Register("PrinterPlatenGrooveBorderStyle", typeof(Style), typeof(NewPreviewControl));
            PrinterPlatenGrooveBevelBorderStyleProperty = DependencyProperty.Register("PrinterPlatenGrooveBevelBorderStyle", typeof(Style), typeof(NewPreviewControl));
            PrinterCoverBorderStyleProperty = DependencyProperty.Register("PrinterCoverBorderStyle", typeof(Style), typeof(NewPreviewControl));
            // The four printer dimensions share PrinterDimensionsChanged and default to 0.0,
            // because the one-argument metadata leaves the default to the double type. Setting
            // width and then height runs the shared callback twice, and the first run still sees
            // the old height.
            PrinterWidthProperty = DependencyProperty.Register("PrinterWidth", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(PrinterDimensionsChanged));
            PrinterHeightProperty = DependencyProperty.Register("PrinterHeight", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(PrinterDimensionsChanged));
            PrinterPlatenWidthProperty = DependencyProperty.Register("PrinterPlatenWidth", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(PrinterDimensionsChanged));
            PrinterCoverHeightProperty = DependencyProperty.Register("PrinterCoverHeight", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(PrinterDimensionsChanged));
            // The printer is shown by default because this flag starts false.
            // PrinterVisibilityChanged runs only when the flag actually flips.
            HidePrinterProperty = DependencyProperty.Register("HidePrinter", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false, PrinterVisibilityChanged));
            // No default is given, so the alignment starts at HorizontalAlignment's zero value,
            // Left. The content alignment properties above, by contrast, default to Center.
            RootItemPositionOnPrinterProperty = DependencyProperty.Register("RootItemPositionOnPrinter", typeof(HorizontalAlignment), typeof(NewPreviewControl), new FrameworkPropertyMetadata(RootItemPositionOnPrinterChanged));

            // The top ruler border, left ruler border and rulers styles are all null until set,
            // with no callbacks.
            TopRulerBorderStyleProperty = DependencyProperty.Register("TopRulerBorderStyle", typeof(Style), typeof(NewPreviewControl));
            LeftRulerBorderStyleProperty = DependencyProperty.Register("LeftRulerBorderStyle", typeof(Style), typeof(NewPreviewControl));
            RulersStyleProperty = DependencyProperty.Register("RulersStyle", typeof(Style), typeof(NewPreviewControl));
            // The ruler unit starts at RulerUnit's zero value and has no change callback.
            RulersUnitsProperty = DependencyProperty.Register("RulersUnits", typeof(RulerUnit), typeof(NewPreviewControl));
            // Rulers start hidden because this flag defaults to true, unlike HidePrinter, which
            // starts false. Setting it to false is the first real change and runs
            // RulersVisibilityChanged.
            HideRulersProperty = DependencyProperty.Register("HideRulers", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(true, RulersVisibilityChanged));
            // No default is given, so the value starts at Visibility's zero value, Visible.
            RulerSeparationVisibilityProperty = DependencyProperty.Register("RulerSeparationVisibility", typeof(Visibility), typeof(NewPreviewControl));
            // ForceRulerResetChanged runs only when the value actually flips. A second true while
            // the value is already true runs nothing, so the value has to return to false before
            // another true is seen as a change.
            ForceRulerResetProperty = DependencyProperty.Register("ForceRulerReset", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false, ForceRulerResetChanged));

            // The paper margin border style is null by default with no callback.
            PaperMarginBorderStyleProperty = DependencyProperty.Register("PaperMarginBorderStyle", typeof(Style), typeof(NewPreviewControl));
            // The four paper margins, top, bottom, left and right, share
            // PaperMarginBorderMarginChanged and default to 0.0. Setting all four runs the shared
            // callback four times.
            PaperMarginBorderTopMarginProperty = DependencyProperty.Register("PaperMarginBorderTopMargin", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(PaperMarginBorderMarginChanged));
            PaperMarginBorderBottomMarginProperty = DependencyProperty.Register("PaperMarginBorderBottomMargin", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(PaperMarginBorderMarginChanged));
            PaperMarginBorderLeftMarginProperty = DependencyProperty.Register("PaperMarginBorderLeftMargin", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(PaperMarginBorderMarginChanged));
            PaperMarginBorderRightMarginProperty = DependencyProperty.Register("PaperMarginBorderRightMargin", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(PaperMarginBorderMarginChanged));
            // No explicit default is given, which for a bool comes to the same false as the flags
            // around it. ShowPaperMarginBorderChanged runs on each real flip.
            ShowPaperMarginBorderProperty = DependencyProperty.Register("ShowPaperMarginBorder", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(ShowPaperMarginBorderChanged));
            // This flag is explicitly false by default and has its own callback.
            PaperMarginOnChildrenProperty = DependencyProperty.Register("PaperMarginOnChildren", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false, PaperMarginOnChildrenChanged));

            // No default is given, so the folding box starts as default(Rect): X, Y, width and
            // height are all 0. That is a zero-size rectangle at the origin, not Rect.Empty, whose
            // width and height are negative infinity.
            FoldingBoxProperty = DependencyProperty.Register("FoldingBox", typeof(Rect), typeof(NewPreviewControl), new FrameworkPropertyMetadata(FoldingBoxChanged));
            // The folding brush defaults to null and has no callback.
            FoldingBrushProperty = DependencyProperty.Register("FoldingBrush", typeof(Brush), typeof(NewPreviewControl));
            // The folding border thickness starts at 0.0, and FoldingBorderThicknessChanged runs
            // on each real change.
            FoldingBorderThicknessProperty = DependencyProperty.Register("FoldingBorderThickness", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(FoldingBorderThicknessChanged));
            // The on-children flag and the hide flag for the folding box both default to false,
            // each with its own callback.
            FoldingBoxOnChildrenProperty = DependencyProperty.Register("FoldingBoxOnChildren", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false, FoldingBoxOnChildrenChanged));
            HideFoldingBoxProperty = DependencyProperty.Register("HideFoldingBox", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false, HideFoldingBoxChanged));

            // The opacity defaults to 1.0, that is, fully opaque. No coerce callback keeps it
            // within 0 to 1 here.
            FoldingBoxOpacityProperty = DependencyProperty.Register("FoldingBoxOpacity", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(1.0, FoldingBoxOpacityChanged));

            // The tracker starts disabled because this flag defaults to false.
            // TrackerEnabledChanged runs when it turns on.
            TrackerEnabledProperty = DependencyProperty.Register("TrackerEnabled", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false, TrackerEnabledChanged));
            // The outer and inner tracker styles and the two tracker cursors that follow all
            // default to null with no callbacks.
            OuterTrackerStyleProperty = DependencyProperty.Register("OuterTrackerStyle", typeof(Style), typeof(NewPreviewControl));
            InnerTrackerStyleProperty = DependencyProperty.Register("InnerTrackerStyle", typeof(Style), typeof(NewPreviewControl));
            TrackerAllowDragCursorProperty = DependencyProperty.Register("TrackerAllowDragCursor", typeof(Cursor), typeof(NewPreviewControl));
            TrackerActualDragCursorProperty = DependencyProperty.Register("TrackerActualDragCursor", typeof(Cursor), typeof(NewPreviewControl));

            // Unlike the printer dimensions, each tracker coordinate has its own callback: width,
            // height, top and left. All four start at 0.0.
            TrackerWidthProperty = DependencyProperty.Register("TrackerWidth", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(TrackerWidthChanged));
            TrackerHeightProperty = DependencyProperty.Register("TrackerHeight", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(TrackerHeightChanged));
            TrackerTopProperty = DependencyProperty.Register("TrackerTop", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(TrackerTopChanged));
            TrackerLeftProperty = DependencyProperty.Register("TrackerLeft", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(TrackerLeftChanged));
            // The tracker minimum width and height default to 0.0 and have no callback.
            TrackerMinWidthProperty = DependencyProperty.Register("TrackerMinWidth", typeof(double), typeof(NewPreviewControl));
            TrackerMinHeightProperty = DependencyProperty.Register("TrackerMinHeight", typeof(double), typeof(NewPreviewControl));
            // TrackerPositionChangedChanged runs only when this bool actually flips, so assigning
            // the value it already holds triggers nothing.
            TrackerPositionChangedProperty = DependencyProperty.Register("TrackerPositionChanged", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(TrackerPositionChangedChanged));

            // The roll, printer and screen fit flags each have their own callback and default to
            // false.
            RollFittedOnPreviewProperty = DependencyProperty.Register("RollFittedOnPreview", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(RollFittedOnPreviewChanged));
            PrinterFittedOnPreviewProperty = DependencyProperty.Register("PrinterFittedOnPreview", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(PrinterFittedOnPreviewChanged));
            ScreenFittedOnPreviewProperty = DependencyProperty.Register("ScreenFittedOnPreview", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(ScreenFittedOnPreviewChanged));
            // The element fit flag has no callback. The reference that follows does have one.
            ElementFittedOnPreviewProperty = DependencyProperty.Register("ElementFittedOnPreview", typeof(bool), typeof(NewPreviewControl));

            // The element reference is typed object with an explicit null default.
            // ElementFittedOnPreviewReferenceChanged runs when a different reference is set.
            ElementFittedOnPreviewReferenceProperty = DependencyProperty.Register("ElementFittedOnPreviewReference", typeof(object), typeof(NewPreviewControl), new FrameworkPropertyMetadata(null, ElementFittedOnPreviewReferenceChanged));
            // This flag is false by default with no callback.
            AvoidApplyingFitToModesProperty = DependencyProperty.Register("AvoidApplyingFitToModes", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false));
            // The default is given explicitly as Collapsed because Visibility's zero value is
            // Visible. Without it, the warning image would start visible, as
            // RulerSeparationVisibility does.
            WarningImageVisibilityProperty = DependencyProperty.Register("WarningImageVisibility", typeof(Visibility), typeof(NewPreviewControl), new FrameworkPropertyMetadata(Visibility.Collapsed));
            // The warning image source defaults to null.
            WarningImageImageSourceProperty = DependencyProperty.Register("WarningImageImageSource", typeof(ImageSource), typeof(NewPreviewControl));

            // Brushes.Transparent is a frozen brush that is shared across the application. Every
            // control without its own value uses that same instance for area selection.
            AreaSelectionBrushProperty = DependencyProperty.Register("AreaSelectionBrush", typeof(Brush), typeof(NewPreviewControl), new FrameworkPropertyMetadata(Brushes.Transparent));
            // The area selection command is null until assigned.
            AreaSelectionCommandProperty = DependencyProperty.Register("AreaSelectionCommand", typeof(ICommand), typeof(NewPreviewControl));
            // The area selections are typed IEnumerable with a null default. AreaSelectionsChanged
            // runs only when the whole sequence is replaced. Adding or removing items in the same
            // sequence does not change the property value.
            AreaSelectionsProperty = DependencyProperty.Register("AreaSelections", typeof(IEnumerable), typeof(NewPreviewControl), new FrameworkPropertyMetadata(null, AreaSelectionsChanged));
            // The selected area selection is typed object with a null default, and its callback
            // runs on each real change.
            SelectedAreaSelectionProperty = DependencyProperty.Register("SelectedAreaSelection", typeof(object), typeof(NewPreviewControl), new FrameworkPropertyMetadata(null, SelectedAreaSelectionChanged));
            // This flag defaults to false and has no callback.
            BringSelectedAreaSelectionIntoViewProperty = DependencyProperty.Register("BringSelectedAreaSelectionIntoView", typeof(bool), typeof(NewPreviewControl));

            // The area-selection enabled flag defaults to false with no callback.
            AreaSelectionEnabledProperty = DependencyProperty.Register("AreaSelectionEnabled", typeof(bool), typeof(NewPreviewControl));

            // The cursor position defaults to default(Point), which is 0,0.
            CursorPositionProperty = DependencyProperty.Register("CursorPosition", typeof(Point), typeof(NewPreviewControl));
            // The content width and height are doubles that start at 0.0 and have no callbacks.
            ContentWidthProperty = DependencyProperty.Register("ContentWidth", typeof(double), typeof(NewPreviewControl));
            ContentHeightProperty = DependencyProperty.Register("ContentHeight", typeof(double), typeof(NewPreviewControl));

            // No default is given, so the zoom mode starts at NewPreviewControlZoomMode's zero
            // value. InitialViewZoomModeChanged runs when a different mode is set.
            InitialViewZoomModeProperty = DependencyProperty.Register("InitialViewZoomMode", typeof(NewPreviewControlZoomMode), typeof(NewPreviewControl), new FrameworkPropertyMetadata(InitialViewZoomModeChanged));

            // This is a bool request flag with a callback, separate from the clear-cache path
            // among the item paths. Like the other request flags, it triggers its callback only on
            // a real change of value.
            RequestHighResolutionCacheClearProperty = DependencyProperty.Register("RequestHighResolutionCacheClear", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(RequestHighResolutionCacheClearChanged));

            // The base key move speed defaults to 5.0.
            KeyMoveSpeedProperty = DependencyProperty.Register("KeyMoveSpeed", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(5.0));
            // The multiplied key move speed defaults to 50.0, ten times the base speed above.
            MultiplierKeyMoveSpeedProperty = DependencyProperty.Register("MultiplierKeyMoveSpeed", typeof(double), typeof(NewPreviewControl), new FrameworkPropertyMetadata(50.0));

            // This flag defaults to false with no callback.
            SwitchToInteractiveToolOnDoubleClickProperty = DependencyProperty.Register("SwitchToInteractiveToolOnDoubleClick", typeof(bool), typeof(NewPreviewControl), new FrameworkPropertyMetadata(false));

            // This registration uses PropertyMetadata rather than FrameworkPropertyMetadata, with
            // a null default and a change callback.
            // HighResolutionRequestCommandChangedEventHandler runs whenever a different command is
            // assigned.
            HighResolutionRequestCommandProperty = DependencyProperty.Register("HighResolutionRequestCommand", typeof(ICommand), typeof(NewPreviewControl), new PropertyMetadata(null, HighResolutionRequestCommandChangedEventHandler));
            // Empty PropertyMetadata gives no default and no callback, so the target is null until
            // set, as if no metadata had been passed.
            HighResolutionRequestCommandTargetProperty = DependencyProperty.Register("HighResolutionRequestCommandTarget", typeof(IInputElement), typeof(NewPreviewControl), new PropertyMetadata());

            // move commands
            MoveStartedCommandProperty = DependencyProperty.Register("MoveStartedCommand", typeof(ICommand), typeof(NewPreviewControl));
            // The move started and move finished commands both stay null until set and carry no
            // callbacks.
            MoveFinishedCommandProperty = DependencyProperty.Register("MoveFinishedCommand", typeof(ICommand), typeof(NewPreviewControl));

            #endregion Preview Control Dependency Properties

            // This override makes WPF look up the theme style keyed by the NewPreviewControl type,
            // not the one inherited from UserControl. Without it, the control would pick up
            // UserControl's default style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NewPreviewControl), new FrameworkPropertyMetadata(typeof(NewPreviewControl)));
        }
    }
}
