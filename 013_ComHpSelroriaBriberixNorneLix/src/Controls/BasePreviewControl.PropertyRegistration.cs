/*
 * Registers every dependency property of the preview control in one static constructor and then
 * sets which style the control picks up by default. Each registration gives a name, a value type,
 * a default value and, for many, a change callback. Related properties often share one callback,
 * so a change to any member of a group runs the same update. Examples are the scaling settings,
 * the style of each line kind and most text settings. Some registrations also add a coerce
 * callback, which WPF runs before storing a value, so change callbacks and readers see the coerced
 * value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

#pragma warning disable 1591

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls {
	public partial class BasePreviewControl : Canvas {
		/// <summary>
		/// WPF runs this constructor once, before the first instance is created or a static member
		/// is read, so every property and the style key exist before any control does. Registering
		/// the same name twice for the same owner type throws, so each registration can appear only
		/// once.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "In this case the static constructor is relevant to assign the new control's style with default template.")]
		static BasePreviewControl() {
			// AbsoluteCoordinates is the only Boolean here that defaults to true.
			// AbsoluteCoordinatesChanged does not run for that initial value, because change
			// callbacks fire only when a value changes.
			AbsoluteCoordinatesProperty = DependencyProperty.Register("AbsoluteCoordinates", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(true, AbsoluteCoordinatesChanged));
			// The default is null; a new source re-runs the positioning.
			PositioningRelativeSourceProperty = DependencyProperty.Register("PositioningRelativeSource", typeof(BasePreviewControl), typeof(BasePreviewControl), new FrameworkPropertyMetadata(OnPositioningRelativeSourceChanged));
			// The X and Y positions default to Double.NaN rather than 0, so an unset position can
			// be told apart from the origin. Test it with double.IsNaN, since NaN == NaN is false.
			XPositionProperty = DependencyProperty.Register("XPosition", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(Double.NaN, XPositionChanged));
			// Mirrors XPosition with the same NaN default, but has its own callback for the
			// vertical axis.
			YPositionProperty = DependencyProperty.Register("YPosition", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(Double.NaN, YPositionChanged));
			// The callback runs only when a different collection object is assigned. Adding to or
			// removing from the same collection raises nothing through this property.
			ItemsProperty = DependencyProperty.Register("Items", typeof(IEnumerable), typeof(BasePreviewControl), new FrameworkPropertyMetadata(ItemsChanged));
			// The normal and high-resolution bitmaps are separate properties with separate
			// callbacks, and both start null.
			ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(BitmapSource), typeof(BasePreviewControl), new FrameworkPropertyMetadata(ImageSourceChanged));
			HighResolutionImageSourceProperty = DependencyProperty.Register("HighResolutionImageSource", typeof(BitmapSource), typeof(BasePreviewControl), new FrameworkPropertyMetadata(HighResolutionImageSourceChanged));
			// With no default given, the area starts as default(Rect), a zero-sized rectangle at
			// 0,0. That differs from Rect.Empty.
			HighResolutionImageAreaProperty = DependencyProperty.Register("HighResolutionImageArea", typeof(Rect), typeof(BasePreviewControl), new FrameworkPropertyMetadata(HighResolutionImageAreaChanged));
			// Setting this flag to the value it already holds raises no callback, because WPF
			// skips unchanged values. Only an actual flip between false and true runs
			// ClearHighResolutionCacheChanged.
			ClearHighResolutionCacheProperty = DependencyProperty.Register("ClearHighResolutionCache", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(ClearHighResolutionCacheChanged));
			// Properties registered without metadata here, such as the name, drag flags, commands,
			// selectable flag, drag cursors and the boundaries source flag, start at their type
			// default: false or null. They raise no change callback, except CanBeDragged, which
			// updates the cursor.
			ItemNameProperty = DependencyProperty.Register("ItemName", typeof(string), typeof(BasePreviewControl));
			CanBeDraggedProperty = DependencyProperty.Register("CanBeDragged", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(OnCanBeDraggedChanged));
			AllowsOverflowingProperty = DependencyProperty.Register("AllowsOverflowing", typeof(bool), typeof(BasePreviewControl));
			HorizontalOverflowingToTheLimitProperty = DependencyProperty.Register("HorizontalOverflowingToTheLimit", typeof(bool), typeof(BasePreviewControl));
			VerticalOverflowingToTheLimitProperty = DependencyProperty.Register("VerticalOverflowingToTheLimit", typeof(bool), typeof(BasePreviewControl));
			DropItemCommandProperty = DependencyProperty.Register("DropItemCommand", typeof(ICommand), typeof(BasePreviewControl));
			DragItemCommandProperty = DependencyProperty.Register("DragItemCommand", typeof(ICommand), typeof(BasePreviewControl));
			IsBeingDraggedProperty = DependencyProperty.Register("IsBeingDragged", typeof(bool), typeof(BasePreviewControl));
			// Mode, the four edge flags and the thumb size all share ScalingSettingsChanged, so
			// changing any of them runs the same update. ScalingMode starts at None and the edge
			// flags start false.
			ScalingModeProperty = DependencyProperty.Register("ScalingMode", typeof(BasePreviewControlScalingMode), typeof(BasePreviewControl), new FrameworkPropertyMetadata(BasePreviewControlScalingMode.None, ScalingSettingsChanged));
			LeftEdgeScalingProperty = DependencyProperty.Register("LeftEdgeScaling", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(ScalingSettingsChanged));
			RightEdgeScalingProperty = DependencyProperty.Register("RightEdgeScaling", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(ScalingSettingsChanged));
			TopEdgeScalingProperty = DependencyProperty.Register("TopEdgeScaling", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(ScalingSettingsChanged));
			BottomEdgeScalingProperty = DependencyProperty.Register("BottomEdgeScaling", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(ScalingSettingsChanged));
			// Defaults are boxed into object, so a double property needs a double literal such as
			// 10.0. An int 10 would make registration throw, because the default's type must match
			// the property type.
			ScalingThumbSizeProperty = DependencyProperty.Register("ScalingThumbSize", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(10.0, ScalingSettingsChanged));
			ScalingStartedCommandProperty = DependencyProperty.Register("ScalingStartedCommand", typeof(ICommand), typeof(BasePreviewControl));
			ScalingFinishedCommandProperty = DependencyProperty.Register("ScalingFinishedCommand", typeof(ICommand), typeof(BasePreviewControl));
			// The four resize cursors default to the system sizing cursors, and no callback reacts
			// when a new cursor is set.
			ScalingNWSECursorProperty = DependencyProperty.Register("ScalingNWSECursor", typeof(Cursor), typeof(BasePreviewControl), new FrameworkPropertyMetadata(Cursors.SizeNWSE));
			ScalingNESWCursorProperty = DependencyProperty.Register("ScalingNESWCursor", typeof(Cursor), typeof(BasePreviewControl), new FrameworkPropertyMetadata(Cursors.SizeNESW));
			ScalingNSCursorProperty = DependencyProperty.Register("ScalingNSCursor", typeof(Cursor), typeof(BasePreviewControl), new FrameworkPropertyMetadata(Cursors.SizeNS));
			ScalingWECursorProperty = DependencyProperty.Register("ScalingWECursor", typeof(Cursor), typeof(BasePreviewControl), new FrameworkPropertyMetadata(Cursors.SizeWE));
			// The minimum sizes start at 0.0 and have no callback, so changing them does not by
			// itself trigger any update here.
			MinimumScalingWidthProperty = DependencyProperty.Register("MinimumScalingWidth", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(0.0));
			MinimumScalingHeightProperty = DependencyProperty.Register("MinimumScalingHeight", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(0.0));
			EdgeScalingVisualFeedbackProperty = DependencyProperty.Register("EdgeScalingVisualFeedback", typeof(bool), typeof(BasePreviewControl));
			// The adorner opacity starts at 0.0 and has no callback, like its feedback flag above.
			EdgeScalingAdornerOpacityProperty = DependencyProperty.Register("EdgeScalingAdornerOpacity", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(0.0));
			HideItemProperty = DependencyProperty.Register("HideItem", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(HideItemChanged));
			// BorderBrush, BorderThickness and ShowBorder each have their own callback rather than
			// a shared one. The brush starts null, the thickness, held as one double rather than a
			// Thickness, at 0.0, and ShowBorder false.
			BorderBrushProperty = DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(BorderBrushChanged));
			BorderThicknessProperty = DependencyProperty.Register("BorderThickness", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(BorderThicknessChanged));
			ShowBorderProperty = DependencyProperty.Register("ShowBorder", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(ShowBorderChanged));
			// Brush, warning brush, dash array and thickness all route to
			// CuttingLinesStyleChanged. The brushes and dash array start null and the thickness
			// 0.0.
			CuttingLinesBrushProperty = DependencyProperty.Register("CuttingLinesBrush", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(CuttingLinesStyleChanged));
			CuttingLinesWarningBrushProperty = DependencyProperty.Register("CuttingLinesWarningBrush", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(CuttingLinesStyleChanged));
			CuttingLinesDashArrayProperty = DependencyProperty.Register("CuttingLinesDashArray", typeof(DoubleCollection), typeof(BasePreviewControl), new FrameworkPropertyMetadata(CuttingLinesStyleChanged));
			CuttingLinesThicknessProperty = DependencyProperty.Register("CuttingLinesThickness", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(CuttingLinesStyleChanged));
			// Each side has a Show flag and an IsWarning flag wired to the same side callback. For
			// example, toggling either left flag runs LeftCuttingLineChanged, and all eight flags
			// start false.
			ShowLeftCuttingLineProperty = DependencyProperty.Register("ShowLeftCuttingLine", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, LeftCuttingLineChanged));
			LeftCuttingLineIsWarningProperty = DependencyProperty.Register("LeftCuttingLineIsWarning", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, LeftCuttingLineChanged));
			ShowRightCuttingLineProperty = DependencyProperty.Register("ShowRightCuttingLine", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, RightCuttingLineChanged));
			RightCuttingLineIsWarningProperty = DependencyProperty.Register("RightCuttingLineIsWarning", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, RightCuttingLineChanged));
			ShowTopCuttingLineProperty = DependencyProperty.Register("ShowTopCuttingLine", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, TopCuttingLineChanged));
			TopCuttingLineIsWarningProperty = DependencyProperty.Register("TopCuttingLineIsWarning", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, TopCuttingLineChanged));
			ShowBottomCuttingLineProperty = DependencyProperty.Register("ShowBottomCuttingLine", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, BottomCuttingLineChanged));
			BottomCuttingLineIsWarningProperty = DependencyProperty.Register("BottomCuttingLineIsWarning", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, BottomCuttingLineChanged));
			// The trimmer margin, brush, dash array and thickness share VTrimmerStyleChanged. Each
			// side's Show flag has its own callback, in the same split as the cutting lines but
			// with only left and right sides.
			VTrimmerMarginProperty = DependencyProperty.Register("VTrimmerMargin", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(VTrimmerStyleChanged));
			VTrimmerBrushProperty = DependencyProperty.Register("VTrimmerBrush", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(VTrimmerStyleChanged));
			VTrimmerDashArrayProperty = DependencyProperty.Register("VTrimmerDashArray", typeof(DoubleCollection), typeof(BasePreviewControl), new FrameworkPropertyMetadata(VTrimmerStyleChanged));
			VTrimmerThicknessProperty = DependencyProperty.Register("VTrimmerThickness", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(VTrimmerStyleChanged));
			ShowLeftVTrimmerProperty = DependencyProperty.Register("ShowLeftVTrimmer", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, LeftVTrimmerChanged));
			ShowRightVTrimmerProperty = DependencyProperty.Register("ShowRightVTrimmer", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, RightVTrimmerChanged));
			// IsBorderless has its own callback, CuttersIsBorderlessChanged, separate from the
			// horizontal cutter style callback below.
			IsBorderlessProperty = DependencyProperty.Register("IsBorderless", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(CuttersIsBorderlessChanged));
			// Only a bottom horizontal cutter has a Show property. Its brush, dash array and
			// thickness share HorizontalCutterStyleChanged.
			HorizontalCutterBrushProperty = DependencyProperty.Register("HorizontalCutterBrush", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(HorizontalCutterStyleChanged));
			HorizontalCutterDashArrayProperty = DependencyProperty.Register("HorizontalCutterDashArray", typeof(DoubleCollection), typeof(BasePreviewControl), new FrameworkPropertyMetadata(HorizontalCutterStyleChanged));
			HorizontalCutterThicknessProperty = DependencyProperty.Register("HorizontalCutterThickness", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(HorizontalCutterStyleChanged));
			ShowBottomHorizontalCutterProperty = DependencyProperty.Register("ShowBottomHorizontalCutter", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, BottomHorizontalCutterChanged));
			// Unlike cutting lines, warning lines have no per-side IsWarning flag and no dash
			// array. Brush and thickness share WarningLinesStyleChanged, and each side's Show flag
			// has its own callback.
			WarningLinesBrushProperty = DependencyProperty.Register("WarningLinesBrush", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(WarningLinesStyleChanged));
			WarningLinesThicknessProperty = DependencyProperty.Register("WarningLinesThickness", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(WarningLinesStyleChanged));
			ShowLeftWarningLineProperty = DependencyProperty.Register("ShowLeftWarningLine", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, LeftWarningLineChanged));
			ShowRightWarningLineProperty = DependencyProperty.Register("ShowRightWarningLine", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, RightWarningLineChanged));
			ShowTopWarningLineProperty = DependencyProperty.Register("ShowTopWarningLine", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, TopWarningLineChanged));
			ShowBottomWarningLineProperty = DependencyProperty.Register("ShowBottomWarningLine", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, BottomWarningLineChanged));
			// Brush, thickness and the show flag all route to CropMarksChanged, so crop marks use
			// one callback for both style and visibility.
			CropMarksBrushProperty = DependencyProperty.Register("CropMarksBrush", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(CropMarksChanged));
			CropMarksThicknessProperty = DependencyProperty.Register("CropMarksThickness", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(CropMarksChanged));
			ShowCropMarksProperty = DependencyProperty.Register("ShowCropMarks", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, CropMarksChanged));
			// IsSelected runs IsSelectedChanged, while IsSelectable and the two selection commands
			// below have no callback.
			IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(IsSelectedChanged));
			IsSelectableProperty = DependencyProperty.Register("IsSelectable", typeof(bool), typeof(BasePreviewControl));
			SelectedItemCommandProperty = DependencyProperty.Register("SelectedItemCommand", typeof(ICommand), typeof(BasePreviewControl));
			SelectedItemDoubleClickCommandProperty = DependencyProperty.Register("SelectedItemDoubleClickCommand", typeof(ICommand), typeof(BasePreviewControl));
			// These two Boolean flags have separate callbacks and both start false.
			IsInteractionEnabledProperty = DependencyProperty.Register("IsInteractionEnabled", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(IsInteractionEnabledChanged));
			IgnoredForUserInteractionProperty = DependencyProperty.Register("IgnoredForUserInteraction", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(IgnoredForUserInteractionChanged));
			// The nullable int lets null stand apart from every group number, including 0, and
			// null is the default. No callback runs when it changes.
			InteractionGroupProperty = DependencyProperty.Register("InteractionGroup", typeof(int?), typeof(BasePreviewControl), new FrameworkPropertyMetadata(null));
			// The three enforcement flags start false and have no callback, so setting them does
			// not by itself trigger any update here.
			EnforceInteractionGroupForMovementProperty = DependencyProperty.Register("EnforceInteractionGroupForMovement", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false));
			EnforceInteractionGroupForScalingProperty = DependencyProperty.Register("EnforceInteractionGroupForScaling", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false));
			EnforceDistancesOnInteractionGroupProperty = DependencyProperty.Register("EnforceDistancesOnInteractionGroup", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false));
			AllowDragCursorProperty = DependencyProperty.Register("AllowDragCursor", typeof(Cursor), typeof(BasePreviewControl));
			ActualDragCursorProperty = DependencyProperty.Register("ActualDragCursor", typeof(Cursor), typeof(BasePreviewControl));
			// ThicknessFactor starts at 1.0, and ThicknessFactorChanged runs whenever it changes.
			ThicknessFactorProperty = DependencyProperty.Register("ThicknessFactor", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(1.0, ThicknessFactorChanged));
			AlternativeBackgroundProperty = DependencyProperty.Register("AlternativeBackground", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false));
			// Text starts as an empty string, and every assigned value passes through CoerceText
			// before it is stored. TextSettingsChanged and any reader therefore see the coerced
			// value, not the raw one.
			TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(BasePreviewControl), new FrameworkPropertyMetadata(string.Empty, TextSettingsChanged, CoerceText));
			TextFontFamilyProperty = DependencyProperty.Register("TextFontFamily", typeof(FontFamily), typeof(BasePreviewControl), new FrameworkPropertyMetadata(TextSettingsChanged));
			// The font size starts at 12.0. CoerceValuePositive also guards the text opacity, the
			// border thicknesses, the image gap and the drop-area opacity, so all of these go
			// through the same coercion on each set.
			TextFontSizeProperty = DependencyProperty.Register("TextFontSize", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(12.0, TextSettingsChanged, CoerceValuePositive));
			// Style and weight start at Normal, alignment at Left and Top, both margins at zero
			// and the foreground at black. All of them run TextSettingsChanged.
			TextFontStyleProperty = DependencyProperty.Register("TextFontStyle", typeof(FontStyle), typeof(BasePreviewControl), new FrameworkPropertyMetadata(FontStyles.Normal, TextSettingsChanged));
			TextFontWeightProperty = DependencyProperty.Register("TextFontWeight", typeof(FontWeight), typeof(BasePreviewControl), new FrameworkPropertyMetadata(FontWeights.Normal, TextSettingsChanged));
			TextHorizontalAlignmentProperty = DependencyProperty.Register("TextHorizontalAlignment", typeof(HorizontalAlignment), typeof(BasePreviewControl), new FrameworkPropertyMetadata(HorizontalAlignment.Left, TextSettingsChanged));
			TextVerticalAlignmentProperty = DependencyProperty.Register("TextVerticalAlignment", typeof(VerticalAlignment), typeof(BasePreviewControl), new FrameworkPropertyMetadata(VerticalAlignment.Top, TextSettingsChanged));
			TextHorizontalMarginProperty = DependencyProperty.Register("TextHorizontalMargin", typeof(Thickness), typeof(BasePreviewControl), new FrameworkPropertyMetadata(new Thickness(0), TextSettingsChanged));
			TextVerticalMarginProperty = DependencyProperty.Register("TextVerticalMargin", typeof(Thickness), typeof(BasePreviewControl), new FrameworkPropertyMetadata(new Thickness(0), TextSettingsChanged));
			TextForegroundProperty = DependencyProperty.Register("TextForeground", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(Brushes.Black, TextSettingsChanged));
			// TextOpacity and TextIsSelected use their own callbacks instead of
			// TextSettingsChanged. TextOpacity starts at 1.0.
			TextOpacityProperty = DependencyProperty.Register("TextOpacity", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(1.0, TextOpacityChanged, CoerceValuePositive));
			// There are two rotation properties: TextMainRotation, an enum value starting at
			// Rotate0, and TextRotation, a double starting at 0.0 that passes through
			// CoerceRotation.
			TextMainRotationProperty = DependencyProperty.Register("TextMainRotation", typeof(BasePreviewControlTextRotation), typeof(BasePreviewControl), new FrameworkPropertyMetadata(BasePreviewControlTextRotation.Rotate0, TextSettingsChanged));
			TextRotationProperty = DependencyProperty.Register("TextRotation", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(0.0, TextSettingsChanged, CoerceRotation));
			ShowTextBorderProperty = DependencyProperty.Register("ShowTextBorder", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, TextSettingsChanged));
			TextBorderBrushProperty = DependencyProperty.Register("TextBorderBrush", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(TextSettingsChanged));
			TextBorderThicknessProperty = DependencyProperty.Register("TextBorderThickness", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(0.0, TextSettingsChanged, CoerceValuePositive));
			TextIsSelectedProperty = DependencyProperty.Register("TextIsSelected", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, TextIsSelectedChanged));
			TextIsSelectedBorderBrushProperty = DependencyProperty.Register("TextIsSelectedBorderBrush", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(TextSettingsChanged));
			TextIsSelectedInnerBorderBrushProperty = DependencyProperty.Register("TextIsSelectedInnerBorderBrush", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(TextSettingsChanged));
			TextIsSelectedBorderThicknessProperty = DependencyProperty.Register("TextIsSelectedBorderThickness", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(0.0, TextSettingsChanged, CoerceValuePositive));
			// This DoubleCollection is built once here and becomes the default for every control.
			// All instances without their own value share this one object holding two zeros.
			TextIsSelectedBorderDashArrayProperty = DependencyProperty.Register("TextIsSelectedBorderDashArray", typeof(DoubleCollection), typeof(BasePreviewControl), new FrameworkPropertyMetadata(new DoubleCollection(new List<double> {0, 0}), TextSettingsChanged));
			AllowOffCenteredTextsProperty = DependencyProperty.Register("AllowOffCenteredTexts", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, TextSettingsChanged));
			// The children image properties share ChildrenImageSettingsChanged. Source starts
			// null, width and height 0.0, text position Left and gap 0.0.
			ChildrenImageSourceProperty = DependencyProperty.Register("ChildrenImageSource", typeof(BitmapSource), typeof(BasePreviewControl), new FrameworkPropertyMetadata(ChildrenImageSettingsChanged));
			ChildrenImageWidthProperty = DependencyProperty.Register("ChildrenImageWidth", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(ChildrenImageSettingsChanged));
			ChildrenImageHeightProperty = DependencyProperty.Register("ChildrenImageHeight", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(ChildrenImageSettingsChanged));
			ChildrenImageTextPositionProperty = DependencyProperty.Register("ChildrenImageTextPosition", typeof(BasePreviewControlImageTextPosition), typeof(BasePreviewControl), new FrameworkPropertyMetadata(BasePreviewControlImageTextPosition.Left, ChildrenImageSettingsChanged));
			ChildrenImageTextGapProperty = DependencyProperty.Register("ChildrenImageTextGap", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(0.0, ChildrenImageSettingsChanged, CoerceValuePositive));
			// OnlyTextOrChildrenImage starts false and has its own callback rather than sharing
			// the text or image ones.
			OnlyTextOrChildrenImageProperty = DependencyProperty.Register("OnlyTextOrChildrenImage", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, OnlyTextOrChildrenImageChanged));
			// The drop-area count, brush and opacity have no change callback. The count starts at
			// 0 and the brush at Brushes.Transparent.
			NumberOfTextAndImageDropAreasProperty = DependencyProperty.Register("NumberOfTextAndImageDropAreas", typeof(int), typeof(BasePreviewControl), new FrameworkPropertyMetadata(0));
			TextAndImageDropAreasBrushProperty = DependencyProperty.Register("TextAndImageDropAreasBrush", typeof(Brush), typeof(BasePreviewControl), new FrameworkPropertyMetadata(Brushes.Transparent));
			// Passing null as the change callback keeps coercion without any change notification.
			// The opacity still goes through CoerceValuePositive and starts at 0.5.
			TextAndImageDropAreasOpacityProperty = DependencyProperty.Register("TextAndImageDropAreasOpacity", typeof(double), typeof(BasePreviewControl), new FrameworkPropertyMetadata(0.5, null, CoerceValuePositive));
			// ChildOnTop starts false and runs ChildOnTopChanged on each change.
			ChildOnTopProperty = DependencyProperty.Register("ChildOnTop", typeof(bool), typeof(BasePreviewControl), new FrameworkPropertyMetadata(false, ChildOnTopChanged));
			IsAreaSelectionsBoundariesSourceProperty = DependencyProperty.Register("IsAreaSelectionsBoundariesSource", typeof(bool), typeof(BasePreviewControl));
			// Overriding the default style key makes WPF look up this control's default style by
			// typeof(BasePreviewControl). A derived type that does not override the key again
			// inherits it and receives this same style.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BasePreviewControl), new FrameworkPropertyMetadata(typeof(BasePreviewControl)));
		}
	}
}
