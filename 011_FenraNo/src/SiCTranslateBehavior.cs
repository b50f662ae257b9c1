/*
 * Drives a point that moves from a start point toward an end point and is attached to a UIElement
 * through the TranslateBehavior attached property. SetPosition stores the start, the end and the
 * per-axis distance, then sets XFactor and YFactor. The read-only ActualPoint is recomputed as
 * start plus distance times factor, minus RelationPoint, whenever a factor or RelationPoint
 * changes. A BeginInit/EndInit counter suppresses recomputation while several values change
 * together and recomputes once at the end. When animation is requested, the factors start at 0 and
 * a bubbling StartMoving routed event is raised on the attached element.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace FenraNo
{
	public class SiCTranslateBehavior : DependencyObject, ISupportInitialize
	{
		#region Fields

		/// <summary>
		/// Writing ActualPoint requires this key, so only the private setter can change it, while
		/// others read ActualPointProperty.
		/// </summary>
		private static readonly DependencyPropertyKey ActualPointPropertyKey;
		public static readonly DependencyProperty ActualPointProperty;
		public static readonly DependencyProperty NameProperty;
		public static readonly DependencyProperty RelationPointProperty;
		public static readonly DependencyProperty TranslateBehaviorProperty;
		public static readonly DependencyProperty XFactorProperty;
		public static readonly DependencyProperty YFactorProperty;
		public static readonly RoutedEvent StartMovingEvent;

		private Point _startPoint;
		private Point _endPoint;
		private double _xDelta;
		private double _yDelta;
		/// <summary>
		/// Nesting depth of BeginInit calls; ActualPoint is only recomputed while it is 0.
		/// </summary>
		private int _initLevel;
		/// <summary>
		/// Element this behavior is attached to; TranslateBehaviorPropertyChanged sets and clears
		/// it, and it is the target of StartMoving.
		/// </summary>
		private UIElement _uiElement;
		#endregion Fields

		#region Constructors
		static SiCTranslateBehavior()
		{
			TranslateBehaviorProperty = DependencyProperty.RegisterAttached("TranslateBehavior", typeof(SiCTranslateBehavior),
				typeof(SiCTranslateBehavior), new FrameworkPropertyMetadata(null, TranslateBehaviorPropertyChanged));

			NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(SiCTranslateBehavior), new FrameworkPropertyMetadata(null));
			RelationPointProperty = DependencyProperty.Register("RelationPoint", typeof(Point), typeof(SiCTranslateBehavior),
				new FrameworkPropertyMetadata(new Point(), RelationPointPropertyChanged));
			XFactorProperty = DependencyProperty.Register("XFactor", typeof(double), typeof(SiCTranslateBehavior), new FrameworkPropertyMetadata(0d, XFactorPropertyChanged));
			YFactorProperty = DependencyProperty.Register("YFactor", typeof(double), typeof(SiCTranslateBehavior), new FrameworkPropertyMetadata(0d, YFactorPropertyChanged));
			ActualPointPropertyKey = DependencyProperty.RegisterReadOnly("ActualPoint", typeof(Point), typeof(SiCTranslateBehavior), new PropertyMetadata(new Point()));
			ActualPointProperty = ActualPointPropertyKey.DependencyProperty;

			StartMovingEvent = EventManager.RegisterRoutedEvent("StartMoving", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SiCTranslateBehavior));
			EventManager.RegisterClassHandler(typeof(UIElement), StartMovingEvent, new RoutedEventHandler(TEST));
		}
		#endregion Constructors

		#region Methods

		/// <summary>
		/// The cast throws InvalidCastException when obj is not a UIElement.
		/// </summary>
		public static void AddStartMovingEventHandler(DependencyObject obj, RoutedEventHandler handler)
		{
			((UIElement)obj).AddHandler(StartMovingEvent, handler);
		}

		public static SiCTranslateBehavior GetTranslateBehavior(DependencyObject obj)
		{
			return (SiCTranslateBehavior)obj.GetValue(TranslateBehaviorProperty);
		}

		/// <summary>
		/// Set position to the end point without animation.
		/// </summary>
		public void InitMoving()
		{
			// Passing the end as both start and end makes both deltas 0, so ActualPoint becomes
			// the end point minus RelationPoint whatever the factors are.
			SetPosition(_endPoint, _endPoint, SiEAnimateOptions.NoAnimation);
		}

		public static void RemoveStartMovingEventHandler(DependencyObject obj, RoutedEventHandler handler)
		{
			((UIElement)obj).RemoveHandler(StartMovingEvent, handler);
		}

		public static void SetTranslateBehavior(DependencyObject obj, SiCTranslateBehavior value)
		{
			obj.SetValue(TranslateBehaviorProperty, value);
		}

		private static void RelationPointPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCTranslateBehavior translateBehavior = sender as SiCTranslateBehavior;
			if (translateBehavior != null)
			{
				translateBehavior.UpdateCurrentPoint();
			}
		}

		private static void TranslateBehaviorPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			UIElement newElement = sender as UIElement;
			SiCTranslateBehavior oldBehavior = args.OldValue as SiCTranslateBehavior;
			// The old behavior is detached only if it still points at this element, so a behavior
			// already moved to another element keeps its newer target.
			if (oldBehavior != null && oldBehavior._uiElement == newElement)
			{
				oldBehavior._uiElement = null;
			}

			SiCTranslateBehavior newBehavior = args.NewValue as SiCTranslateBehavior;
			if (newBehavior != null)
			{
				// If the owner is not a UIElement, the behavior gets null and StartMoving is never
				// raised.
				newBehavior._uiElement = newElement;
			}
		}

		private static void TEST(object sender, RoutedEventArgs e)
		{
		}

		private static void XFactorPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCTranslateBehavior translateBehavior = sender as SiCTranslateBehavior;
			if (translateBehavior != null)
			{
				// The new value comes from args, and the other axis is read from its property.
				translateBehavior.UpdateCurrentPoint((double)args.NewValue, translateBehavior.YFactor);
			}
		}

		private static void YFactorPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCTranslateBehavior translateBehavior = sender as SiCTranslateBehavior;
			if (translateBehavior != null)
			{
				translateBehavior.UpdateCurrentPoint(translateBehavior.XFactor, (double)args.NewValue);
			}
		}

		public void SetPosition(Point endPoint, SiEAnimateOptions animate)
		{
			// Starts from GetCurrentPoint(), the point ActualPoint shows for the current factors,
			// so a new move begins where the last one stands.
			SetPosition(GetCurrentPoint(), endPoint, animate);
		}

		public void SetPosition(Point startPoint, Point endPoint, SiEAnimateOptions animate)
		{
			// Setting XFactor and YFactor fires their change callbacks. The raised init level
			// makes those callbacks skip, and EndInit in finally recomputes once with all fields
			// in place, even if a step throws.
			BeginInit();
			try
			{
				// Calculate Start/Endpoints and Parameters
				this._startPoint = startPoint;
				this._endPoint = endPoint;
				this._xDelta = endPoint.X - startPoint.X;
				this._yDelta = endPoint.Y - startPoint.Y;
				// NoAnimation puts the point straight at the end. Any other option resets the
				// factors to 0, which leaves the point at the start.
				if (animate == SiEAnimateOptions.NoAnimation)
				{
					XFactor = 1d;
					YFactor = 1d;
				}
				else
				{
					XFactor = 0d;
					YFactor = 0d;
				}
			}
			finally
			{
				EndInit();
			}
			// animate
			if (animate == SiEAnimateOptions.Animate)
			{
				// Only Animate raises StartMoving, and only after EndInit, so handlers already see
				// ActualPoint at the start position.
				OnStartMoving();
			}
		}

		public void BeginInit()
		{
			_initLevel++;
		}

		public void EndInit()
		{
			_initLevel--;
			// Only the outermost EndInit recomputes, so nested init blocks produce a single
			// update.
			if (_initLevel == 0)
			{
				UpdateCurrentPoint();
			}
		}

		private void OnStartMoving()
		{
			if (_uiElement != null)
			{
				// The behavior itself is the event source, and the event bubbles up from the
				// attached element.
				_uiElement.RaiseEvent(new RoutedEventArgs(StartMovingEvent, this));
			}
		}

		private Point GetCurrentPoint()
		{
			return GetCurrentPoint(XFactor, YFactor);
		}

		private Point GetCurrentPoint(double xFactor, double yFactor)
		{
			Point relationPoint = RelationPoint;
			// Example: start (10,20), end (50,60) and RelationPoint (5,5) give deltas of 40.
			// Factors of 0.5 yield (40·0.5+10−5, 40·0.5+20−5) = (25,35), and factors of 1 yield
			// (45,55).
			return new Point(_xDelta * xFactor + _startPoint.X - relationPoint.X,
				_yDelta * yFactor + _startPoint.Y - relationPoint.Y);
		}

		private void UpdateCurrentPoint()
		{
			UpdateCurrentPoint(XFactor, YFactor);
		}

		private void UpdateCurrentPoint(double xFactor, double yFactor)
		{
			// Inside an init block the change is ignored, and EndInit applies it later.
			if (_initLevel == 0)
			{
				ActualPoint = GetCurrentPoint(xFactor, yFactor);
			}
		}
		#endregion Methods

		#region Properties

		/// <summary>
		/// Current position, relative to <see cref="RelationPoint"/>.
		/// </summary>
		public Point ActualPoint
		{
			get
			{
				return (Point)GetValue(ActualPointProperty);
			}
			private set
			{
				SetValue(ActualPointPropertyKey, value);
			}
		}

		public string Name
		{
			get
			{
				return (string)GetValue(NameProperty);
			}
			set
			{
				SetValue(NameProperty, value);
			}
		}

		/// <summary>
		/// Origin used for Movements.
		/// </summary>
		public Point RelationPoint
		{
			get
			{
				return (Point)GetValue(RelationPointProperty);
			}
			set
			{
				SetValue(RelationPointProperty, value);
			}
		}

		/// <summary>
		/// Adjust horizontal movement.
		/// Range must be between 0 (move not) and 1 (move all).
		/// </summary>
		public double XFactor
		{
			get
			{
				return (double)GetValue(XFactorProperty);
			}
			set
			{
				SetValue(XFactorProperty, value);
			}
		}

		/// <summary>
		/// Adjust verticall movement.
		/// Range must be between 0 (move not) and 1 (move all).
		/// </summary>
		public double YFactor
		{
			get
			{
				return (double)GetValue(YFactorProperty);
			}
			set
			{
				SetValue(YFactorProperty, value);
			}
		}

		#endregion Properties
	}
}
