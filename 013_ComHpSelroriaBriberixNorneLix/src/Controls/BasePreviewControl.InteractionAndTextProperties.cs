using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CornerRadius = System.Windows.CornerRadius;
using Point = System.Windows.Point;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// The base class for the WorkflowItemDocumentPreviewControl and the PieceOfPaperPreviewControl.
    /// </summary>
    public partial class BasePreviewControl : Canvas
    {
        #region commands
        /// <summary>
        /// Executes the <see cref="SelectedItemCommand"/> command of this instance.
        /// </summary>
        protected void ExecuteSelectedItemCommand()
        {
            // A null command, or one whose CanExecute returns false, is skipped without notice.
            // Null is the only parameter ever passed, so CanExecute and Execute are asked about
            // the same argument.
            if (SelectedItemCommand != null && SelectedItemCommand.CanExecute(null))
            {
                SelectedItemCommand.Execute(null);
            }
        }

        /// <summary>
        /// Can be used to nest a command option that is triggered when selecting an item by double-clicking on it.
        /// </summary>
        public ICommand SelectedItemDoubleClickCommand
        {
            // These wrappers only forward to the dependency property. Bindings, styles and
            // animations set the value without calling this setter, so any logic added to a setter
            // here would be bypassed for those sources.
            get { return (ICommand)GetValue(SelectedItemDoubleClickCommandProperty); }
            set { SetValue(SelectedItemDoubleClickCommandProperty, value); }
        }

        /// <summary>
        /// Executes the <see cref="SelectedItemDoubleClickCommand"/> command of this instance.
        /// </summary>
        protected void ExecuteSelectedItemDoubleClickCommand()
        {
            // Same guard as the single-click command: no command or a refusing CanExecute means
            // nothing happens, and the parameter is always null.
            if (SelectedItemDoubleClickCommand != null && SelectedItemDoubleClickCommand.CanExecute(null))
            {
                SelectedItemDoubleClickCommand.Execute(null);
            }
        }
        #endregion

        #region interactions

        /// <summary>
        /// Determines if interaction events are triggered or not. A value of false doesn't necessarily mean that an interaction is forbidden or not possible (see other IsInteractionEnabled).
        /// </summary>
        public bool IsInteractionEnabled
        {
            // The cast unboxes the stored value, so the registered default for this property must
            // be a bool. A null value would make this getter throw.
            get { return (bool)GetValue(IsInteractionEnabledProperty); }
            set { SetValue(IsInteractionEnabledProperty, value); }
        }

        /// <summary>
        /// Determines if this control should be ignored for user interaction.
        /// </summary>
        public bool IgnoredForUserInteraction
        {
            get { return (bool)GetValue(IgnoredForUserInteractionProperty); }
            set { SetValue(IgnoredForUserInteractionProperty, value); }
        }

        /// <summary>
        /// Can be set to a value for a group-interaction that should be linked across multiple preview controls.
        /// </summary>
        public int? InteractionGroup
        {
            // The nullable cast lets the property hold null, which stands for no linked group.
            // Changing it to a plain int cast would make the getter throw whenever no group is
            // set.
            get { return (int?)GetValue(InteractionGroupProperty); }
            set { SetValue(InteractionGroupProperty, value); }
        }

        /// <summary>
        /// Controls whether or not the positions of connected controls (interacting over the same interaction group id) are enforced/locked.
        /// </summary>
        public bool EnforceInteractionGroupForMovement
        {
            get { return (bool)GetValue(EnforceInteractionGroupForMovementProperty); }
            set { SetValue(EnforceInteractionGroupForMovementProperty, value); }
        }

        /// <summary>
        /// Controls whether or not the sizes of connected controls (interacting over the same interaction group id) are enforced/locked.
        /// </summary>
        public bool EnforceInteractionGroupForScaling
        {
            get { return (bool)GetValue(EnforceInteractionGroupForScalingProperty); }
            set { SetValue(EnforceInteractionGroupForScalingProperty, value); }
        }

        /// <summary>
        /// Controls whether or not the distance-based interactions are enforced/locked.
        /// </summary>
        public bool EnforceDistancesOnInteractionGroup
        {
            get { return (bool)GetValue(EnforceDistancesOnInteractionGroupProperty); }
            set { SetValue(EnforceDistancesOnInteractionGroupProperty, value); }
        }

        /// <summary>
        /// Cursor to be used when dragging.
        /// </summary>
        public Cursor AllowDragCursor
        {
            get { return (Cursor)GetValue(AllowDragCursorProperty); }
            set { SetValue(AllowDragCursorProperty, value); }
        }

        /// <summary>
        /// Should be bound to another object before (i.e. to be changed based on special conditions).
        /// </summary>
        public Cursor ActualDragCursor
        {
            get { return (Cursor)GetValue(ActualDragCursorProperty); }
            set { SetValue(ActualDragCursorProperty, value); }
        }

        /// <summary>
        /// An optional factor that can be applied to change the actual border thickness (e.g. for areas or chroma overlap).
        /// </summary>
        public double ThicknessFactor
        {
            get { return (double)GetValue(ThicknessFactorProperty); }
            set { SetValue(ThicknessFactorProperty, value); }
        }

        /// <summary>
        /// Display alternative transparent background for the Canvas.
        /// </summary>
        public bool AlternativeBackground
        {
            get { return (bool)GetValue(AlternativeBackgroundProperty); }
            set { SetValue(AlternativeBackgroundProperty, value); }
        }

        /// <summary>
        /// Raised if the actual layout changes.
        /// </summary>
        public event EventHandler<EventArgs> LayoutChanged;

        /// <summary>
        /// Raises the <see cref="LayoutChanged"/> event.
        /// </summary>
        protected virtual void OnLayoutChanged()
        {
            // Handlers run synchronously, before this method returns. Because the method is
            // virtual, an override that skips the base call stops LayoutChanged from reaching any
            // subscriber.
            if (LayoutChanged != null)
            {
                LayoutChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised if the mouse is moved.
        /// </summary>
        public event EventHandler<MouseEventArgs> InternalMouseMove;

        /// <summary>
        /// Raises the <see cref="InternalMouseMove"/> event.
        /// </summary>
        /// <param name="e">The event arguments to be provided.</param>
        protected void OnInternalMouseMove(MouseEventArgs e)
        {
            // The sender is always this control, unlike mouse-down. The same argument instance
            // goes to every handler, so a Handled flag set by one handler is seen by the caller
            // afterwards.
            if (InternalMouseMove != null)
            {
                InternalMouseMove(this, e);
            }
        }

        /// <summary>
        /// Raised if the mouse left button is pressed.
        /// </summary>
        public event EventHandler<MouseButtonEventArgs> InternalMouseDown;

        /// <summary>
        /// Raises the <see cref="InternalMouseDown"/> event.
        /// </summary>
        /// <param name="originalSender">The original sender of the mouse-down event.</param>
        /// <param name="e">The event parameters of the mouse-down event.</param>
        protected void OnInternalMouseDown(object originalSender, MouseButtonEventArgs e)
        {
            // The sender passed on is the element that first received the press, not this control.
            // Handlers cannot assume sender is a BasePreviewControl.
            if (InternalMouseDown != null)
            {
                InternalMouseDown(originalSender, e);
            }
        }

        /// <summary>
        /// Raised if the item was selected.
        /// </summary>
        public event EventHandler<EventArgs> HierarchicalItemSelected;

        /// <summary>
        /// Raises the <see cref="HierarchicalItemSelected"/> event.
        /// </summary>
        /// <param name="originalSender">The original sender of the triggering event in the children (because of the bubbling).</param>
        /// <param name="e">The arguments to be provided.</param>
        protected void OnHierarchicalItemSelected(object originalSender, EventArgs e)
        {
            // Forwards the child that raised the selection, since the event bubbled up from it.
            // Handlers that need this control must not take it from sender.
            if (HierarchicalItemSelected != null)
            {
                HierarchicalItemSelected(originalSender, e);
            }
        }

        /// <summary>
        /// Raised if the user does an interaction on this item (e.g. resizing or moving).
        /// </summary>
        public event EventHandler<BasePreviewControlGroupInteractionEventArgs> GroupInteractionEvent;

        /// <summary>
        /// Raises the <see cref="GroupInteractionEvent"/> event.
        /// </summary>
        /// <param name="originalSender">The original sender of the triggering event in the children (because of the bubbling).</param>
        /// <param name="e">The event parameters.</param>
        protected void OnGroupInteraction(object originalSender, BasePreviewControlGroupInteractionEventArgs e)
        {
            // As with selection, sender is the originating child rather than this control, so
            // listeners can tell which element started the move or resize.
            if (GroupInteractionEvent != null)
            {
                GroupInteractionEvent(originalSender, e);
            }
        }

        /// <summary>
        /// Raised if the item collection gets changed.
        /// </summary>
        public event EventHandler<NotifyCollectionChangedEventArgs> ChildrenCollectionChanged;

        /// <summary>
        /// Raises the <see cref="ChildrenCollectionChanged"/> event.
        /// </summary>
        /// <param name="e">The arguments for the Collection Changed event.</param>
        protected void OnChildrenCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Raised with this control as sender. The collection change arguments are passed
            // through unchanged.
            if (ChildrenCollectionChanged != null)
            {
                ChildrenCollectionChanged(this, e);
            }
        }

        /// <summary>
        /// Raised if the user does an interaction on this item (e.g. resizing or moving).
        /// </summary>
        public event EventHandler<BasePreviewControlInteractionEventArgs> InteractionEvent;

        /// <summary>
        /// Raises the <see cref="InteractionEvent"/> event.
        /// </summary>
        /// <param name="e">The event parameters.</param>
        protected void OnInteraction(BasePreviewControlInteractionEventArgs e)
        {
            // Unlike GroupInteractionEvent, the sender here is always this control, never the
            // originating child.
            if (InteractionEvent != null)
            {
                InteractionEvent(this, e);
            }
        }
        #endregion

        #region texts
        /// <summary>
        /// Can be used to next a text to be shown.
        /// </summary>
        /// <value><c>null</c> means no textblock is be shown.</value>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Can be used to set the font family for the text.
        /// </summary>
        public FontFamily TextFontFamily
        {
            get { return (FontFamily)GetValue(TextFontFamilyProperty); }
            set { SetValue(TextFontFamilyProperty, value); }
        }

        /// <summary>
        /// Can be used to set the font size for the text.
        /// </summary>
        public double TextFontSize
        {
            get { return (double)GetValue(TextFontSizeProperty); }
            set { SetValue(TextFontSizeProperty, value); }
        }

        /// <summary>
        /// Can be used to set the font style for the text.
        /// </summary>
        public FontStyle TextFontStyle
        {
            get { return (FontStyle)GetValue(TextFontStyleProperty); }
            set { SetValue(TextFontStyleProperty, value); }
        }

        /// <summary>
        /// Can be used to set the font weight for the text.
        /// </summary>
        public FontWeight TextFontWeight
        {
            get { return (FontWeight)GetValue(TextFontWeightProperty); }
            set { SetValue(TextFontWeightProperty, value); }
        }

        /// <summary>
        /// Can be used to set the horizontal alignment of the text.
        /// </summary>
        public HorizontalAlignment TextHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(TextHorizontalAlignmentProperty); }
            set { SetValue(TextHorizontalAlignmentProperty, value); }
        }

        /// <summary>
        /// Can be used to set the vertical alignment of the text.
        /// </summary>
        public VerticalAlignment TextVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(TextVerticalAlignmentProperty); }
            set { SetValue(TextVerticalAlignmentProperty, value); }
        }

        /// <summary>
        /// Can be used to set the horizontal margin of the text.
        /// </summary>
        public Thickness TextHorizontalMargin
        {
            get { return (Thickness)GetValue(TextHorizontalMarginProperty); }
            set { SetValue(TextHorizontalMarginProperty, value); }
        }

        /// <summary>
        /// Can be used to set the vertical margin of the text.
        /// </summary>
        public Thickness TextVerticalMargin
        {
            get { return (Thickness)GetValue(TextVerticalMarginProperty); }
            set { SetValue(TextVerticalMarginProperty, value); }
        }

        /// <summary>
        /// Can be used to set the foreground brush for the text.
        /// </summary>
        public Brush TextForeground
        {
            get { return (Brush)GetValue(TextForegroundProperty); }
            set { SetValue(TextForegroundProperty, value); }
        }

        /// <summary>
        /// Can be used to set the text opacity.
        /// </summary>
        public double TextOpacity
        {
            get { return (double)GetValue(TextOpacityProperty); }
            set { SetValue(TextOpacityProperty, value); }
        }

        /// <summary>
        /// Can be used to set the text rotation (text is always centered and does not change the size of the preview item (limitation)).
        /// </summary>
        public BasePreviewControlTextRotation TextMainRotation
        {
            get { return (BasePreviewControlTextRotation)GetValue(TextMainRotationProperty); }
            set { SetValue(TextMainRotationProperty, value); }
        }

        /// <summary>
        /// Can be used to set the text fine-rotation independently of the main rotation setting.
        /// </summary>
        public double TextRotation
        {
            get { return (double)GetValue(TextRotationProperty); }
            set { SetValue(TextRotationProperty, value); }
        }

        /// <summary>
        /// When unchecked, the text border is not shown, but from a user perspective it's always treated as if it were shown.
        /// </summary>
        public bool ShowTextBorder
        {
            get { return (bool)GetValue(ShowTextBorderProperty); }
            set { SetValue(ShowTextBorderProperty, value); }
        }

        /// <summary>
        /// Default outer background for text.
        /// </summary>
        public Brush TextBorderBrush
        {
            get { return (Brush)GetValue(TextBorderBrushProperty); }
            set { SetValue(TextBorderBrushProperty, value); }
        }

        /// <summary>
        /// Thickness of the text border.
        /// </summary>
        public double TextBorderThickness
        {
            get { return (double)GetValue(TextBorderThicknessProperty); }
            set { SetValue(TextBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Can be used to nest if the text is selected (for selecting / multiple selecting items already existing ).
        /// </summary>
        public bool TextIsSelected
        {
            get { return (bool)GetValue(TextIsSelectedProperty); }
            set { SetValue(TextIsSelectedProperty, value); }
        }

        /// <summary>
        /// Default outer background if text is selected.
        /// </summary>
        public Brush TextIsSelectedBorderBrush
        {
            get { return (Brush)GetValue(TextIsSelectedBorderBrushProperty); }
            set { SetValue(TextIsSelectedBorderBrushProperty, value); }
        }

        /// <summary>
        /// Default inner background if text is selected.
        /// </summary>
        public Brush TextIsSelectedInnerBorderBrush
        {
            get { return (Brush)GetValue(TextIsSelectedInnerBorderBrushProperty); }
            set { SetValue(TextIsSelectedInnerBorderBrushProperty, value); }
        }

        /// <summary>
        /// Thickness when selected.
        /// </summary>
        public double TextIsSelectedBorderThickness
        {
            get { return (double)GetValue(TextIsSelectedBorderThicknessProperty); }
            set { SetValue(TextIsSelectedBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Dash array when selected.
        /// </summary>
        public DoubleCollection TextIsSelectedBorderDashArray
        {
            get { return (DoubleCollection)GetValue(TextIsSelectedBorderDashArrayProperty); }
            set { SetValue(TextIsSelectedBorderDashArrayProperty, value); }
        }

        /// <summary>
        /// Raised if the item gets selected / unselected.
        /// </summary>
        public event EventHandler<RoutedEventArgs> TextIsSelectedChangedEvent;

        /// <summary>
        /// Raises the <see cref="TextIsSelectedChangedEvent"/> event.
        /// </summary>
        /// <param name="originalSender">The original sender of the triggering event in the children (because of the bubbling).</param>
        /// <param name="e">The event arguments to be provided.</param>
        protected void OnTextIsSelectedChanged(object originalSender, RoutedEventArgs e)
        {
            // The sender is the child element the routed change came from, not this control. The
            // routed arguments are handed on as they are.
            if (TextIsSelectedChangedEvent != null)
            {
                TextIsSelectedChangedEvent(originalSender, e);
            }
        }

        /// <summary>
        /// Can be used to allow texts that are not centered.
        /// </summary>
        public bool AllowOffCenteredTexts
        {
            get { return (bool)GetValue(AllowOffCenteredTextsProperty); }
            set { SetValue(AllowOffCenteredTextsProperty, value); }
        }
        #endregion

        #region children images
        /// <summary>
        /// Can be used to next a children image source in order to show it on/around the text (or o that area when there's no text).
        /// </summary>
        public BitmapSource ChildrenImageSource
        {
            get { return (BitmapSource)GetValue(ChildrenImageSourceProperty); }
            set { SetValue(ChildrenImageSourceProperty, value); }
        }

        /// <summary>
        /// Can be used to next a width for the <see cref="ChildrenImageSource"/> property (<see cref="Double.NaN"/> means 'no explicit width').
        /// </summary>
        public double ChildrenImageWidth
        {
            // NaN never compares equal to anything, itself included, so callers must check for 'no
            // explicit width' with double.IsNaN rather than with ==.
            get { return (double)GetValue(ChildrenImageWidthProperty); }
            set { SetValue(ChildrenImageWidthProperty, value); }
        }

        /// <summary>
        /// Can be used to next a height for the <see cref="ChildrenImageSource"/> property (<see cref="Double.NaN"/> means 'no explicit height').
        /// </summary>
        public double ChildrenImageHeight
        {
            // As with the width, 'no explicit height' can only be detected with double.IsNaN,
            // never with ==.
            get { return (double)GetValue(ChildrenImageHeightProperty); }
            set { SetValue(ChildrenImageHeightProperty, value); }
        }

        /// <summary>
        /// Can be used to specify the position of the text, combined with an additional image (if defined).
        /// </summary>
        public BasePreviewControlImageTextPosition ChildrenImageTextPosition
        {
            get { return (BasePreviewControlImageTextPosition)GetValue(ChildrenImageTextPositionProperty); }
            set { SetValue(ChildrenImageTextPositionProperty, value); }
        }

        /// <summary>
        /// Can be used to set the gap between a children image and the text (if both are presented).
        /// </summary>
        public double ChildrenImageTextGap
        {
            get { return (double)GetValue(ChildrenImageTextGapProperty); }
            set { SetValue(ChildrenImageTextGapProperty, value); }
        }

        /// <summary>
        /// If true only the text OR the children image is presented. If both are available, the text will be shown.
        /// </summary>
        public bool OnlyTextOrChildrenImage
        {
            get { return (bool)GetValue(OnlyTextOrChildrenImageProperty); }
            set { SetValue(OnlyTextOrChildrenImageProperty, value); }
        }
        #endregion

        #region drop areas
        /// <summary>
        /// Number of drop areas, textboxes and/or images.
        /// </summary>
        public int NumberOfTextAndImageDropAreas
        {
            get { return (int)GetValue(NumberOfTextAndImageDropAreasProperty); }
            set { SetValue(NumberOfTextAndImageDropAreasProperty, value); }
        }

        /// <summary>
        /// Can be used to set the drop area rectangles background brush.
        /// </summary>
        public Brush TextAndImageDropAreasBrush
        {
            get { return (Brush)GetValue(TextAndImageDropAreasBrushProperty); }
            set { SetValue(TextAndImageDropAreasBrushProperty, value); }
        }

        /// <summary>
        /// Can be used to set the drop area rectangles opacity.
        /// </summary>
        public double TextAndImageDropAreasOpacity
        {
            get { return (double)GetValue(TextAndImageDropAreasOpacityProperty); }
            set { SetValue(TextAndImageDropAreasOpacityProperty, value); }
        }

        /// <summary>
        /// Can be used to display the childr OnTop instead of the parent.
        /// </summary>
        public bool ChildOnTop
        {
            get { return (bool)GetValue(ChildOnTopProperty); }
            set { SetValue(ChildOnTopProperty, value); }
        }
        #endregion

        #region workflow preview control
        /// <summary>
        /// Can be used to set if the area selections boundaries can be used to define the link preview links start and end positions.
        /// </summary>
        public bool IsAreaSelectionsBoundariesSource
        {
            get { return (bool)GetValue(IsAreaSelectionsBoundariesSourceProperty); }
            set { SetValue(IsAreaSelectionsBoundariesSourceProperty, value); }
        }
        #endregion
    }
}
