/*
 * A context node ties one anchor to one context group and exposes its selection state and
 * root-relative anchor position with change notifications. Only the owning group writes its
 * selection flag, through SetIsSelected, while the public IsSelected setter forwards requests to
 * that group.
 */
using System.ComponentModel;
using System.Windows;
using FenraNo.Markup;

namespace FenraNo.ContextFx;

[SiCTranformBindingSourceVisual(SiETranformBindingSourceVisual.RootVisual)]
public class SiCContextNode : INotifyPropertyChanged
{
	private SiCContextGroupBase _contextGroup;

	private bool _isSelected;

	private Point _anchorPosition;

	private SiIContextAnchor _anchor;

	public SiCContextGroupBase ContextGroup
	{
		get
		{
			return _contextGroup;
		}
		set
		{
			if (_contextGroup != value)
			{
				SiCContextGroupBase oldValue = _contextGroup;
				_contextGroup = value;
				OnContextGroupChanged(oldValue, value);
			}
		}
	}

	public bool IsViewSelected { get; set; }

	public bool IsSelected
	{
		get
		{
			return _isSelected;
		}
		set
		{
			// A node outside any group ignores selection requests.
			if (ContextGroup != null)
			{
				ContextGroup.ExecuteSetSelection(this, value);
			}
		}
	}

	public Point AnchorPosition
	{
		get
		{
			return _anchorPosition;
		}
		private set
		{
			// Point equality compares coordinates with ==, so a NaN position never equals itself
			// and re-raises the notification on every update.
			if (_anchorPosition != value)
			{
				_anchorPosition = value;
				OnPropertyChanged("AnchorPosition");
			}
		}
	}

	public SiIContextAnchor Anchor
	{
		get
		{
			return _anchor;
		}
		internal set
		{
			if (_anchor != value)
			{
				SiIContextAnchor oldValue = _anchor;
				_anchor = value;
				OnAnchorChanged(oldValue, value);
			}
		}
	}

	internal void SetIsSelected(bool value)
	{
		if (_isSelected != value)
		{
			_isSelected = value;
			OnPropertyChanged("IsSelected");
		}
	}

	protected virtual void OnAnchorChanged(SiIContextAnchor oldValue, SiIContextAnchor newValue)
	{
		OnPropertyChanged("Anchor");
	}

	protected virtual void OnContextGroupChanged(SiCContextGroupBase oldValue, SiCContextGroupBase newValue)
	{
		OnPropertyChanged("ContextGroup");
	}

	public event PropertyChangedEventHandler PropertyChanged;

	protected void OnPropertyChanged(string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	public virtual bool IsMatch(object identifier)
	{
		// Matches the node itself, its anchor, or any key the anchor accepts.
		if (identifier == this)
		{
			return true;
		}
		if (identifier == Anchor)
		{
			return true;
		}
		return Anchor.IsKeyMatches(identifier, false);
	}

	internal void UpdateContextPosition()
	{
		AnchorPosition = CalcAnchorPosition();
	}

	protected virtual Point CalcAnchorPosition()
	{
		if (Anchor == null)
		{
			// Without an anchor the result is a NaN point rather than the origin.
			return new Point(double.NaN, double.NaN);
		}
		return Anchor.GetAnchorPositionToRoot();
	}
}
