using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using System.Diagnostics.CodeAnalysis;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// this automation peer class is used by various UI testing automation tools to query the available functions of the UI elements on MenuTabControl,
    ///  emulate user actions, and retrieve the text label from the elements
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TabControl", Justification = "In this case the name is valid.")]
    public class MenuTabControlAutomationPeer : TabControlAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the MenuTabControlAutomationPeer
        ///     class.
        ///    This sets the control kind for this automation peer as System.Windows.Automation.Peers.AutomationControlType.Menu
        /// </summary>
        /// <param name="owner">The MenuTabControl object to create the automation peer for.</param>
        public MenuTabControlAutomationPeer(TabControl owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the string value of the control type for the control. This information is used to help the control be served by an 
        /// application using assistive technology
        /// </summary>
        /// <returns>
        /// A string representing the kind of MenuTabControl object for which this instance of the automation peer is meant to serve (in this instance, "MenuTabControl")
        /// </returns>
        protected override string GetClassNameCore()
        {
            // UI tests may match the control by this class name, so changing it can break them.
            return "MenuTabControl";
        }

        /// <summary>
        ///     Gets the System.Windows.Automation.Peers.AutomationControlType for the element.
        ///     Specifically for this instance, this property returns System.Windows.Automation.Peers.AutomationControlType.Menu
        /// </summary>
        /// <returns>
        ///     System.Windows.Automation.Peers.AutomationControlType.Menu, indicating that the control type
        ///     for this instance is meant to serve a MenuTab overridden from base class
        /// </returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Menu;
        }

        /// <summary>
        /// Gets the collection of child elements of the MenuTabControl type that are associated with this UI Automation peer.
        /// </summary>
        /// <returns>
        /// A list of child System.Windows.Automation.Peers.AutomationPeer elements,
        /// including the peer of the right content when it is a UI element.
        /// PERF NOTE:  Design Guidelines recommend we return IList or ReadOnlyCollection,
        /// but we are overridding a method of a base class (.net automation peers) that cannot be changed.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Override of a .NET method exposed by the parent class. No way to change it. Reviewer: ASmith (03/29/2012)")]
        protected override List<AutomationPeer> GetChildrenCore()
        {
            List<AutomationPeer> children = base.GetChildrenCore();
            // A null list from the base means there is nothing to expose; returning null keeps
            // that result as it is instead of building a list just for the right content.
            if (children == null)
            {
                return null;
            }

            // If the owner is only a TabControl and not a MenuTabControl, there is no right
            // content, so only the base children are returned.
            MenuTabControl ownerMT = this.Owner as MenuTabControl;

            if (ownerMT != null)
            {
                // Right content that is not a UIElement, such as a plain string or data object,
                // has no peer of its own and is left out of the children.
                if (ownerMT.RightContent is UIElement)
                {
                    // CreatePeerForElement reuses a peer the element already has and only makes a
                    // new one when it has none, so repeated queries hand out the same peer for the
                    // right content instead of piling up new ones.
                    AutomationPeer rightContentPeer = UIElementAutomationPeer.CreatePeerForElement((UIElement)ownerMT.RightContent);
                    if (rightContentPeer != null)
                    {
                        // The right-content peer is appended after the tab item peers, so tools
                        // list the tabs first and the extra content last, matching its place at
                        // the right end of the tab strip.
                        children.Add(rightContentPeer);
                    }
                }
            }

            return children;
        }

    }
}
