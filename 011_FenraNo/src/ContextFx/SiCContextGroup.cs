/*
 * Context group that creates nodes of one node type through its parameterless constructor and
 * admits identifiers through an optional predicate.
 */
using System;

namespace FenraNo.ContextFx;

public class SiCContextGroup<TContextNode> : SiCContextGroupBase where TContextNode : SiCContextNode, new()
{
	public Func<object, bool> GroupMatcher { get; set; }

	protected override SiCContextNode CreateContextNode(SiIContextAnchor anchor)
	{
		return new TContextNode();
	}

	public override bool IsMatch(object identifier)
	{
		if (GroupMatcher != null)
		{
			return GroupMatcher(identifier);
		}
		// Without a matcher the group accepts every identifier.
		return true;
	}

	protected override void UpdateNodeAttribution()
	{
	}
}
