using System;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// A move or a scaling done by the user on a <see cref="BasePreviewControl"/>: whether it has
    /// just started or is finished, and the changes in pixels since it started.
    /// </summary>
    public class BasePreviewControlInteractionEventArgs : EventArgs
    {
        public BasePreviewControlInteractionEventArgs(BasePreviewControlGroupInteractionType interactionType, bool isFinished, double horizontalChange, double verticalChange, double widthChange, double heightChange)
        {
            InteractionType = interactionType;
            IsFinished = isFinished;
            HorizontalChange = horizontalChange;
            VerticalChange = verticalChange;
            WidthChange = widthChange;
            HeightChange = heightChange;
        }

        public BasePreviewControlGroupInteractionType InteractionType { get; private set; }

        public bool IsFinished { get; private set; }

        public double HorizontalChange { get; private set; }

        public double VerticalChange { get; private set; }

        public double WidthChange { get; private set; }

        public double HeightChange { get; private set; }
    }

    /// <summary>
    /// An interaction step that the other members of the same interaction group follow.
    /// </summary>
    public class BasePreviewControlGroupInteractionEventArgs : BasePreviewControlInteractionEventArgs
    {
        public BasePreviewControlGroupInteractionEventArgs(int interactionGroup, BasePreviewControlGroupInteractionType interactionType, double horizontalChange, double verticalChange, double widthChange, double heightChange)
            : base(interactionType, false, horizontalChange, verticalChange, widthChange, heightChange)
        {
            InteractionGroup = interactionGroup;
        }

        public int InteractionGroup { get; private set; }
    }
}
