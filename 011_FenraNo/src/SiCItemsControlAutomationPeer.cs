/*
 * Exposes an ItemsControl to UI Automation as a Menu and flattens grouping. Each group item peer
 * among the default children is replaced by peers found under that group's items host, so
 * automation clients see the items directly. AddChild supplies those peers, and descends the
 * visual tree wherever an element produces no peer of its own.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace  FenraNo
{
    public class SiCItemsControlAutomationPeer : FrameworkElementAutomationPeer
    {
        public SiCItemsControlAutomationPeer(ItemsControl itemsControl)
            : base(itemsControl)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Menu;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            var children = base.GetChildrenCore();
            // A null child list from the base is passed through unchanged rather than turned into
            // an empty list.
            if (children == null)
            {
                return null;
            }

            var newChildren = new List<AutomationPeer>();
            foreach (var child in children)
            {
                var groupPeer = child as GroupItemAutomationPeer;
                if (groupPeer != null)
                {
                    // in case we have an ItemsControl.GroupStyle defined
                    // we add the focusable ItemsControl's panel items host of the group.

                    foreach (var visual in SiCVisualTreeTools.GetChildrenRecursive(groupPeer.Owner))
                    {
                        // Only the first ItemsPresenter or items-host Panel that the recursive
                        // enumeration yields is used; if neither appears, the group adds nothing
                        // to the list.
                        var itemsPresenter = visual as ItemsPresenter;
                        if (itemsPresenter != null)
                        {
                            AddChild(newChildren, itemsPresenter);
                            break;
                        }

                        var panel = visual as Panel;
                        if (panel != null && panel.IsItemsHost)
                        {
                            AddChild(newChildren, panel);
                            break;
                        }
                    }

                    continue;
                }

                // Children that are not group peers keep their original peer and their position.
                newChildren.Add(child);
            }

            return newChildren;
        }

        /// <summary>
        /// Walks down until it reaches elements that produce a peer. For example, a Panel with no
        /// peer that holds three items contributes the peers of those three items, or of their
        /// descendants, in visual child order.
        /// </summary>
        private static void AddChild(List<AutomationPeer> list, UIElement uie)
        {
            var peer = UIElementAutomationPeer.CreatePeerForElement(uie);
            if (peer != null)
            {
                list.Add(peer);
                return;
            }

            var childrenCount = VisualTreeHelper.GetChildrenCount(uie);
            for (var i = 0; i < childrenCount; ++i)
            {
                var childUiElement = VisualTreeHelper.GetChild(uie, i) as UIElement;
                if (childUiElement != null)
                {
                    AddChild(list, childUiElement);
                }
            }
        }
   }
}
