/*
 * Keeps a set of context nodes, tracks which one is selected, and merges invalidation requests
 * into ordered update passes. Nodes join through RegisterAnchor, which links node, anchor and
 * group both ways. They leave through UnregisterAnchor or RemoveAllNodes. Invalidate calls raise
 * UpdateReason, which only ever escalates and schedules a single UpdateProperties run, either at
 * once or on the current dispatcher at Render priority. That run works down from the highest
 * pending reason, so node attribution is followed by selection and then positions. Selection
 * requests record a wanted node, and the selection pass turns it into SelectedNode and sets the
 * flag on every node.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace FenraNo.ContextFx;

public abstract class SiCContextGroupBase : INotifyPropertyChanged
{
	/// <summary>
	/// Ordered by weight: a higher value implies every lower pass, since UpdateProperties counts
	/// down through them.
	/// </summary>
	protected enum EUpdateReason
	{
		None = 0,
		InvalidatePosition = 1,
		InvalidateSelection = 2,
		InvalidateNodeAttribution = 3
	}

	private readonly bool _updateAsynchron;

	private SiCContextNode _selectedNode;

	/// <summary>
	/// Node requested by ExecuteSetSelection; the selection pass resolves it into _selectedNode,
	/// and RemoveNode clears it when that node leaves the group.
	/// </summary>
	private SiCContextNode _wantedAsSelected;

	private Point _selectedNodeSubPosition;

	private EUpdateReason _updateReason;

	/// <summary>
	/// True while an UpdateProperties run is queued or running, so further escalations join that
	/// run instead of scheduling another.
	/// </summary>
	private bool _invalidateInPipeline;

	public SiCContextNode SelectedNode
	{
		get
		{
			return _selectedNode;
		}
		private set
		{
			if (value != null && value.ContextGroup != this)
			{
				throw new ArgumentException("value is not in this NodeGroup", "value");
			}
			_wantedAsSelected = value;
			if (_selectedNode == value)
			{
				return;
			}
			_selectedNode = value;
			foreach (SiCContextNode node in NodeList)
			{
				node.SetIsSelected((node == value) ? true : false);
			}
			OnSelectedNodeChanged();
		}
	}

	public Point SelectedNodeSubPosition
	{
		get
		{
			return _selectedNodeSubPosition;
		}
		private set
		{
			_selectedNodeSubPosition = value;
			OnPropertyChanged("SelectedNodeSubPosition");
		}
	}

	protected ICollection<SiCContextNode> NodeList { get; private set; }

	protected EUpdateReason UpdateReason
	{
		get
		{
			return _updateReason;
		}
		private set
		{
			// Lower or equal requests are absorbed: with InvalidateSelection (2) pending,
			// InvalidatePosition (1) changes nothing, while InvalidateNodeAttribution (3) replaces
			// it.
			if (_updateReason >= value)
			{
				return;
			}
			_updateReason = value;
			if (!_invalidateInPipeline)
			{
				_invalidateInPipeline = true;
				if (_updateAsynchron)
				{
					Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Render, new Action(UpdateProperties));
				}
				else
				{
					UpdateProperties();
				}
			}
		}
	}

	protected EUpdateReason InUpdateReason { get; private set; }

	public event PropertyChangedEventHandler PropertyChanged;

	protected SiCContextGroupBase(ICollection<SiCContextNode> nodeCollection = null, bool updateAsynchron = false)
	{
		NodeList = nodeCollection ?? new List<SiCContextNode>();
		_updateAsynchron = updateAsynchron;
	}

	public abstract bool IsMatch(object identifier);

	internal void ExecuteSetSelection(SiCContextNode node, bool value)
	{
		// Only a true request records a node; assigning false has no effect here.
		if (value)
		{
			_wantedAsSelected = node;
			InvalidateSelection();
		}
	}

	protected virtual void OnSelectedNodeChanged()
	{
		OnPropertyChanged("SelectedNode");
	}

	public SiCContextNode FindContextNode(object identifier)
	{
		foreach (SiCContextNode node in NodeList)
		{
			if (node.IsMatch(identifier))
			{
				return node;
			}
		}
		return null;
	}

	protected abstract SiCContextNode CreateContextNode(SiIContextAnchor anchor);

	protected internal SiCContextNode RegisterAnchor(SiIContextAnchor anchor)
	{
		SiCContextNode siCContextNode = CreateContextNode(anchor);
		siCContextNode.Anchor = anchor;
		anchor.ContextNode = siCContextNode;
		siCContextNode.ContextGroup = this;
		NodeList.Add(siCContextNode);
		InvalidateNodeAttribution();
		return siCContextNode;
	}

	protected internal bool UnregisterAnchor(SiIContextAnchor anchor)
	{
		foreach (SiCContextNode node in NodeList)
		{
			if (node.Anchor == anchor)
			{
				if (RemoveNode(node))
				{
					InvalidateNodeAttribution();
					return true;
				}
				return false;
			}
		}
		return false;
	}

	private bool RemoveNode(SiCContextNode node)
	{
		bool removed = NodeList.Remove(node);
		if (removed)
		{
			node.ContextGroup = null;
			if (_wantedAsSelected == node)
			{
				_wantedAsSelected = null;
			}
			if (node.Anchor != null)
			{
				node.Anchor.ContextNode = null;
				node.Anchor = null;
			}
		}
		return removed;
	}

	internal void RemoveAllNodes(bool onlyNotInAnchorList = false)
	{
		ObservableCollection<SiIContextAnchor> anchors = SiCContextManager.Instance.Anchors;
		// Copied first because RemoveNode removes from NodeList, which cannot change under a
		// foreach; removal then runs from the last node back.
		SiCContextNode[] array = new SiCContextNode[NodeList.Count];
		int index = 0;
		foreach (SiCContextNode node in NodeList)
		{
			array[index++] = node;
		}
		for (index = array.Length - 1; index >= 0; index--)
		{
			SiCContextNode siCContextNode = array[index];
			// With the flag set, nodes whose anchor is still in the manager's Anchors list stay in
			// the group.
			if (!onlyNotInAnchorList || !anchors.Contains(siCContextNode.Anchor))
			{
				RemoveNode(siCContextNode);
			}
		}
	}

	protected abstract void UpdateNodeAttribution();

	private void UpdateProperties()
	{
		while (_updateReason > EUpdateReason.None)
		{
			InUpdateReason = _updateReason;
			// Counting down means a pending InvalidateNodeAttribution (3) runs
			// UpdateNodeAttribution, then UpdateSelection (2), then UpdateContextPositions (1); a
			// higher reason raised during a pass is picked up by this same loop.
			_updateReason -= 1;
			switch (InUpdateReason)
			{
			case EUpdateReason.InvalidateSelection:
				UpdateSelection();
				break;
			case EUpdateReason.InvalidatePosition:
				UpdateContextPositions();
				break;
			case EUpdateReason.InvalidateNodeAttribution:
				UpdateNodeAttribution();
				break;
			}
		}
		InUpdateReason = _updateReason;
		_invalidateInPipeline = false;
	}

	public void InvalidateNodeAttribution()
	{
		UpdateReason = EUpdateReason.InvalidateNodeAttribution;
	}

	public void InvalidateSelection()
	{
		UpdateReason = EUpdateReason.InvalidateSelection;
	}

	private void InvalidatePosition()
	{
		UpdateReason = EUpdateReason.InvalidatePosition;
	}

	public void UpdateContextPositions()
	{
		ICollection<SiCContextNode> nodeList = NodeList;
		foreach (SiCContextNode item in nodeList)
		{
			item.UpdateContextPosition();
		}
	}

	protected void UpdateSelection()
	{
		SelectedNode = CalcSelectedNode(_wantedAsSelected);
		SelectedNodeSubPosition = CalcSubPosition(_wantedAsSelected);
	}

	protected virtual SiCContextNode CalcSelectedNode(SiCContextNode wantedNode)
	{
		return wantedNode;
	}

	protected virtual Point CalcSubPosition(SiCContextNode wantedNode)
	{
		return default(Point);
	}

	protected void OnPropertyChanged(string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// Builds SiCContextGroup&lt;T&gt; for the given node type by reflection; MakeGenericType
	/// accepts only a type that derives from SiCContextNode and has a parameterless constructor.
	/// </summary>
	public static SiCContextGroupBase CreateContextGroup(Type contextNodeType)
	{
		Type type = typeof(SiCContextGroup<>).MakeGenericType(contextNodeType);
		return Activator.CreateInstance(type) as SiCContextGroupBase;
	}
}
