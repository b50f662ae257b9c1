/*
 * Single shared registry that pairs context anchors with the first context group that accepts
 * them. Callbacks hooked onto the Anchors collection register or unregister each anchor, and a
 * third callback re-syncs every group against the list. The group callbacks re-place all anchors
 * after an addition. For a removal they first strip the removed group's nodes, so those anchors
 * can find another group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenraNo.Collections;
using FenraNo.Position;

namespace FenraNo.ContextFx;

public class SiCContextManager
{
	public static readonly SiCContextManager Instance = new SiCContextManager();

	private SiCPositionFollowerGroup _followers;

	public ObservableCollection<SiIContextAnchor> Anchors { get; private set; }

	public SiCObservableDictionary<string, SiCContextGroupBase> Groups { get; private set; }

	public SiCPositionFollowerGroup Followers
	{
		get
		{
			EnsureFollowerGroup();
			return _followers;
		}
	}

	private SiCContextManager()
	{
		Anchors = new ObservableCollection<SiIContextAnchor>();
		// The third delegate drops nodes whose anchors left the list and then re-places every
		// remaining anchor.
		SiCCollectionHelper.RegisterItemHelper(Anchors, delegate(SiIContextAnchor anc)
		{
			RegisterAnchor(anc);
		}, delegate(SiIContextAnchor anc)
		{
			UnregisterAnchor(anc);
		}, delegate
		{
			UpdateGroupAnchors(testRemovedAnchors: true);
		});
		Groups = new SiCObservableDictionary<string, SiCContextGroupBase>();
		SiCCollectionHelper.RegisterItemHelper(Groups, GroupAdded, GroupRemoved);
	}

	private SiCContextNode RegisterAnchor(SiIContextAnchor anchor)
	{
		SiCContextGroupBase siCContextGroupBase = FindContextGroup(anchor);
		if (siCContextGroupBase != null)
		{
			return siCContextGroupBase.RegisterAnchor(anchor);
		}
		return null;
	}

	private bool UnregisterAnchor(SiIContextAnchor anchor)
	{
		SiCContextNode contextNode = anchor.ContextNode;
		if (contextNode != null && contextNode.ContextGroup != null)
		{
			return contextNode.ContextGroup.UnregisterAnchor(anchor);
		}
		return false;
	}

	private void GroupAdded(KeyValuePair<string, SiCContextGroupBase> pair)
	{
		UpdateGroupAnchors();
	}

	private void GroupRemoved(KeyValuePair<string, SiCContextGroupBase> pair)
	{
		pair.Value.RemoveAllNodes();
		UpdateGroupAnchors();
	}

	private void UpdateGroupAnchors(bool testRemovedAnchors = false)
	{
		if (testRemovedAnchors)
		{
			// With an empty list every node is dropped, so the membership test is skipped.
			bool onlyNotInAnchorList = Anchors.Count > 0;
			foreach (SiCContextGroupBase value in Groups.Values)
			{
				value.RemoveAllNodes(onlyNotInAnchorList);
			}
		}
		for (int i = 0; i < Anchors.Count; i++)
		{
			UpdateAnchorRegistrationImpl(Anchors[i]);
		}
	}

	private void UpdateAnchorRegistrationImpl(SiIContextAnchor anchor)
	{
		SiCContextGroupBase siCContextGroupBase = FindContextGroup(anchor);
		// An anchor already in its matching group is left alone; otherwise it leaves its old group
		// before joining the new one, or stays unattached if no group matches.
		if (anchor.ContextNode != null)
		{
			if (anchor.ContextNode.ContextGroup == siCContextGroupBase)
			{
				return;
			}
			anchor.ContextNode.ContextGroup.UnregisterAnchor(anchor);
		}
		if (siCContextGroupBase != null)
		{
			siCContextGroupBase.RegisterAnchor(anchor);
		}
	}

	public bool UpdateAnchorRegistration(SiIContextAnchor anchor, bool autoAdd = false)
	{
		if (anchor == null)
		{
			throw new ArgumentNullException("anchor");
		}
		// Known anchors are re-placed and report true; unknown ones are added only with autoAdd,
		// which is also the result.
		if (Anchors.Contains(anchor))
		{
			UpdateAnchorRegistrationImpl(anchor);
			return true;
		}
		if (autoAdd)
		{
			Anchors.Add(anchor);
		}
		return autoAdd;
	}

	public SiCContextGroupBase FindContextGroup(object identifier)
	{
		// First match wins, so group order decides; a SiCContextGroup without a GroupMatcher
		// accepts anything.
		foreach (SiCContextGroupBase value in Groups.Values)
		{
			if (value.IsMatch(identifier))
			{
				return value;
			}
		}
		return null;
	}

	public void UpdateContextPositions()
	{
		foreach (SiCContextGroupBase value in Groups.Values)
		{
			value.UpdateContextPositions();
		}
	}

	internal void EnsureFollowerGroup()
	{
		// Created on first access and stored under the key Followers.
		if (_followers == null)
		{
			_followers = new SiCPositionFollowerGroup();
			Instance.Groups.Add("Followers", _followers);
		}
	}
}
