/*
 * Runs a mouse-driven drag and drop between WPF elements that is switched on through attached
 * properties. Setting IsDragSource on an element hooks its preview mouse events to one lazily
 * created shared instance. A left-button press records where it happened and the element's
 * DataContext. Once the pointer passes the system drag threshold, the helper collects the drop
 * targets in the main window, puts an adorner on the canvas given by AdornerLayer and captures the
 * mouse to it. Moves then reposition the adorner and raise enter and leave on the targets. Release
 * plays a "canDrop" or "cannotDrop" storyboard, raises ItemDropped when dropping is allowed, and
 * empties the canvas.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FenraNo.DragDrop
{
	/// <summary>
	/// All drag state lives in instance fields of the single shared instance, so every drag source
	/// reads and writes the same fields.
	/// </summary>
	public class SiCDragDropHelper
	{
		#region ' Construction '

		public SiCDragDropHelper ()
		{
			// The instance is first created when some element's IsDragSource changes, so this is
			// whatever the main window is at that moment; all window-relative positions use it.
			_topWindow = Application.Current.MainWindow;
		}

		#endregion ' Construction '

		#region ' Private variables '

		/// <summary>
		/// True while the adorner holds mouse capture; while it is set, PreviewMouseMove on a
		/// source does not start another drag.
		/// </summary>
		private bool _mouseCaptured;
		/// <summary>
		/// Window coordinates of the button press, used for the drag threshold and as the point the
		/// "cannotDrop" animation heads back toward.
		/// </summary>
		private Point _initialMousePosition = new Point();
		/// <summary>
		/// Offset of the press inside the source element, subtracted on every move so the adorner
		/// keeps the same grab point under the pointer.
		/// </summary>
		private Point _initialMousePositionRelativeToSender = new Point();
		/// <summary>
		/// DataContext of the pressed element; a non-null value means a press is pending or a drag
		/// is running, and button-up clears it.
		/// </summary>
		private object _dragData;
		private object _dragSource;
		private object _dragTarget;

		private Window _topWindow;
		private Canvas _adornerLayer;

		/// <summary>
		/// Candidate drop targets, rebuilt at the start of each drag and hit-tested on every move.
		/// </summary>
		private List<SiIDragDropTarget> _targetControls = new List<SiIDragDropTarget>();
		private SiCDragDropAdornerBase _adorner;
		private List<object> _MulipleSelectionList = new List<object>();
		/// <summary>
		/// Targets that were under the pointer on the previous move, kept so each OnDragEnter is
		/// later paired with one OnDragLeave.
		/// </summary>
		private List<SiIDragDropTarget> _currentDragTargets = new List<SiIDragDropTarget>() ;

		#endregion ' Private variables '

		#region ' Dependency properties '

		/// <summary>
		/// When this list has more than one entry and contains the source element or its data, the
		/// drag uses a multi-selection default adorner.
		/// </summary>
		public static readonly DependencyProperty MultipleSelectionListProperty =
			DependencyProperty.RegisterAttached( "MultipleSelectionList" , typeof(List <object>) , typeof(SiCDragDropHelper) ,
			                                    new UIPropertyMetadata( default(PropertyChangedCallback) ));

		public static readonly DependencyProperty IsDragSourceProperty =
			DependencyProperty.RegisterAttached( "IsDragSource" , typeof(bool) , typeof(SiCDragDropHelper) , new UIPropertyMetadata( false , IsDragSourceChanged) );

		/// <summary>
		/// The element set here is cast to SiCDragDropAdornerBase when a drag starts and is used as
		/// the drag visual.
		/// </summary>
		public static readonly DependencyProperty CustomDragDropControlProperty =
			DependencyProperty.RegisterAttached( "CustomDragDropControl" , typeof(UIElement) , typeof(SiCDragDropHelper) ,
			                                    new UIPropertyMetadata( default(PropertyChangedCallback) ) );

		/// <summary>
		/// Canvas that hosts the adorner; if it is not set on the source, no drag visual appears
		/// and the mouse is not captured.
		/// </summary>
		public static readonly DependencyProperty AdornerLayerProperty =
			DependencyProperty.RegisterAttached( "AdornerLayer" , typeof(Canvas) , typeof(SiCDragDropHelper) , new UIPropertyMetadata( default(PropertyChangedCallback) ) );

		/// <summary>
		/// Type searched for in the main window's visual tree when a drag starts; only matches that
		/// implement SiIDragDropTarget become targets.
		/// </summary>
		public static readonly DependencyProperty DropTargetTypeProperty =
			DependencyProperty.RegisterAttached( "DropTargetType" , typeof(Type) , typeof(SiCDragDropHelper) , new UIPropertyMetadata( default(PropertyChangedCallback) ));

		#endregion ' Dependency properties '

		#region ' Dependency property set and get '

		public static bool GetIsDragSource( DependencyObject obj )
		{
			return (bool) obj.GetValue( IsDragSourceProperty );
		}

		public static void SetIsDragSource( DependencyObject obj , bool value )
		{
			obj.SetValue( IsDragSourceProperty , value );
		}

		public static UIElement GetCustomDragDropControl( DependencyObject obj )
		{
			return (UIElement) obj.GetValue( CustomDragDropControlProperty );
		}

		public static void SetCustomDragDropControl( DependencyObject obj , UIElement value )
		{
			obj.SetValue( CustomDragDropControlProperty , value );
		}

		public static Type GetDropTargetType( DependencyObject obj )
		{
			return (Type) obj.GetValue( DropTargetTypeProperty );
		}

		public static void SetDropTargetType( DependencyObject obj , Type value )
		{
			obj.SetValue( DropTargetTypeProperty , value );
		}

		public static Canvas GetAdornerLayer( DependencyObject obj )
		{
			return (Canvas) obj.GetValue( AdornerLayerProperty );
		}

		public static void SetAdornerLayer( DependencyObject obj , Canvas value )
		{
			obj.SetValue( AdornerLayerProperty , value );
		}

		public static List <object> GetMultipleSelectionList( DependencyObject obj )
		{
			return (List <object>) obj.GetValue( MultipleSelectionListProperty );
		}

		public static void SetMultipleSelectionList( DependencyObject obj , List <object> value )
		{
			obj.SetValue( MultipleSelectionListProperty , value );
		}

		/// <summary>
		/// Only a new value of true attaches the three handlers; any other value removes them,
		/// which works because the same shared instance supplies the same method delegates both
		/// times.
		/// </summary>
		private static void IsDragSourceChanged( DependencyObject obj , DependencyPropertyChangedEventArgs e )
		{
			UIElement uiElement = obj as UIElement;
			if (uiElement == null) return;

			if (object.Equals( e.NewValue , true ))
			{
				uiElement.PreviewMouseLeftButtonDown += Instance.DragSource_PreviewMouseLeftButtonDown;
				uiElement.PreviewMouseLeftButtonUp += Instance.DragSource_PreviewMouseLeftButtonUp;
				uiElement.PreviewMouseMove += Instance.DragSource_PreviewMouseMove;
			}
			else
			{
				uiElement.PreviewMouseLeftButtonDown -= Instance.DragSource_PreviewMouseLeftButtonDown;
				uiElement.PreviewMouseLeftButtonUp -= Instance.DragSource_PreviewMouseLeftButtonUp;
				uiElement.PreviewMouseMove -= Instance.DragSource_PreviewMouseMove;
			}
		}

		#endregion ' Dependency property set and get '

		#region ' Singleton '

		/// <summary>
		/// Created on first access; every drag source registered through IsDragSource shares this
		/// one object.
		/// </summary>
		private static SiCDragDropHelper Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SiCDragDropHelper();
				}
				return instance;
			}
		}

		private static SiCDragDropHelper instance;

		#endregion ' Singleton '

		#region ' Handling events '

		/// <summary>
		/// Raised with the adorner as sender and the dragged data, source and accepting target in
		/// the event args.
		/// </summary>
		public static event EventHandler <SiCDragDropEventArgs> ItemDropped;

		#endregion ' Handling events '

		#region ' Helper '

		/// <summary>
		/// Maps each drop state to the key of the storyboard looked up in the adorner's Resources
		/// when the button is released.
		/// </summary>
		private static Dictionary <SiEDropState , string> dictDropStateStoryboards = new Dictionary <SiEDropState , string>()
		{{ SiEDropState.CanDrop , "canDrop" }, {SiEDropState.CannotDrop , "cannotDrop"}};

		/// <summary>
		/// Only records the press; the drag itself starts later in PreviewMouseMove once the
		/// pointer has moved far enough.
		/// </summary>
		private void DragSource_PreviewMouseLeftButtonDown( object sender , MouseButtonEventArgs e )
		{
			try
			{
				_initialMousePosition = e.GetPosition( _topWindow );
				UIElement uiElement = sender as UIElement;
				if (uiElement != null)
				{
					_initialMousePositionRelativeToSender = e.GetPosition( uiElement );
				}
				_dragSource = sender;
				_dragData = (sender as FrameworkElement).DataContext;
			}
			catch (Exception)
			{
			}
		}

		private void DragSource_PreviewMouseMove( object sender , MouseEventArgs e )
		{
			// Example: with a threshold of 4 on both axes, a press at (100,100) followed by a move
			// to (103,104) starts a drag, because Y has changed by 4.
			if (!_mouseCaptured && _dragData != null && IsMovementBigEnough( _initialMousePosition , e.GetPosition( _topWindow ) ))
			{
				_targetControls.Clear();
				Type targetType = GetDropTargetType( sender as DependencyObject );

				if (targetType != null)
				{
					// Each element of the target type is kept only if it is a FrameworkElement
					// that also implements SiIDragDropTarget.
					foreach (DependencyObject obj in SiCVisualTreeTools.FindChildren( _topWindow , targetType ))
					{
						var frameworkElement = obj as FrameworkElement;
						if (frameworkElement != null)
							if (typeof( SiIDragDropTarget ).IsInstanceOfType( frameworkElement ))
								_targetControls.Add( (SiIDragDropTarget) frameworkElement );
					}
				}

				_adorner = (SiCDragDropAdornerBase)GetCustomDragDropControl( sender as DependencyObject );
				var droppedElement = (UIElement)sender;
				// The selection list is read from the source element first; only if that is unset
				// is it read from the source's DataContext, and only when that DataContext is a
				// DependencyObject.
				_MulipleSelectionList = GetMultipleSelectionList( sender as DependencyObject );
				if (_MulipleSelectionList != null)
				{
					if (_MulipleSelectionList.Count > 1)
					{
						foreach (object elem in _MulipleSelectionList)
						{
							if (elem.Equals( droppedElement ))
							{
								_adorner = new SiCDefaultDragDropAdorner( (UIElement)sender , true );
							}
						}
					}
				}
				else
				{
					if (sender is FrameworkElement)
					{
						_MulipleSelectionList = ((FrameworkElement)sender).DataContext is DependencyObject ? GetMultipleSelectionList( (DependencyObject)((FrameworkElement)sender).DataContext ) : null;
						if (_MulipleSelectionList != null)
						{
							if (_MulipleSelectionList.Count > 1)
							{
								foreach (object obj in _MulipleSelectionList)
								{
									if (obj.Equals( droppedElement ) || ((FrameworkElement)sender).DataContext.Equals( obj ))
									{
										_adorner = new SiCDefaultDragDropAdorner( (UIElement)sender , true );
									}
								}
							}
						}
					}
				}

				// If no custom adorner was set and no multi-selection applies, a single-item
				// default adorner is built from the source element.
				if (_adorner == null)
				{
					_adorner = new SiCDefaultDragDropAdorner( (UIElement)sender , false );
				}

				if (_adorner != null)
				{
					_adorner.DataContext = _dragData;
					_adornerLayer = GetAdornerLayer( sender as DependencyObject );
					if (_adornerLayer != null)
					{
						_adornerLayer.Visibility = Visibility.Visible;
						_adornerLayer.Children.Add( _adorner );

						// Capturing to the adorner sends move and up events to it, and the adorner
						// layer, as its parent, sees them first through the tunnelling preview
						// events it subscribes to next.
						_mouseCaptured = Mouse.Capture( _adorner );

						_adornerLayer.PreviewMouseMove += _adorner_MouseMove;
						_adornerLayer.PreviewMouseUp += _adorner_MouseUp;

						// The offset of this transform places the adorner exactly over the source
						// element before the first move.
						var transform = (Transform)((UIElement)sender).TransformToVisual( _adornerLayer );
						if (transform != null)
						{
							Canvas.SetLeft( _adorner , transform.Value.OffsetX );
							Canvas.SetTop( _adorner , transform.Value.OffsetY );
						}
					}
				}
			}
		}

		private void _adorner_MouseMove( object sender , MouseEventArgs e )
		{
			if (_adorner == null)
			{
				return;
			}

			// Example: with a grab offset of (10,5) and the pointer at (200,150) in window
			// coordinates, the adorner's Left and Top become 190 and 145.
			Point p2 = e.GetPosition( _topWindow );
			Vector adornerPosition = Point.Subtract( p2 , _initialMousePositionRelativeToSender );
			Canvas.SetLeft( _adorner , adornerPosition.X );
			Canvas.SetTop( _adorner , adornerPosition.Y );

			// Reset on every move, so the state is CanDrop only if a target under the pointer
			// accepts the data now; the last accepting target in the list becomes _dragTarget.
			_adorner.AdornerDropState = SiEDropState.CannotDrop;

			List<SiIDragDropTarget> dragTargets = new List<SiIDragDropTarget>() ;
			foreach (FrameworkElement uiElement in _targetControls)
			{
				if (uiElement != null)
				{
					GeneralTransform transform = uiElement.TransformToVisual( _adornerLayer );
					Rect bounds = transform.TransformBounds( new Rect( 0.0 , 0.0 , uiElement.RenderSize.Width , uiElement.RenderSize.Height ) );
					// Hit test against each target's render bounds converted into adorner-layer
					// coordinates.
					if (bounds.Contains( e.GetPosition( _adornerLayer ) ))
					{
						var target = (uiElement is SiIDragDropTarget) ? (uiElement as SiIDragDropTarget) : null;
						// OnDragEnter fires only when a target was not under the pointer on the
						// previous move.
						if (!_currentDragTargets.Contains( target ))
						{
							target.OnDragEnter() ;
						}
						dragTargets.Add( uiElement as SiIDragDropTarget );

						if (_dragData != null && ((SiIDragDropTarget) uiElement).CanDrop( _dragData ))
						{
							_adorner.AdornerDropState = SiEDropState.CanDrop;
							_dragTarget = uiElement;
						}
					}
				}
			}
			// Targets that were under the pointer last time but are not now receive OnDragLeave.
			foreach (SiIDragDropTarget element in _currentDragTargets)
			{
				if (!dragTargets.Contains( element ))
					element.OnDragLeave() ;
			}
			_currentDragTargets = dragTargets ;

			_adorner.Cursor = _adorner.AdornerDropState == SiEDropState.CanDrop ? Cursors.Hand : Cursors.No;
		}

		private void _adorner_MouseUp( object sender , MouseEventArgs e )
		{
			// Every target still under the pointer is left before the drop is resolved, so each
			// enter gets a matching leave.
			foreach (SiIDragDropTarget target in _currentDragTargets)
				target.OnDragLeave() ;
			_currentDragTargets.Clear() ;
			
			if (_adorner == null)
			{
				return;
			}
			switch (_adorner.AdornerDropState)
			{
				case SiEDropState.CanDrop:
					try
					{
						// When a storyboard has at least two children, the first two, if they are
						// DoubleAnimations, take this vector's X and Y as their To values.
						Vector targetPoint = Point.Subtract( e.GetPosition( _adorner ) , e.GetPosition( (IInputElement)_dragTarget ) );
						Storyboard storyboard = _adorner.Resources[dictDropStateStoryboards[SiEDropState.CanDrop]] as Storyboard;
						if (storyboard != null)
						{
							if (storyboard.Children.Count >= 2)
							{
								DoubleAnimation daX = storyboard.Children[0] as DoubleAnimation;
								if (daX != null)
									daX.To = (double?)targetPoint.X;
								DoubleAnimation daY = storyboard.Children[1] as DoubleAnimation;
								if (daY != null)
									daY.To = (double?)targetPoint.Y;
							}
							// The canvas is cleared only when the animation completes; without a
							// storyboard it is cleared at once.
							storyboard.Completed += (s,args)=>CleanupAdornerLayer() ;
							storyboard.Begin( _adorner );
						}
						else
						{
							CleanupAdornerLayer();
						}
						// ItemDropped is raised just after the animation starts, before it
						// completes and before the canvas is cleared.
						if (ItemDropped != null)
						{
							ItemDropped( _adorner , new SiCDragDropEventArgs( _dragData , _dragSource , _dragTarget ) );
						}
					}
					catch (Exception)
					{
					}
					break;

				case SiEDropState.CannotDrop:
				default:
					try
					{
						Storyboard storyboard2 = _adorner.Resources[dictDropStateStoryboards[SiEDropState.CannotDrop]] as Storyboard;
						if (storyboard2 != null)
						{
							// Vector from the release point back to the press point, both in
							// window coordinates.
							Vector target = Point.Subtract( _initialMousePosition , e.GetPosition( _topWindow ) );
							if (storyboard2.Children.Count >= 2)
							{
								DoubleAnimation daX = storyboard2.Children[0] as DoubleAnimation;
								if (daX != null)
									daX.To = (double?)target.X;
								DoubleAnimation daY = storyboard2.Children[1] as DoubleAnimation;
								if (daY != null)
									daY.To = (double?)target.Y;
							}
							storyboard2.Completed += (s, args) => CleanupAdornerLayer();
							storyboard2.Begin( _adorner );
						}
						else
						{
							CleanupAdornerLayer();
						}
					}
					catch (Exception)
					{
					}
					break;
			}
			// Capture is released and the field cleared whichever branch ran; a storyboard that
			// was started keeps its own reference to the adorner and still finishes.
			if (_adorner != null)
			{
				_adorner.ReleaseMouseCapture();
				_adorner = null;
			}
			_dragData = null;
			_mouseCaptured = false;
			// Unsubscribing here means the layer stops driving the adorner until the next drag
			// hooks it again.
			_adornerLayer.PreviewMouseMove -= _adorner_MouseMove;
			_adornerLayer.PreviewMouseUp -= _adorner_MouseUp;
		}

		/// <summary>
		/// A release on the source itself, such as a click that never passed the threshold, cancels
		/// the pending press by clearing _dragData.
		/// </summary>
		private void DragSource_PreviewMouseLeftButtonUp( object sender , MouseButtonEventArgs e )
		{
			_dragData = null;
			_mouseCaptured = false;
			if (_adorner != null)
			{
				_adorner.ReleaseMouseCapture();
			}
		}

		/// <summary>
		/// Walks up visual parents until one is an instance of ancestorType; it returns null when
		/// none matches or when the match is not a FrameworkElement.
		/// </summary>
		public static FrameworkElement FindAncestor( Type ancestorType , Visual visual )
		{
			while (visual != null && !ancestorType.IsInstanceOfType( visual ))
			{
				visual = (Visual) VisualTreeHelper.GetParent( visual );
			}
			return visual as FrameworkElement;
		}

		/// <summary>
		/// A move beyond the threshold on either axis is enough on its own.
		/// </summary>
		public static bool IsMovementBigEnough( Point initialPosition , Point currentPosition )
		{
			return Math.Abs( currentPosition.X - initialPosition.X ) >= SystemParameters.MinimumHorizontalDragDistance ||
				   Math.Abs( currentPosition.Y - initialPosition.Y ) >= SystemParameters.MinimumVerticalDragDistance;
		}

		/// <summary>
		/// Removes every child of the canvas, not only the adorner, and collapses it until the next
		/// drag shows it again.
		/// </summary>
		private void CleanupAdornerLayer()
		{
			_adornerLayer.Children.Clear();
			_adornerLayer.Visibility = Visibility.Collapsed;
		}

		#endregion ' Helper '
	}
}
