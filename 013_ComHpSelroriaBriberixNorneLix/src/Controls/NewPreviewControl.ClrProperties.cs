/*
 * Gives NewPreviewControl ordinary .NET properties that forward to its dependency property store:
 * every getter reads the value for a matching identifier with GetValue and casts it to the
 * declared type, and every setter hands the new value to SetValue. No fields are kept here, so the
 * dependency property system holds every value and applies its usual precedence, change
 * notification and binding rules. The first group mirrors names from BasePreviewControls and is
 * mostly strings ending in Path, plus converters, flags, two cursors and a style. The second
 * mirrors PreviewControl with styles, sizes, flags, an alignment and ruler settings. No call order
 * is required between any of these members.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
#region PlatenPreviewControl

    #region NewPreviewControl

    /// <summary>
    /// Interaction logic for NewPreviewControl.xaml
    /// </summary>
    public partial class NewPreviewControl : UserControl
    {
        #region CLR Properties for BasePreviewControls

        #region BasePreviewControlWidthPath

        /// <summary>
        /// See <see cref="BasePreviewControls.WidthPathProperty"/>.
        /// </summary>
        public string BasePreviewControlWidthPath
        {
            // GetValue returns the effective value, which WPF picks by precedence: a local value
            // first, then style and template setters, then inherited values, then the default. So
            // this getter can report a value that was never assigned through the setter below, for
            // example one supplied by a style.
            get { return (string)GetValue(BasePreviewControlWidthPathProperty); }
            // SetValue stores a local value, and a local value outranks style setters. XAML
            // attributes and data bindings write BasePreviewControlWidthPathProperty directly and
            // never call this setter, so any code added here would run only for callers that
            // assign the property from C#.
            set { SetValue(BasePreviewControlWidthPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlHeightPath

        /// <summary>
        /// See <see cref="BasePreviewControls.HeightPathProperty"/>.
        /// </summary>
        public string BasePreviewControlHeightPath
        {
            // GetValue and SetValue check the calling thread. Reading or writing this property
            // from a thread other than the one that owns the control throws
            // InvalidOperationException, so background work has to marshal through the control's
            // Dispatcher first.
            get { return (string)GetValue(BasePreviewControlHeightPathProperty); }
            // The string is stored exactly as passed. The wrapper neither trims nor validates it,
            // so a misspelled name is not caught when it is assigned.
            set { SetValue(BasePreviewControlHeightPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlClipToBoundsPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ClipToBoundsPathProperty"/>.
        /// </summary>
        public string BasePreviewControlClipToBoundsPath
        {
            // Despite the name, the value kept here is text, not a bool. Setting "True" stores
            // that four-character string, and nothing in this wrapper reads it as a flag.
            get { return (string)GetValue(BasePreviewControlClipToBoundsPathProperty); }
            // No conversion happens on the way in: value is already a string, so SetValue receives
            // it unchanged, including when it is null or empty. Null and the empty string are
            // stored as two different values.
            set { SetValue(BasePreviewControlClipToBoundsPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlItemsPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ItemsPathProperty"/>.
        /// </summary>
        public string BasePreviewControlItemsPath
        {
            // The (string) cast accepts null without throwing. A null result can mean either an
            // explicit null local value or no value set anywhere, and this getter cannot tell the
            // two apart.
            get { return (string)GetValue(BasePreviewControlItemsPathProperty); }
            // Assigning null stores null as a local value, which still hides any style setter for
            // this property. Only ClearValue on BasePreviewControlItemsPathProperty removes the
            // local value and lets a style or the default show through again.
            set { SetValue(BasePreviewControlItemsPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlImageSourcePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ImageSourcePathProperty"/>.
        /// </summary>
        public string BasePreviewControlImageSourcePath
        {
            // A binding in markup that targets this property reads and writes
            // BasePreviewControlImageSourcePathProperty directly, not through this getter. The
            // getter is therefore reached only from code.
            get { return (string)GetValue(BasePreviewControlImageSourcePathProperty); }
            set { SetValue(BasePreviewControlImageSourcePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlHighResolutionImageSourcePath

        /// <summary>
        /// See <see cref="BasePreviewControls.HighResolutionImageSourcePathProperty"/>.
        /// </summary>
        public string BasePreviewControlHighResolutionImageSourcePath
        {
            // This property is stored under its own identifier, separate from the image source
            // path above. Setting one of the two strings never changes the other.
            get { return (string)GetValue(BasePreviewControlHighResolutionImageSourcePathProperty); }
            set { SetValue(BasePreviewControlHighResolutionImageSourcePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlHighResolutionImageAreaPath

        /// <summary>
        /// See <see cref="BasePreviewControls.HighResolutionImageAreaPathProperty"/>.
        /// </summary>
        public string BasePreviewControlHighResolutionImageAreaPath
        {
            // The (string) cast is a reference conversion, not a parse. It returns the stored
            // object itself and throws InvalidCastException if a non-string object was ever stored
            // under this identifier.
            get { return (string)GetValue(BasePreviewControlHighResolutionImageAreaPathProperty); }
            set { SetValue(BasePreviewControlHighResolutionImageAreaPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlClearHighResolutionCachePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ClearHighResolutionCachePathProperty"/>.
        /// </summary>
        public string BasePreviewControlClearHighResolutionCachePath
        {
            // Only the text is stored. Assigning this property does not clear anything by itself,
            // because the setter does nothing beyond calling SetValue.
            get { return (string)GetValue(BasePreviewControlClearHighResolutionCachePathProperty); }
            set { SetValue(BasePreviewControlClearHighResolutionCachePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlItemNamePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ItemNamePathProperty"/>.
        /// </summary>
        public string BasePreviewControlItemNamePath
        {
            // Two controls can hold different name paths at the same time. Each value lives in
            // that instance's own dependency property store, not in anything shared.
            get { return (string)GetValue(BasePreviewControlItemNamePathProperty); }
            set { SetValue(BasePreviewControlItemNamePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlCanBeDraggedPath

        /// <summary>
        /// See <see cref="BasePreviewControls.CanBeDraggedPathProperty"/>.
        /// </summary>
        public string BasePreviewControlCanBeDraggedPath
        {
            // This holds a string, not a flag. Assigning it neither enables nor disables dragging
            // here; the wrapper only stores the text under
            // BasePreviewControlCanBeDraggedPathProperty.
            get { return (string)GetValue(BasePreviewControlCanBeDraggedPathProperty); }
            set { SetValue(BasePreviewControlCanBeDraggedPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlAllowsOverflowingPath

        /// <summary>
        /// See <see cref="BasePreviewControls.AllowsOverflowingPathProperty"/>.
        /// </summary>
        public string BasePreviewControlAllowsOverflowingPath
        {
            // Like the other Path members, this returns whatever text is currently effective. The
            // wrapper does no overflow checking of its own.
            get { return (string)GetValue(BasePreviewControlAllowsOverflowingPathProperty); }
            set { SetValue(BasePreviewControlAllowsOverflowingPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlHorizontalOverflowingToTheLimitPath

        /// <summary>
        /// See <see cref="BasePreviewControls.HorizontalOverflowingToTheLimitPathProperty"/>.
        /// </summary>
        public string BasePreviewControlHorizontalOverflowingToTheLimitPath
        {
            // The horizontal and vertical overflow limits are two separate strings with separate
            // identifiers. Setting the horizontal one leaves the vertical one at its current
            // effective value.
            get { return (string)GetValue(BasePreviewControlHorizontalOverflowingToTheLimitPathProperty); }
            set { SetValue(BasePreviewControlHorizontalOverflowingToTheLimitPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlVerticalOverflowingToTheLimitPath

        /// <summary>
        /// See <see cref="BasePreviewControls.VerticalOverflowingToTheLimitPathProperty"/>.
        /// </summary>
        public string BasePreviewControlVerticalOverflowingToTheLimitPath
        {
            // The getter casts to string, so it fails only if a non-string object was stored. A
            // missing value comes back as null rather than throwing.
            get { return (string)GetValue(BasePreviewControlVerticalOverflowingToTheLimitPathProperty); }
            set { SetValue(BasePreviewControlVerticalOverflowingToTheLimitPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlDropItemCommandPath

        /// <summary>
        /// See <see cref="BasePreviewControls.DropItemCommandPathProperty"/>.
        /// </summary>
        public string BasePreviewControlDropItemCommandPath
        {
            // This stores text, not an ICommand. No command is created, checked with CanExecute or
            // run by assigning it.
            get { return (string)GetValue(BasePreviewControlDropItemCommandPathProperty); }
            set { SetValue(BasePreviewControlDropItemCommandPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlDragItemCommandPath

        /// <summary>
        /// See <see cref="BasePreviewControls.DragItemCommandPathProperty"/>.
        /// </summary>
        public string BasePreviewControlDragItemCommandPath
        {
            // The drag and drop command paths are independent values. Setting one does not fill in
            // or clear the other.
            get { return (string)GetValue(BasePreviewControlDragItemCommandPathProperty); }
            set { SetValue(BasePreviewControlDragItemCommandPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlScalingModePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ScalingModePathProperty"/>.
        /// </summary>
        public string BasePreviewControlScalingModePath
        {
            // Only the scaling mode text is held here. Its converter is a separate property just
            // below, and this wrapper does not link the two.
            get { return (string)GetValue(BasePreviewControlScalingModePathProperty); }
            set { SetValue(BasePreviewControlScalingModePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlScalingModeConverter

        /// <summary>
        /// See <see cref="BasePreviewControls.ScalingModeConverterProperty"/>.
        /// </summary>
        public IValueConverter BasePreviewControlScalingModeConverter
        {
            // The converter is stored as an IValueConverter object. It can be set without the
            // ScalingModePath string above and vice versa, and a null converter is stored as
            // given.
            get { return (IValueConverter)GetValue(BasePreviewControlScalingModeConverterProperty); }
            // The same converter instance assigned here can also be assigned to other controls. A
            // converter that keeps internal state would then be shared by all of them.
            set { SetValue(BasePreviewControlScalingModeConverterProperty, value); }
        }

        #endregion

        #region BasePreviewControlLeftEdgeScalingPath

        /// <summary>
        /// See <see cref="BasePreviewControls.LeftEdgeScalingPathProperty"/>.
        /// </summary>
        public string BasePreviewControlLeftEdgeScalingPath
        {
            // Each of the four edge scaling paths (left, right, top and bottom) has its own
            // identifier. Changing the left one through this setter leaves the right, top and
            // bottom values untouched.
            get { return (string)GetValue(BasePreviewControlLeftEdgeScalingPathProperty); }
            set { SetValue(BasePreviewControlLeftEdgeScalingPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlRightEdgeScalingPath

        /// <summary>
        /// See <see cref="BasePreviewControls.RightEdgeScalingPathProperty"/>.
        /// </summary>
        public string BasePreviewControlRightEdgeScalingPath
        {
            // Same pattern as the left edge: the getter casts the effective value to string.
            // Unless a non-string object was stored, the worst case is a null result.
            get { return (string)GetValue(BasePreviewControlRightEdgeScalingPathProperty); }
            set { SetValue(BasePreviewControlRightEdgeScalingPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTopEdgeScalingPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TopEdgeScalingPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTopEdgeScalingPath
        {
            // No relationship between the top and bottom edge strings is checked. Both may hold
            // the same text, or either may be null.
            get { return (string)GetValue(BasePreviewControlTopEdgeScalingPathProperty); }
            set { SetValue(BasePreviewControlTopEdgeScalingPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlBottomEdgeScalingPath

        /// <summary>
        /// See <see cref="BasePreviewControls.BottomEdgeScalingPathProperty"/>.
        /// </summary>
        public string BasePreviewControlBottomEdgeScalingPath
        {
            // The bottom edge value completes the set of four edge paths. Like the others, it is a
            // plain string read through GetValue.
            get { return (string)GetValue(BasePreviewControlBottomEdgeScalingPathProperty); }
            set { SetValue(BasePreviewControlBottomEdgeScalingPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlScalingStartedCommandPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ScalingStartedCommandPathProperty"/>.
        /// </summary>
        public string BasePreviewControlScalingStartedCommandPath
        {
            // The start command path is stored as text only. Assigning it does not subscribe to or
            // start any scaling.
            get { return (string)GetValue(BasePreviewControlScalingStartedCommandPathProperty); }
            set { SetValue(BasePreviewControlScalingStartedCommandPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlScalingFinishedCommandPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ScalingFinishedCommandPathProperty"/>.
        /// </summary>
        public string BasePreviewControlScalingFinishedCommandPath
        {
            // Kept separate from the start command path above, so a caller can set only one of the
            // pair and leave the other null.
            get { return (string)GetValue(BasePreviewControlScalingFinishedCommandPathProperty); }
            set { SetValue(BasePreviewControlScalingFinishedCommandPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlMinimumScalingWidthPath

        /// <summary>
        /// See <see cref="BasePreviewControls.MinimumScalingWidthPathProperty"/>.
        /// </summary>
        public string BasePreviewControlMinimumScalingWidthPath
        {
            // This is a path string, not a number. No minimum is enforced by this setter, and a
            // value such as "10" is stored as text rather than parsed.
            get { return (string)GetValue(BasePreviewControlMinimumScalingWidthPathProperty); }
            set { SetValue(BasePreviewControlMinimumScalingWidthPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlMinimumScalingHeightPath

        /// <summary>
        /// See <see cref="BasePreviewControls.MinimumScalingHeightPathProperty"/>.
        /// </summary>
        public string BasePreviewControlMinimumScalingHeightPath
        {
            // The minimum height text is stored independently of the minimum width text. Neither
            // setter compares the two values.
            get { return (string)GetValue(BasePreviewControlMinimumScalingHeightPathProperty); }
            set { SetValue(BasePreviewControlMinimumScalingHeightPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlHideItemPath

        /// <summary>
        /// See <see cref="BasePreviewControls.HideItemPathProperty"/>.
        /// </summary>
        public string BasePreviewControlHideItemPath
        {
            // Assigning this string does not hide anything directly. The setter stores the text
            // and nothing else.
            get { return (string)GetValue(BasePreviewControlHideItemPathProperty); }
            set { SetValue(BasePreviewControlHideItemPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowBorderPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowBorderPathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowBorderPath
        {
            // Reading this gives the effective string, which a style setter can supply when no
            // local value has been assigned.
            get { return (string)GetValue(BasePreviewControlShowBorderPathProperty); }
            set { SetValue(BasePreviewControlShowBorderPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowLeftCuttingLinePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowLeftCuttingLinePathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowLeftCuttingLinePath
        {
            // The cutting line settings come in pairs per side: a show path and an is-warning
            // path. Each of the eight strings is stored under its own identifier.
            get { return (string)GetValue(BasePreviewControlShowLeftCuttingLinePathProperty); }
            set { SetValue(BasePreviewControlShowLeftCuttingLinePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlLeftCuttingLineIsWarningPath

        /// <summary>
        /// See <see cref="BasePreviewControls.LeftCuttingLineIsWarningPathProperty"/>.
        /// </summary>
        public string BasePreviewControlLeftCuttingLineIsWarningPath
        {
            // This warning path is independent of the show path above. Setting it does not change
            // whether the left line's show path is set.
            get { return (string)GetValue(BasePreviewControlLeftCuttingLineIsWarningPathProperty); }
            set { SetValue(BasePreviewControlLeftCuttingLineIsWarningPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowRightCuttingLinePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowRightCuttingLinePathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowRightCuttingLinePath
        {
            // The right side's show path follows the same rule as the left one: it stores text
            // only and checks nothing.
            get { return (string)GetValue(BasePreviewControlShowRightCuttingLinePathProperty); }
            set { SetValue(BasePreviewControlShowRightCuttingLinePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlRightCuttingLineIsWarningPath

        /// <summary>
        /// See <see cref="BasePreviewControls.RightCuttingLineIsWarningPathProperty"/>.
        /// </summary>
        public string BasePreviewControlRightCuttingLineIsWarningPath
        {
            // The cast here throws InvalidCastException only if a non-string object was stored
            // under BasePreviewControlRightCuttingLineIsWarningPathProperty.
            get { return (string)GetValue(BasePreviewControlRightCuttingLineIsWarningPathProperty); }
            set { SetValue(BasePreviewControlRightCuttingLineIsWarningPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowTopCuttingLinePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowTopCuttingLinePathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowTopCuttingLinePath
        {
            // The top and bottom cutting line paths mirror the left and right ones, with one
            // string per side and per role.
            get { return (string)GetValue(BasePreviewControlShowTopCuttingLinePathProperty); }
            set { SetValue(BasePreviewControlShowTopCuttingLinePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTopCuttingLineIsWarningPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TopCuttingLineIsWarningPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTopCuttingLineIsWarningPath
        {
            // An empty string and null are different stored values here. The wrapper does not turn
            // one into the other.
            get { return (string)GetValue(BasePreviewControlTopCuttingLineIsWarningPathProperty); }
            set { SetValue(BasePreviewControlTopCuttingLineIsWarningPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowBottomCuttingLinePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowBottomCuttingLinePathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowBottomCuttingLinePath
        {
            // Each side's value lives in this control's dependency property store, so changing it
            // on one NewPreviewControl does not affect another instance.
            get { return (string)GetValue(BasePreviewControlShowBottomCuttingLinePathProperty); }
            set { SetValue(BasePreviewControlShowBottomCuttingLinePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlBottomCuttingLineIsWarningPath

        /// <summary>
        /// See <see cref="BasePreviewControls.BottomCuttingLineIsWarningPathProperty"/>.
        /// </summary>
        public string BasePreviewControlBottomCuttingLineIsWarningPath
        {
            // This is the last of the eight cutting line strings. Like the rest, it is read and
            // written as a plain string.
            get { return (string)GetValue(BasePreviewControlBottomCuttingLineIsWarningPathProperty); }
            set { SetValue(BasePreviewControlBottomCuttingLineIsWarningPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlVTrimmerMarginPath

        /// <summary>
        /// See <see cref="BasePreviewControls.VTrimmerMarginPathProperty"/>.
        /// </summary>
        public string BasePreviewControlVTrimmerMarginPath
        {
            // This margin value is a path string, not a Thickness or a number. Setting "5" stores
            // the text "5".
            get { return (string)GetValue(BasePreviewControlVTrimmerMarginPathProperty); }
            set { SetValue(BasePreviewControlVTrimmerMarginPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowLeftVTrimmerPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowLeftVTrimmerPathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowLeftVTrimmerPath
        {
            // The left and right trimmer paths are stored separately from the margin path above
            // and from each other.
            get { return (string)GetValue(BasePreviewControlShowLeftVTrimmerPathProperty); }
            set { SetValue(BasePreviewControlShowLeftVTrimmerPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowRightVTrimmerPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowRightVTrimmerPathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowRightVTrimmerPath
        {
            // Writing a string equal to the current effective one raises no change notification
            // for the property.
            get { return (string)GetValue(BasePreviewControlShowRightVTrimmerPathProperty); }
            set { SetValue(BasePreviewControlShowRightVTrimmerPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlIsBorderlessPath

        /// <summary>
        /// See <see cref="BasePreviewControls.IsBorderlessPathProperty"/>.
        /// </summary>
        public string BasePreviewControlIsBorderlessPath
        {
            // A string, not a bool. The wrapper itself has no notion of borderless mode; it only
            // stores the text.
            get { return (string)GetValue(BasePreviewControlIsBorderlessPathProperty); }
            set { SetValue(BasePreviewControlIsBorderlessPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowBottomHorizontalCutterPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowBottomHorizontalCutterPathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowBottomHorizontalCutterPath
        {
            // Only the bottom side has a horizontal cutter path in this group. It is stored like
            // every other path string.
            get { return (string)GetValue(BasePreviewControlShowBottomHorizontalCutterPathProperty); }
            set { SetValue(BasePreviewControlShowBottomHorizontalCutterPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowLeftWarningLinePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowLeftWarningLinePathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowLeftWarningLinePath
        {
            // The four warning line paths (left, right, top and bottom) are separate from the
            // cutting line warning paths above. Each has its own identifier.
            get { return (string)GetValue(BasePreviewControlShowLeftWarningLinePathProperty); }
            set { SetValue(BasePreviewControlShowLeftWarningLinePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowRightWarningLinePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowRightWarningLinePathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowRightWarningLinePath
        {
            // The effective value may come from a style setter when no local value exists.
            // Assigning through this setter then overrides the style.
            get { return (string)GetValue(BasePreviewControlShowRightWarningLinePathProperty); }
            set { SetValue(BasePreviewControlShowRightWarningLinePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowTopWarningLinePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowTopWarningLinePathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowTopWarningLinePath
        {
            // Thread rules apply as for every member here: call this only on the thread that owns
            // the control.
            get { return (string)GetValue(BasePreviewControlShowTopWarningLinePathProperty); }
            set { SetValue(BasePreviewControlShowTopWarningLinePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowBottomWarningLinePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowBottomWarningLinePathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowBottomWarningLinePath
        {
            // This completes the set of four warning line strings. None of them is checked against
            // the others.
            get { return (string)GetValue(BasePreviewControlShowBottomWarningLinePathProperty); }
            set { SetValue(BasePreviewControlShowBottomWarningLinePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowCropMarksPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowCropMarksPathProperty"/>.
        /// </summary>
        public string BasePreviewControlShowCropMarksPath
        {
            // This stores a single string for crop marks, not one per side like the cutting and
            // warning lines.
            get { return (string)GetValue(BasePreviewControlShowCropMarksPathProperty); }
            set { SetValue(BasePreviewControlShowCropMarksPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlIsSelectedPath

        /// <summary>
        /// See <see cref="BasePreviewControls.IsSelectedPathProperty"/>.
        /// </summary>
        public string BasePreviewControlIsSelectedPath
        {
            // The selection state path is stored as text. Assigning it neither selects nor
            // deselects anything.
            get { return (string)GetValue(BasePreviewControlIsSelectedPathProperty); }
            set { SetValue(BasePreviewControlIsSelectedPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlIsSelectablePath

        /// <summary>
        /// See <see cref="BasePreviewControls.IsSelectablePathProperty"/>.
        /// </summary>
        public string BasePreviewControlIsSelectablePath
        {
            // The selectable and selected paths are independent. Nothing here stops a caller from
            // setting one without the other.
            get { return (string)GetValue(BasePreviewControlIsSelectablePathProperty); }
            set { SetValue(BasePreviewControlIsSelectablePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlSelectedItemCommandPath

        /// <summary>
        /// See <see cref="BasePreviewControls.SelectedItemCommandPathProperty"/>.
        /// </summary>
        public string BasePreviewControlSelectedItemCommandPath
        {
            // This command path is text, not an ICommand instance. Nothing is executed when it is
            // assigned.
            get { return (string)GetValue(BasePreviewControlSelectedItemCommandPathProperty); }
            set { SetValue(BasePreviewControlSelectedItemCommandPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlSelectedItemDoubleClickCommandPath

        /// <summary>
        /// See <see cref="BasePreviewControls.SelectedItemDoubleClickCommandPathProperty"/>.
        /// </summary>
        public string BasePreviewControlSelectedItemDoubleClickCommandPath
        {
            // The double-click command path is kept apart from the single selection command path
            // above, so the two can name different things.
            get { return (string)GetValue(BasePreviewControlSelectedItemDoubleClickCommandPathProperty); }
            set { SetValue(BasePreviewControlSelectedItemDoubleClickCommandPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlIsAreaSelectionsBoundariesSourcePath

        /// <summary>
        /// See <see cref="BasePreviewControls.IsAreaSelectionsBoundariesSourcePathProperty"/>.
        /// </summary>
        public string BasePreviewControlIsAreaSelectionsBoundariesSourcePath
        {
            // Like the other Path members, this returns whatever text is effective, or null.
            get { return (string)GetValue(BasePreviewControlIsAreaSelectionsBoundariesSourcePathProperty); }
            set { SetValue(BasePreviewControlIsAreaSelectionsBoundariesSourcePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlIsInteractionEnabled

        /// <summary>
        /// See <see cref="BasePreviewControls.IsInteractionEnabledProperty"/>.
        /// </summary>
        public bool BasePreviewControlIsInteractionEnabled
        {
            // Unlike its neighbours, this holds a bool value itself rather than a path string. The
            // getter unboxes the stored object, which must be a boxed bool.
            get { return (bool)GetValue(BasePreviewControlIsInteractionEnabledProperty); }
            // Writing a value equal to the current effective one raises no change notification.
            // Writing false, true, true in sequence starting from false therefore produces only
            // one change.
            set { SetValue(BasePreviewControlIsInteractionEnabledProperty, value); }
        }

        #endregion

        #region BasePreviewControlIgnoredForUserInteractionPath

        /// <summary>
        /// See <see cref="BasePreviewControls.IgnoredForUserInteractionPathProperty"/>.
        /// </summary>
        public string BasePreviewControlIgnoredForUserInteractionPath
        {
            // Back to a path string after the bool above. The cast to string succeeds on null.
            get { return (string)GetValue(BasePreviewControlIgnoredForUserInteractionPathProperty); }
            set { SetValue(BasePreviewControlIgnoredForUserInteractionPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlInteractionGroupPath

        /// <summary>
        /// See <see cref="BasePreviewControls.InteractionGroupPathProperty"/>.
        /// </summary>
        public string BasePreviewControlInteractionGroupPath
        {
            // The interaction group path is text. Assigning it does not form any group by itself.
            get { return (string)GetValue(BasePreviewControlInteractionGroupPathProperty); }
            set { SetValue(BasePreviewControlInteractionGroupPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlEnforceInteractionGroupForMovementPath

        /// <summary>
        /// See <see cref="BasePreviewControls.EnforceInteractionGroupForMovementPathProperty"/>.
        /// </summary>
        public string BasePreviewControlEnforceInteractionGroupForMovementPath
        {
            // The movement and scaling enforcement paths are separate values, so each can be set
            // without the other.
            get { return (string)GetValue(BasePreviewControlEnforceInteractionGroupForMovementPathProperty); }
            set { SetValue(BasePreviewControlEnforceInteractionGroupForMovementPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlEnforceInteractionGroupForScalingPath

        /// <summary>
        /// See <see cref="BasePreviewControls.EnforceInteractionGroupForScalingPathProperty"/>.
        /// </summary>
        public string BasePreviewControlEnforceInteractionGroupForScalingPath
        {
            // This is the scaling counterpart of the movement path above. It is stored under its
            // own identifier.
            get { return (string)GetValue(BasePreviewControlEnforceInteractionGroupForScalingPathProperty); }
            set { SetValue(BasePreviewControlEnforceInteractionGroupForScalingPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlEnforceDistancesOnInteractionGroupPath

        /// <summary>
        /// See <see cref="BasePreviewControls.EnforceDistancesOnInteractionGroupPathProperty"/>.
        /// </summary>
        public string BasePreviewControlEnforceDistancesOnInteractionGroupPath
        {
            // The distance enforcement path is a third, independent string in the interaction
            // group settings.
            get { return (string)GetValue(BasePreviewControlEnforceDistancesOnInteractionGroupPathProperty); }
            set { SetValue(BasePreviewControlEnforceDistancesOnInteractionGroupPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlAllowDragCursor

        /// <summary>
        /// See <see cref="BasePreviewControls.AllowDragCursorProperty"/>.
        /// </summary>
        public Cursor BasePreviewControlAllowDragCursor
        {
            // This holds a Cursor object directly rather than a path. The getter returns whatever
            // Cursor is effective, or null.
            get { return (Cursor)GetValue(BasePreviewControlAllowDragCursorProperty); }
            set { SetValue(BasePreviewControlAllowDragCursorProperty, value); }
        }

        #endregion

        #region BasePreviewControlActualDragCursor

        /// <summary>
        /// See <see cref="BasePreviewControls.ActualDragCursorProperty"/>.
        /// </summary>
        public Cursor BasePreviewControlActualDragCursor
        {
            // The allow and actual drag cursors are two separate properties. Setting one does not
            // copy its value into the other.
            get { return (Cursor)GetValue(BasePreviewControlActualDragCursorProperty); }
            set { SetValue(BasePreviewControlActualDragCursorProperty, value); }
        }

        #endregion

        #region BasePreviewControlAlternativeBackgroundPath

        /// <summary>
        /// See <see cref="BasePreviewControls.AlternativeBackgroundPathProperty"/>.
        /// </summary>
        public string BasePreviewControlAlternativeBackgroundPath
        {
            // The alternative background path is stored as text, not as a Brush.
            get { return (string)GetValue(BasePreviewControlAlternativeBackgroundPathProperty); }
            set { SetValue(BasePreviewControlAlternativeBackgroundPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextPath
        {
            // The text content path and the many text formatting settings that follow are all
            // independent values on this control.
            get { return (string)GetValue(BasePreviewControlTextPathProperty); }
            set { SetValue(BasePreviewControlTextPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextFontFamilyPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextFontFamilyPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextFontFamilyPath
        {
            // The font family arrives as a path string. Turning it into a font is the job of
            // whatever reads it together with the converter below, not of this wrapper.
            get { return (string)GetValue(BasePreviewControlTextFontFamilyPathProperty); }
            set { SetValue(BasePreviewControlTextFontFamilyPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextFontFamilyConverter

        /// <summary>
        /// See <see cref="BasePreviewControls.TextFontFamilyConverterProperty"/>.
        /// </summary>
        public IValueConverter BasePreviewControlTextFontFamilyConverter
        {
            // This stores a converter object rather than text. A null converter is a valid stored
            // value.
            get { return (IValueConverter)GetValue(BasePreviewControlTextFontFamilyConverterProperty); }
            set { SetValue(BasePreviewControlTextFontFamilyConverterProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextFontSizePath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextFontSizePathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextFontSizePath
        {
            // The font size path has no converter property in this group, unlike family, style and
            // weight.
            get { return (string)GetValue(BasePreviewControlTextFontSizePathProperty); }
            set { SetValue(BasePreviewControlTextFontSizePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextFontStylePath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextFontStylePathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextFontStylePath
        {
            // The font style text and its converter are stored separately. The wrapper does not
            // check whether the converter accepts the text.
            get { return (string)GetValue(BasePreviewControlTextFontStylePathProperty); }
            set { SetValue(BasePreviewControlTextFontStylePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextFontStyleConverter

        /// <summary>
        /// See <see cref="BasePreviewControls.TextFontStyleConverterProperty"/>.
        /// </summary>
        public IValueConverter BasePreviewControlTextFontStyleConverter
        {
            // Getter cast to IValueConverter: a stored object that does not implement the
            // interface would throw InvalidCastException.
            get { return (IValueConverter)GetValue(BasePreviewControlTextFontStyleConverterProperty); }
            set { SetValue(BasePreviewControlTextFontStyleConverterProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextFontWeightPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextFontWeightPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextFontWeightPath
        {
            // The font weight path follows the same path-plus-converter arrangement as family and
            // style.
            get { return (string)GetValue(BasePreviewControlTextFontWeightPathProperty); }
            set { SetValue(BasePreviewControlTextFontWeightPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextFontWeightConverter

        /// <summary>
        /// See <see cref="BasePreviewControls.TextFontWeightConverterProperty"/>.
        /// </summary>
        public IValueConverter BasePreviewControlTextFontWeightConverter
        {
            // The converter is held by reference, so assigning it again with the same instance
            // raises no change notification.
            get { return (IValueConverter)GetValue(BasePreviewControlTextFontWeightConverterProperty); }
            set { SetValue(BasePreviewControlTextFontWeightConverterProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextHorizontalAlignmentPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextHorizontalAlignmentPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextHorizontalAlignmentPath
        {
            // The alignment path is text, not a HorizontalAlignment value. Any parsing is left to
            // its converter, which is stored below.
            get { return (string)GetValue(BasePreviewControlTextHorizontalAlignmentPathProperty); }
            set { SetValue(BasePreviewControlTextHorizontalAlignmentPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextHorizontalAlignmentConverter

        /// <summary>
        /// See <see cref="BasePreviewControls.TextHorizontalAlignmentConverterProperty"/>.
        /// </summary>
        public IValueConverter BasePreviewControlTextHorizontalAlignmentConverter
        {
            // This holds the horizontal alignment converter, which is separate from the vertical
            // one further down.
            get { return (IValueConverter)GetValue(BasePreviewControlTextHorizontalAlignmentConverterProperty); }
            set { SetValue(BasePreviewControlTextHorizontalAlignmentConverterProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextVerticalAlignmentPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextVerticalAlignmentPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextVerticalAlignmentPath
        {
            // The vertical alignment text is stored independently of the horizontal one.
            get { return (string)GetValue(BasePreviewControlTextVerticalAlignmentPathProperty); }
            set { SetValue(BasePreviewControlTextVerticalAlignmentPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextVerticalAlignmentConverter

        /// <summary>
        /// See <see cref="BasePreviewControls.TextVerticalAlignmentConverterProperty"/>.
        /// </summary>
        public IValueConverter BasePreviewControlTextVerticalAlignmentConverter
        {
            // The vertical alignment converter may be null while the path above is set. The
            // wrapper does not require both.
            get { return (IValueConverter)GetValue(BasePreviewControlTextVerticalAlignmentConverterProperty); }
            set { SetValue(BasePreviewControlTextVerticalAlignmentConverterProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextHorizontalMarginPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextHorizontalMarginPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextHorizontalMarginPath
        {
            // The horizontal and vertical margins are two path strings that share the single
            // margin converter below.
            get { return (string)GetValue(BasePreviewControlTextHorizontalMarginPathProperty); }
            set { SetValue(BasePreviewControlTextHorizontalMarginPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextVerticalMarginPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextVerticalMarginPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextVerticalMarginPath
        {
            // This vertical margin text is stored without checks, exactly like the horizontal one.
            get { return (string)GetValue(BasePreviewControlTextVerticalMarginPathProperty); }
            set { SetValue(BasePreviewControlTextVerticalMarginPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextMarginConverter

        /// <summary>
        /// See <see cref="BasePreviewControls.TextMarginConverterProperty"/>.
        /// </summary>
        public IValueConverter BasePreviewControlTextMarginConverter
        {
            // A single converter property serves both margin paths above. Replacing it affects
            // whatever uses either of them.
            get { return (IValueConverter)GetValue(BasePreviewControlTextMarginConverterProperty); }
            set { SetValue(BasePreviewControlTextMarginConverterProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextForegroundPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextForegroundPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextForegroundPath
        {
            // The foreground arrives as a path string, not a Brush, and has its own converter
            // below.
            get { return (string)GetValue(BasePreviewControlTextForegroundPathProperty); }
            set { SetValue(BasePreviewControlTextForegroundPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextForegroundConverter

        /// <summary>
        /// See <see cref="BasePreviewControls.TextForegroundConverterProperty"/>.
        /// </summary>
        public IValueConverter BasePreviewControlTextForegroundConverter
        {
            // This foreground converter is stored separately from every other text converter in
            // this group.
            get { return (IValueConverter)GetValue(BasePreviewControlTextForegroundConverterProperty); }
            set { SetValue(BasePreviewControlTextForegroundConverterProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextOpacityPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextOpacityPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextOpacityPath
        {
            // The opacity path has no converter in this group. It is stored as plain text.
            get { return (string)GetValue(BasePreviewControlTextOpacityPathProperty); }
            set { SetValue(BasePreviewControlTextOpacityPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextMainRotationPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextMainRotationPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextMainRotationPath
        {
            // The main rotation and the rotation below are two distinct path strings. Only the
            // latter has a converter property here.
            get { return (string)GetValue(BasePreviewControlTextMainRotationPathProperty); }
            set { SetValue(BasePreviewControlTextMainRotationPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextRotationPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextRotationPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextRotationPath
        {
            // Stored independently of the main rotation path above. Setting one leaves the other
            // unchanged.
            get { return (string)GetValue(BasePreviewControlTextRotationPathProperty); }
            set { SetValue(BasePreviewControlTextRotationPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextRotationConverter

        /// <summary>
        /// See <see cref="BasePreviewControls.TextRotationConverterProperty"/>.
        /// </summary>
        public IValueConverter BasePreviewControlTextRotationConverter
        {
            // This holds the rotation converter object that is paired by name with the rotation
            // path above.
            get { return (IValueConverter)GetValue(BasePreviewControlTextRotationConverterProperty); }
            set { SetValue(BasePreviewControlTextRotationConverterProperty, value); }
        }

        #endregion

        #region BasePreviewControlShowTextBorders

        /// <summary>
        /// See <see cref="BasePreviewControls.ShowTextBordersProperty"/>.
        /// </summary>
        public bool BasePreviewControlShowTextBorders
        {
            // A bool value rather than a path. The stored object must be a boxed bool for the
            // unboxing cast to succeed.
            get { return (bool)GetValue(BasePreviewControlShowTextBordersProperty); }
            // A bool parameter can never be null, so this setter always stores true or false.
            set { SetValue(BasePreviewControlShowTextBordersProperty, value); }
        }

        #endregion

        #region BasePreviewControlTextIsSelectedPath

        /// <summary>
        /// See <see cref="BasePreviewControls.TextIsSelectedPathProperty"/>.
        /// </summary>
        public string BasePreviewControlTextIsSelectedPath
        {
            // This is the selection path for text, kept separate from the item selection path
            // earlier.
            get { return (string)GetValue(BasePreviewControlTextIsSelectedPathProperty); }
            set { SetValue(BasePreviewControlTextIsSelectedPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlAllowOffCenteredTexts

        /// <summary>
        /// See <see cref="BasePreviewControls.AllowOffCenteredTextsProperty"/>.
        /// </summary>
        public bool BasePreviewControlAllowOffCenteredTexts
        {
            // Another directly held bool. Writing the same value again raises no change
            // notification.
            get { return (bool)GetValue(BasePreviewControlAllowOffCenteredTextsProperty); }
            set { SetValue(BasePreviewControlAllowOffCenteredTextsProperty, value); }
        }

        #endregion

        #region BasePreviewControlStyle

        /// <summary>
        /// See <see cref="BasePreviewControls.StyleProperty"/>.
        /// </summary>
        public Style BasePreviewControlStyle
        {
            // This returns a Style object. Once WPF has applied a Style it is sealed and cannot be
            // edited, so changing appearance means assigning a different Style rather than
            // modifying the returned one.
            get { return (Style)GetValue(BasePreviewControlStyleProperty); }
            // Assigning null stores null as a local value instead of clearing it, so a style or
            // default value for this property is still hidden.
            set { SetValue(BasePreviewControlStyleProperty, value); }
        }

        #endregion

        #region BasePreviewControlChildrenImagePath

        /// <summary>
        /// See <see cref="BasePreviewControls.ChildrenImagePathProperty"/>.
        /// </summary>
        public string BasePreviewControlChildrenImagePath
        {
            // The children image settings start here: an image path followed by width, height,
            // text position and gap paths, each stored separately.
            get { return (string)GetValue(BasePreviewControlChildrenImagePathProperty); }
            set { SetValue(BasePreviewControlChildrenImagePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlChildrenImageWidthPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ChildrenImageWidthPathProperty"/>.
        /// </summary>
        public string BasePreviewControlChildrenImageWidthPath
        {
            // The width text is not parsed. A value such as "40" is stored as the string "40".
            get { return (string)GetValue(BasePreviewControlChildrenImageWidthPathProperty); }
            set { SetValue(BasePreviewControlChildrenImageWidthPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlChildrenImageHeightPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ChildrenImageHeightPathProperty"/>.
        /// </summary>
        public string BasePreviewControlChildrenImageHeightPath
        {
            // The height path is independent of the width path. Neither setter compares the two
            // values.
            get { return (string)GetValue(BasePreviewControlChildrenImageHeightPathProperty); }
            set { SetValue(BasePreviewControlChildrenImageHeightPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlChildrenImageTextPositionPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ChildrenImageTextPositionPathProperty"/>.
        /// </summary>
        public string BasePreviewControlChildrenImageTextPositionPath
        {
            // The text position arrives as a path string, and its converter is stored further
            // down.
            get { return (string)GetValue(BasePreviewControlChildrenImageTextPositionPathProperty); }
            set { SetValue(BasePreviewControlChildrenImageTextPositionPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlChildrenImageTextGapPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ChildrenImageTextGapPathProperty"/>.
        /// </summary>
        public string BasePreviewControlChildrenImageTextGapPath
        {
            // The gap path is text. No spacing is computed by this wrapper.
            get { return (string)GetValue(BasePreviewControlChildrenImageTextGapPathProperty); }
            set { SetValue(BasePreviewControlChildrenImageTextGapPathProperty, value); }
        }

        #endregion

        #region BasePreviewControlChildrenImageTextPositionConverter

        /// <summary>
        /// See <see cref="BasePreviewControls.ChildrenImageTextPositionConverterProperty"/>.
        /// </summary>
        public IValueConverter BasePreviewControlChildrenImageTextPositionConverter
        {
            // This converter is paired by name with the text position path above, but the wrapper
            // stores it without checking that path.
            get { return (IValueConverter)GetValue(BasePreviewControlChildrenImageTextPositionConverterProperty); }
            set { SetValue(BasePreviewControlChildrenImageTextPositionConverterProperty, value); }
        }

        #endregion

        #region BasePreviewControlOnlyTextOrChildrenImagePath

        /// <summary>
        /// See <see cref="BasePreviewControls.OnlyTextOrChildrenImagePathProperty"/>.
        /// </summary>
        public string BasePreviewControlOnlyTextOrChildrenImagePath
        {
            // This path is a string despite its either-or name. The wrapper enforces no choice
            // between text and image.
            get { return (string)GetValue(BasePreviewControlOnlyTextOrChildrenImagePathProperty); }
            set { SetValue(BasePreviewControlOnlyTextOrChildrenImagePathProperty, value); }
        }

        #endregion

        #region BasePreviewControlChildOnTopPath

        /// <summary>
        /// See <see cref="BasePreviewControls.ChildOnTopPathProperty"/>.
        /// </summary>
        public string BasePreviewControlChildOnTopPath
        {
            // This is the last member of the BasePreviewControls group. It is a plain string read
            // through GetValue.
            get { return (string)GetValue(BasePreviewControlChildOnTopPathProperty); }
            set { SetValue(BasePreviewControlChildOnTopPathProperty, value); }
        }
        #endregion

        #endregion

        #region CLR Properties for PreviewControl

        /// <summary>
        /// See <see cref="PreviewControl.PrinterMainPanelStyleProperty"/>.
        /// </summary>
        public Style PrinterMainPanelStyle
        {
            // The PreviewControl group starts here. Its styles are stored the same way as
            // BasePreviewControlStyle, so an applied Style comes back sealed.
            get { return (Style)GetValue(PrinterMainPanelStyleProperty); }
            set { SetValue(PrinterMainPanelStyleProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PrinterLeftArmBorderStyleProperty"/>.
        /// </summary>
        public Style PrinterLeftArmBorderStyle
        {
            // The left and right arm styles are separate properties. Setting one does not affect
            // the other.
            get { return (Style)GetValue(PrinterLeftArmBorderStyleProperty); }
            set { SetValue(PrinterLeftArmBorderStyleProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PrinterRightArmBorderStyleProperty"/>.
        /// </summary>
        public Style PrinterRightArmBorderStyle
        {
            // Because a local value outranks a style setter, assigning a Style here takes
            // precedence over one supplied by a style for this property.
            get { return (Style)GetValue(PrinterRightArmBorderStyleProperty); }
            set { SetValue(PrinterRightArmBorderStyleProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PrinterPlatenGrooveBorderStyleProperty"/>.
        /// </summary>
        public Style PrinterPlatenGrooveBorderStyle
        {
            // The groove and groove bevel styles are independent values. Either can be null while
            // the other is set.
            get { return (Style)GetValue(PrinterPlatenGrooveBorderStyleProperty); }
            set { SetValue(PrinterPlatenGrooveBorderStyleProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PrinterPlatenGrooveBevelBorderStyleProperty"/>.
        /// </summary>
        public Style PrinterPlatenGrooveBevelBorderStyle
        {
            // Reading this from another thread throws, just like every other getter here.
            get { return (Style)GetValue(PrinterPlatenGrooveBevelBorderStyleProperty); }
            set { SetValue(PrinterPlatenGrooveBevelBorderStyleProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PrinterCoverBorderStyleProperty"/>.
        /// </summary>
        public Style PrinterCoverBorderStyle
        {
            // Setting null keeps null as the local value; it does not restore an earlier Style.
            get { return (Style)GetValue(PrinterCoverBorderStyleProperty); }
            set { SetValue(PrinterCoverBorderStyleProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PrinterWidthProperty"/>.
        /// </summary>
        public double PrinterWidth
        {
            // Unboxing to double requires the stored object to be a boxed double exactly. A boxed
            // int holding 5 would throw InvalidCastException rather than widen to 5.0.
            get { return (double)GetValue(PrinterWidthProperty); }
            // The value is boxed and passed straight to SetValue. The wrapper does no range check,
            // so negative numbers, NaN and infinity are passed on unchanged.
            set { SetValue(PrinterWidthProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PrinterHeightProperty"/>.
        /// </summary>
        public double PrinterHeight
        {
            // Width and height are separate doubles. Setting one does not keep any ratio with the
            // other.
            get { return (double)GetValue(PrinterHeightProperty); }
            set { SetValue(PrinterHeightProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PrinterPlatenWidthProperty"/>.
        /// </summary>
        public double PrinterPlatenWidth
        {
            // The platen width is independent of PrinterWidth above. Nothing here checks that one
            // is smaller than the other.
            get { return (double)GetValue(PrinterPlatenWidthProperty); }
            set { SetValue(PrinterPlatenWidthProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PrinterCoverHeightProperty"/>.
        /// </summary>
        public double PrinterCoverHeight
        {
            // The cover height is a plain double. Like the other sizes, it is unboxed exactly and
            // passed through without checks.
            get { return (double)GetValue(PrinterCoverHeightProperty); }
            set { SetValue(PrinterCoverHeightProperty, value); }
        }
        /// <summary>
        /// See <see cref="PreviewControl.HidePrinterProperty"/>.
        /// </summary>
        public Boolean HidePrinter
        {
            // Boolean and bool name the same type, so this behaves exactly like the bool members
            // above; only the spelling of the alias differs.
            get { return (Boolean)GetValue(HidePrinterProperty); }
            set { SetValue(HidePrinterProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.RootItemPositionOnPrinterProperty"/>.
        /// </summary>
        public HorizontalAlignment RootItemPositionOnPrinter
        {
            // The getter unboxes an enum value. HorizontalAlignment has Left, Center, Right and
            // Stretch, and a stored numeric 0 unboxes as Left.
            get { return (HorizontalAlignment)GetValue(RootItemPositionOnPrinterProperty); }
            set { SetValue(RootItemPositionOnPrinterProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.TopRulerBorderStyleProperty"/>.
        /// </summary>
        public Style TopRulerBorderStyle
        {
            // The top and left ruler border styles are stored separately from the shared
            // RulersStyle below.
            get { return (Style)GetValue(TopRulerBorderStyleProperty); }
            set { SetValue(TopRulerBorderStyleProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.LeftRulerBorderStyleProperty"/>.
        /// </summary>
        public Style LeftRulerBorderStyle
        {
            // This holds its own Style object. Assigning it does not change TopRulerBorderStyle.
            get { return (Style)GetValue(LeftRulerBorderStyleProperty); }
            set { SetValue(LeftRulerBorderStyleProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.RulersStyleProperty"/>.
        /// </summary>
        public Style RulersStyle
        {
            // This single Style is kept apart from the two ruler border styles above.
            get { return (Style)GetValue(RulersStyleProperty); }
            set { SetValue(RulersStyleProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.RulersUnitsProperty"/>.
        /// </summary>
        public RulerUnit RulersUnits
        {
            // The cast unboxes a RulerUnit value. The stored object must be exactly that type for
            // the cast to succeed.
            get { return (RulerUnit)GetValue(RulersUnitsProperty); }
            set { SetValue(RulersUnitsProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.HideRulersProperty"/>.
        /// </summary>
        public Boolean HideRulers
        {
            // Writing true when the effective value is already true raises no change notification.
            get { return (Boolean)GetValue(HideRulersProperty); }
            set { SetValue(HideRulersProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.RulerSeparationVisibilityProperty"/>.
        /// </summary>
        public Visibility RulerSeparationVisibility
        {
            // This Visibility value belongs to this property, not to the control's own Visibility.
            // Hidden keeps its layout space, Collapsed gives it up, and Visible is 0.
            get { return (Visibility)GetValue(RulerSeparationVisibilityProperty); }
            set { SetValue(RulerSeparationVisibilityProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.ForceRulerResetProperty"/>.
        /// </summary>
        public Boolean ForceRulerReset
        {
            // Equal writes raise no change notification. Setting true while the effective value is
            // already true therefore produces no second change; a caller that needs one must write
            // false and then true.
            get { return (Boolean)GetValue(ForceRulerResetProperty); }
            set { SetValue(ForceRulerResetProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PaperMarginBorderStyleProperty"/>.
        /// </summary>
        public Style PaperMarginBorderStyle
        {
            // The paper margin style is stored on its own, separately from the two margin numbers
            // below.
            get { return (Style)GetValue(PaperMarginBorderStyleProperty); }
            set { SetValue(PaperMarginBorderStyleProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PaperMarginBorderTopMarginProperty"/>.
        /// </summary>
        public double PaperMarginBorderTopMargin
        {
            // The top margin is a double passed through without range checks, so a negative value
            // is stored as given.
            get { return (double)GetValue(PaperMarginBorderTopMarginProperty); }
            set { SetValue(PaperMarginBorderTopMarginProperty, value); }
        }

        /// <summary>
        /// See <see cref="PreviewControl.PaperMarginBorderBottomMarginProperty"/>.
        /// </summary>
        public double PaperMarginBorderBottomMargin
        {
            // The bottom margin is independent of the top one. Nothing here requires the two to be
            // equal or to sum to any limit.
            get { return (double)GetValue(PaperMarginBorderBottomMarginProperty); }
            set { SetValue(PaperMarginBorderBottomMarginProperty, value); }
        }

        #endregion
    }

    #endregion

#endregion
}
