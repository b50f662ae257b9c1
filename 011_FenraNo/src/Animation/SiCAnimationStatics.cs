/*
 * Declares animation behavior and open/close state enums and the open-animation contract: a
 * settable ShouldOpen request, a read-only IsOpen with a change event, and a source that hands out
 * such an object.
 */
using System;
using System.Windows;

namespace FenraNo.Animation
{
	public enum SiEAnimatationBehavior
	{
		None,
		AnimateOnContentChanged,
		AnimateOnContentNullChanged
	}

	public enum SiEAnimatationState
	{
		Closed,
		ShouldCloseAnimation,
		InCloseAnimation,
		InCloseDelay,

		Opend,
		ShouldOpenAnimation,
		InOpenAnimation
	}

	public interface SiIOpenAnimation
	{
		bool ShouldOpen
		{
			get;
			set;
		}

		bool IsOpen
		{
			get;
		}

		event EventHandler IsOpenChanged;
	}

	public interface SiIOpenAnimationSource
	{
		SiIOpenAnimation GetAnimatableOpen();
	}
}
