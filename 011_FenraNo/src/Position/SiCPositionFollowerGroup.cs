/*
 * Groups every position-keyed anchor known to SiCContextManager into follower nodes that can be
 * reached by string key. The base group keeps its node list in a NodeCollection that stores the
 * nodes in an observable dictionary. UpdateNodeAttribution brings that list in line with the
 * manager's current anchors. The dictionary's change events raise "Item[]" so that bindings on the
 * indexer refresh. A node's sub position comes from its anchor's SelectionPosition.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using FenraNo.Collections;
using FenraNo.ContextFx;

namespace FenraNo.Position
{
    public class SiCPositionFollowerGroup : SiCContextGroupBase
    {
        public SiCPositionFollowerGroup()
            : base(new NodeCollection(new SiCObservableDictionary<string, SiCContextNode>()), false)
        {
            ((INotifyCollectionChanged)Followers).CollectionChanged += (sender, e) => OnPropertyChanged("Item[]");
        }

        internal IDictionary<string, SiCContextNode> Followers
        {
            get { return ((NodeCollection)NodeList).Dictionary; }
        }

        public SiCContextNode this[string key]
        {
            get { return Followers[key]; }
        }

        /// <summary>
        /// Accepts the group itself, a SiCPositionKey, or an anchor whose KeyPattern is one; any
        /// other identifier does not match.
        /// </summary>
        public override bool IsMatch(object identifier)
        {
            if (identifier == this)
                return true;
            if (identifier is SiCPositionAnchor)
                identifier = ((SiCPositionAnchor)identifier).KeyPattern;
            return (identifier is SiCPositionKey);
        }

        protected override SiCContextNode CreateContextNode(SiIContextAnchor anchor)
        {
            return new PositionFollowerNode();
        }

        protected override void UpdateNodeAttribution()
        {
            var nlist = new List<SiCContextNode>();
            foreach (var x in SiCContextManager.Instance.Anchors)
            {
                if (IsMatch(x))
                {
                    var node = FindContextNode(x);
                    if (node == null)
                        node = RegisterAnchor(x);
                    nlist.Add(node);
                    // IsViewSelected is copied only when true; a node that is already selected is
                    // not cleared here.
                    if (node.IsViewSelected)
                        node.IsSelected = true;
                }
            }
            // Iterates over a copy, since removing from NodeList while enumerating it would break
            // the enumeration.
            foreach (var n in new List<SiCContextNode>(NodeList))
            {
                if (!nlist.Contains(n))
                    NodeList.Remove(n);
            }
        }

        protected override SiCContextNode CalcSelectedNode(SiCContextNode wantedNode)
        {
            // aktuelle Position
            return wantedNode;
        }

        protected override Point CalcSubPosition(SiCContextNode wantedNode)
        {
            if (wantedNode != null)
            {
                var pos = wantedNode.Anchor as SiCPositionAnchor;
                if (pos != null)
                {
                    return pos.SelectionPosition;
                }
            }
            // Without a position anchor the offset is (0,0).
            return new Point();
        }

        private class PositionFollowerNode : SiCContextNode
        {
            protected override Point CalcAnchorPosition()
            {
                return base.CalcAnchorPosition();
            }
        }

        private class NodeCollection : Collections.SiCWritableDictionaryValuesCollection<string, SiCContextNode>
        {
            int _keyCount;

            public NodeCollection(System.Collections.Generic.IDictionary<string, SiCContextNode> dictionary)
                : base(dictionary)
            {
            }

            /// <summary>
            /// The key is the anchor's KeyObject as trimmed text, so " Left " becomes "Left". A
            /// missing or blank key gets a generated "_Key_0", "_Key_1" and so on, from a counter
            /// that is never reset.
            /// </summary>
            public override void Add(SiCContextNode item)
            {
                var anchor = item.Anchor as SiCPositionAnchor;
                string key = null;
                if (anchor != null)
                {
                    var pos = anchor.KeyPattern as SiCPositionKey;
                    if (pos != null)
                        key = Convert.ToString(pos.KeyObject).Trim();
                }
                if (string.IsNullOrEmpty(key))
                    key = "_Key_" + _keyCount++;
                Dictionary.Add(key, item);
            }

            /// <summary>
            /// Nodes are found by value with a linear scan. Returning right after the removal keeps
            /// the loop from continuing over the changed dictionary.
            /// </summary>
            public override bool Remove(SiCContextNode item)
            {
                foreach (var pair in Dictionary)
                {
                    if (pair.Value == item)
                        return Dictionary.Remove(pair);
                }
                return false;
            }
        }
    }
}
