/*
 * Extends a WPF menu item with three things: a vertical drag slider, delayed submenu opening on
 * hover, and an option that a click needs both press and release on the item itself. Mouse-move
 * events step SliderValue by 1% of its range, either with the left button held on a slider item or
 * while AllowSlidingByShortcut is on. OnPropertyChanged then recomputes SweepAngle and
 * SliderValueText and moves CurrentSliderState, which sets IsNotSliding. Mouse capture taken on
 * press is dropped in FinishSliding. Hover opening and its delay come from the nearest SiCMenu
 * ancestor, and Up/Down keys from SiCKeyboardManager step the value while HasSlider is set.
 */
#region Usings.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using FenraNo.Manager;
#endregion

namespace FenraNo
{
	[TemplatePart(Name = "PART_Popup", Type = typeof(FrameworkElement))]
	public class SiCMenuItem : MenuItem
	{
		#region Public Properties.

		/// <summary>
		/// Gibt zurück oder setzt einen Wert, der angibt ob ein Slider verfügbar ist oder nicht.
		/// </summary>
		[System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der angibt ob ein Slider verfügbar ist oder nicht.")]
		[System.ComponentModel.Browsable(true)]
		public bool HasSlider
		{
			get
			{
				return (bool)GetValue(HasSliderProperty);
			}
			set
			{
				SetValue(HasSliderProperty, value);
			}
		}
		/// <summary>
		/// Gibt zurück oder setzt einen Wert, der angibt ob gerade geslidet wird oder nicht.
		/// </summary>
		[System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der angibt ob gerade geslidet wird oder nicht.")]
		[System.ComponentModel.Browsable(true)]
		public bool IsNotSliding
		{
			get
			{
				return (bool)GetValue(IsNotSlidingProperty);
			}
			// Only CurrentSliderStateChanged writes this: it is false while the state is Started
			// or ValueChanged, and true otherwise.
			private set
			{
				SetValue(IsNotSlidingProperty, value);
			}
		}
		/// <summary>
		/// Gibt zurück oder setzt einen Wert, der angibt ob der Slider mit den Pfeiltasten bedient werden darf oder nicht.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der angibt ob der Slider mit den Pfeiltasten bedient werden darf oder nicht.")]
		public bool AllowSlidingByShortcut
		{
			get
			{
				return (bool)GetValue(AllowSlidingByShortcutProperty);
			}
			set
			{
				SetValue(AllowSlidingByShortcutProperty, value);
			}
		}
		/// <summary>
		/// Gibt zurück oder setzt einen Wert, der angibt ob ein Slider verfügbar ist oder nicht.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der angibt ob ein Slider verfügbar ist oder nicht.")]
		public SiESliderState CurrentSliderState
		{
			get
			{
				return (SiESliderState)GetValue(CurrentSliderStateProperty);
			}
			set
			{
				SetValue(CurrentSliderStateProperty, value);
			}
		}
		/// <summary>
		/// Gibt zurück oder setzt das Maximum des Sliders. Default ist 1.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Gibt zurück oder setzt das Maximum des Sliders. Default ist 1.")]
		public double SliderMaximum
		{
			get
			{
				return (double)GetValue(SliderMaximumProperty);
			}
			set
			{
				SetValue(SliderMaximumProperty, value);
			}
		}
		/// <summary>
		/// Gibt zurück oder setzt das Minimum des Sliders. Default ist 0.
		/// </summary>
		[System.ComponentModel.Description("Gibt zurück oder setzt das Minimum des Sliders. Default ist 0.")]
		[System.ComponentModel.Browsable(true)]
		public double SliderMinimum
		{
			get
			{
				return (double)GetValue(SliderMinimumProperty);
			}
			set
			{
				SetValue(SliderMinimumProperty, value);
			}
		}
		/// <summary>
		/// Gibt zurück oder setzt den Wert des Sliders (0-1).
		/// </summary>
		[System.ComponentModel.Description("Gibt zurück oder setzt den Wert des Sliders (0-1).")]
		[System.ComponentModel.Browsable(true)]
		public double SliderValue
		{
			get
			{
				return (double)GetValue(SliderValueProperty);
			}
			// Setting does not clamp; only IncreaseSliderValue and DecreaseSliderValue keep the
			// value inside SliderMinimum..SliderMaximum.
			set
			{
				SetValue(SliderValueProperty, value);
			}
		}
		/// <summary>
		/// Gibt zurück oder setzt den Text der für den Wert des Sliders angezeigt werden soll.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Gibt zurück oder setzt den Text der für den Wert des Sliders angezeigt werden soll.")]
		public string SliderValueText
		{
			get
			{
				return (string)GetValue(SliderValueTextProperty);
			}
			set
			{
				SetValue(SliderValueTextProperty, value);
			}
		}
		/// <summary>
		/// Gibt zurück oder setzt die Einheit die für den Wert des Sliders angezeigt werden soll.
		/// </summary>
		[System.ComponentModel.Description("Gibt zurück oder setzt die Einheit die für den Wert des Sliders angezeigt werden soll.")]
		[System.ComponentModel.Browsable(true)]
		public string SliderUnit
		{
			get
			{
				return (string)GetValue(SliderUnitProperty);
			}
			set
			{
				SetValue(SliderUnitProperty, value);
			}
		}
		/// <summary>
		/// Gibt zurück oder setzt die Anzahl der Nachkommastellen die für den Wert des Sliders angezeigt werden sollen.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Gibt zurück oder setzt die Anzahl der Nachkommastellen die für den Wert des Sliders angezeigt werden sollen.")]
		public int SliderPrecision
		{
			get
			{
				return (int)GetValue(SliderPrecisionProperty);
			}
			// Any negative value is formatted with zero decimals by InvalidateSliderValueText.
			set
			{
				SetValue(SliderPrecisionProperty, value);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public double SweepAngle
		{
			// The share of a full 360° circle that SliderValue covers within its range, written by
			// InvalidateSweepAngle; it defaults to 360.
			get
			{
				return (double)GetValue(SweepAngleProperty);
			}
			set
			{
				SetValue(SweepAngleProperty, value);
			}
		}

		#endregion

		#region Private Properties.

		#region Invalidate-Methoden.

		/// <summary>
		/// Maps SliderValue linearly onto 0..360 degrees relative to the range. When the range is
		/// zero or the computed angle is zero, SweepAngle keeps its previous value.
		/// </summary>
		private void InvalidateSweepAngle()
		{
			//check maximum and minimum difference against zero to avoid division by zero
			if (SliderMaximum - SliderMinimum != 0) {

				//for example: 360 dividing 1.25 (the result has to be between 0 and 360.0)
				double part = 360.0 / (SliderMaximum - SliderMinimum);
				// Example: min 0, max 1.25 and value 0.5 give part 288 and angle 144.
				double angle = (SliderValue - SliderMinimum) * part;

				//check angle against zero to avoid values whose sweep angle of 360
				if (angle != 0) {
					SweepAngle = angle;
				}
			}
		}
		/// <summary>
		/// Builds the label as the value in fixed-point notation, a line break, then the unit. A
		/// null or whitespace unit falls back to the SliderUnit default. For example, value 0.456
		/// with precision 2 and unit "%" gives "0.46" over "%", using the current culture's decimal
		/// separator.
		/// </summary>
		private void InvalidateSliderValueText()
		{
			if (!string.IsNullOrWhiteSpace(SliderUnit)) {

				if (SliderPrecision > -1) {
					SliderValueText = string.Format("{0:F" + SliderPrecision + "}" + "\n" + SliderUnit, SliderValue);
				} else {
					SliderValueText = string.Format("{0:F0}" + "\n" + SliderUnit, SliderValue);
				}
			} else {

				if (SliderPrecision > -1) {

					SliderValueText = string.Format("{0:F" + SliderPrecision + "}" + "\n" + SliderUnitProperty.DefaultMetadata.DefaultValue, SliderValue);
				} else {

					SliderValueText = string.Format("{0:F0}" + "\n" + SliderUnitProperty.DefaultMetadata.DefaultValue, SliderValue);
				}
			}
		}

		#endregion

		#region Value changed-Methoden.

		/// <summary>
		/// Steps up by 1% of the range and clamps at SliderMaximum; with the default 0..1 range,
		/// 0.995 becomes 1 rather than 1.005.
		/// </summary>
		private void IncreaseSliderValue()
		{
			var updatedSliderValue = SliderValue + (SliderMaximum - SliderMinimum) / 100;

			if (updatedSliderValue > SliderMaximum) {
				updatedSliderValue = SliderMaximum;
			}

			SliderValue = updatedSliderValue;
		}
		/// <summary>
		/// Steps down by 1% of the range and clamps at SliderMinimum.
		/// </summary>
		private void DecreaseSliderValue()
		{
			var updatedSliderValue = SliderValue - (SliderMaximum - SliderMinimum) / 100;

			if (updatedSliderValue < SliderMinimum) {
				updatedSliderValue = SliderMinimum;
			}

			SliderValue = updatedSliderValue;
		}

		#endregion

		#region Slider Helper Methods.

		/// <summary>
		/// Ends a slide: ValueChanged becomes Completed, any other state becomes Unknown, the local
		/// cursor is cleared and capture is dropped.
		/// </summary>
		private void FinishSliding()
		{
			Cursor = null;

			if (CurrentSliderState == SiESliderState.ValueChanged) {

				CurrentSliderState = SiESliderState.Completed;
			} else {

				CurrentSliderState = SiESliderState.Unknown;
			}
			
			// The state is set first, so if dropping capture raises LostMouseCapture,
			// OnLostMouseCapture already finds IsNotSliding true and does not call back in here.
			Mouse.Capture(this, CaptureMode.None);
		}
		private void CurrentSliderStateChanged()
		{
			//IsNotSliding
			if (CurrentSliderState == SiESliderState.ValueChanged || CurrentSliderState == SiESliderState.Started) {
				
				IsNotSliding = false;
			} else {

				IsNotSliding = true;
			}
		}
		/// <summary>
		/// Turning shortcut sliding on starts a slide anchored at the current pointer position and
		/// captures the mouse, so move events arrive without a pressed button. Turning it off ends
		/// the slide. Without HasSlider neither happens.
		/// </summary>
		private void AllowSlidingByShortcutChanged()
		{
			if (HasSlider) {

				if (AllowSlidingByShortcut) {

					_lastMouseMovePosition = _mouseDownPosition = Mouse.GetPosition(this);

					Mouse.Capture(this, CaptureMode.Element);
					CurrentSliderState = SiESliderState.Started;
				} else {

					FinishSliding();
				}
			}
		}

		#endregion

		#endregion

		#region Control Overrides.

		#region MouseEvents.

		/// <summary>
		/// Records the anchor for the drag threshold and the click test, and captures the mouse
		/// even for checkable items. Only a non-checkable item with no slide running enters
		/// Started.
		/// </summary>
		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseLeftButtonDown(e);

			if (HasSlider) {

				_lastMouseMovePosition = _mouseDownPosition = e.GetPosition(this);

				Mouse.Capture(this, CaptureMode.Element);

				if (!IsCheckable && IsNotSliding) {

					CurrentSliderState = SiESliderState.Started;
					Cursor = Cursors.ScrollS;
				}
			}
		}
		/// <summary>
		/// Ends a running slide when capture moves elsewhere, so the state and cursor are not left
		/// mid-slide.
		/// </summary>
		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			base.OnLostMouseCapture(e);

			if (!IsNotSliding) {
				FinishSliding();
			}
		}
		protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseUp(e);

			if (HasSlider) {

				// The release reaches normal menu-item handling only when the pointer moved less
				// than 3 px vertically and the state is Started or Completed. A press and release
				// without dragging on a non-checkable item is Started and still clicks; a 10 px
				// drag is marked handled.
				if (Math.Abs(e.GetPosition(this).Y - _mouseDownPosition.Y) >= 3 || CurrentSliderState == SiESliderState.Unknown || CurrentSliderState == SiESliderState.ValueChanged) {

					e.Handled = true;
				}

				// Every release on a slider item finishes the slide, whether or not the event was
				// handled.
				FinishSliding();
			}
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			Point mouseMovePosition = e.GetPosition(this);

			// Shortcut sliding enters this branch even without HasSlider or a pressed button.
			if ((e.LeftButton == MouseButtonState.Pressed && HasSlider) || AllowSlidingByShortcut) {

				// A slide starts once the pointer has moved at least the system's minimum vertical
				// drag distance from the anchor.
				if (Math.Abs(mouseMovePosition.Y - _mouseDownPosition.Y) >= SystemParameters.MinimumVerticalDragDistance && IsNotSliding) {

					CurrentSliderState = SiESliderState.Started;
				}

				if (!IsNotSliding) {

					// Direction comes from the previous move, not the anchor, and each move event
					// steps once regardless of distance. Screen Y grows downward, so a negative
					// delta means up and increases the value.
					bool? isMovedUp = null;

					if (mouseMovePosition.Y - _lastMouseMovePosition.Y < 0) {

						isMovedUp = true;
					} else if (mouseMovePosition.Y - _lastMouseMovePosition.Y > 0) {

						isMovedUp = false;
					}

					if (isMovedUp != null) {

						// At a bound, moving further past it only shows the No cursor and leaves
						// the value unchanged.
						if (SliderValue <= SliderMinimum && !isMovedUp.Value) {

							Cursor = Cursors.No;
						} else if (SliderValue >= SliderMaximum && isMovedUp.Value) {

							Cursor = Cursors.No;
						} else {

							if (isMovedUp.Value) {

								IncreaseSliderValue();
								Cursor = Cursors.ScrollN;
							} else {

								DecreaseSliderValue();
								Cursor = Cursors.ScrollS;
							}
						}
					}
				}

				// Updated on every move in this branch so the next event compares against this
				// one.
				_lastMouseMovePosition = mouseMovePosition;
			}
		}

		#endregion
		
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// IsNotSliding defaults to false while the state defaults to Unknown, and the change
			// handler runs only on changes, so this brings the two in line once the template
			// exists.
			CurrentSliderStateChanged();
		}
		#endregion
		#region Events.

		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);
			// Hover opening happens only when the owning SiCMenu enables it and the item has
			// children.
			if (!IsSubmenuOpen && IsSubmenuOpenOnMouseEnter) {
				if (Items.Count > 0) {
					OpenSubmenu();
				}
			}
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			// Cancels a pending delayed open; a submenu that is already open stays open.
			KillSubmenuOpenTimer();
		}

		private void OpenSubmenu()
		{
			if (Items.Count > 0) {

				// A running timer is not restarted, so the delay counts from the first entry.
				if (_subMenuOpenTimer == null && IsEnabled) {

					var subMenuOpenDelay = SubmenuOpenDelay;

					if (subMenuOpenDelay.Ticks > 0) {

						_subMenuOpenTimer = new DispatcherTimer();
						_subMenuOpenTimer.Interval = subMenuOpenDelay;
						_subMenuOpenTimer.Tick += _subMenuOpenTimer_Tick;
						_subMenuOpenTimer.Start();
					}
				}

				// When no timer exists here (zero delay, no SiCMenu ancestor, or a disabled item),
				// opening is posted at ApplicationIdle priority instead.
				if (_subMenuOpenTimer == null) {

					Dispatcher.BeginInvoke(new Action(OpenSubMenuImmediate), DispatcherPriority.ApplicationIdle);
				}
			}
		}

		private void OpenSubMenuImmediate()
		{
			// Items are checked again because this runs after a timer or dispatcher delay.
			// SetCurrentValue leaves any binding on IsSubmenuOpen in place.
			if (Items.Count > 0) {
				SetCurrentValue(IsSubmenuOpenProperty, true);
			}
		}

		private void _subMenuOpenTimer_Tick(object sender, EventArgs e)
		{
			// Killing the timer first makes it fire once and lets a later OpenSubmenu start a
			// fresh one.
			KillSubmenuOpenTimer();
			OpenSubMenuImmediate();
		}

		private void KillSubmenuOpenTimer()
		{
			if (_subMenuOpenTimer != null) {
				_subMenuOpenTimer.Stop();
			}
			_subMenuOpenTimer = null;
		}

		protected bool IsSubmenuOpenOnMouseEnter
		{
			get
			{
				var sicMenu = GetMenu() as SiCMenu;
				// False when the item has no SiCMenu ancestor.
				return (sicMenu != null && sicMenu.IsSubmenuOpenOnMouseEnter);
			}
		}

		public TimeSpan SubmenuOpenDelay
		{
			get
			{
				var sicMenu = GetMenu() as SiCMenu;
				// SiCMenu's delay is read as milliseconds, so 400 gives 0.4 s. Without a SiCMenu
				// it is zero, which makes OpenSubmenu open at once.
				return (sicMenu != null) ? new TimeSpan(0, 0, 0, 0, sicMenu.SubmenuOpenDelay) : new TimeSpan();
			}
		}

		#region SelectTrigger

		public bool SelectTrigger
		{
			// Works as an edge trigger: only a change to true calls Select, so the value must
			// return to false before it can fire again.
			get
			{
				return (bool)GetValue(SelectTriggerProperty);
			}
			set
			{
				SetValue(SelectTriggerProperty, value);
			}
		}
		/// <summary>
		/// SelectTriggerPropertyChanged
		/// </summary>
		private static void SelectTriggerPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			((SiCMenuItem)sender).OnSelectTriggerChanged((bool)args.OldValue, (bool)args.NewValue);
		}
		/// <summary>
		/// OnSelectTriggerChanged
		/// </summary>
		private void OnSelectTriggerChanged(bool oldValue, bool newValue)
		{
			if (newValue) {
				Select();
			}
		}

		public void Select()
		{
			// An already selected item is left alone, so its submenu is not opened again.
			var isSelected = IsSelected;
			if (!isSelected) {
				IsSelected = true;

				OpenSubmenu();
			}
		}

		protected bool IsSelected
		{
			get
			{
				// Reads the Selector.IsSelected attached property; the setter uses SetCurrentValue
				// so bindings on it survive.
				return Selector.GetIsSelected(this);
			}
			set
			{
				SetCurrentValue(Selector.IsSelectedProperty, value);
			}
		}

		#endregion

		#region OnPropertyChanged

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			// Selection changes are forwarded to the owning SiCMenu, if there is one.
			if (e.Property == Selector.IsSelectedProperty) {
				var sicMenu = GetMenu() as SiCMenu;
				if (sicMenu != null) {
					sicMenu.OnSelectionChanged(this, (bool)e.NewValue);
				}
			} else if (e.Property == IsVisibleProperty || e.Property == IsEnabledProperty) {
				// Discards a press recorded before the item was hidden, shown, enabled or
				// disabled, so with ButtonCharacteristics a release after the change does not
				// click.
				_isClickOk = true;
			} else if (e.Property == SliderValueProperty) {

				InvalidateSweepAngle();
				InvalidateSliderValueText();

				//IsSliding
				if (CurrentSliderState == SiESliderState.Unknown) {

					CurrentSliderState = SiESliderState.ValueChanged;
				}
			} else if (e.Property == SliderMaximumProperty || e.Property == SliderMinimumProperty) {

				InvalidateSweepAngle();
				InvalidateSliderValueText();
			} else if (e.Property == SliderUnitProperty) {

				InvalidateSliderValueText();
			} else if (e.Property == HasSliderProperty) {

				// The singleton's handler is added on each false-to-true change and removed on
				// true-to-false, so each item has at most one subscription. The manager holds a
				// reference to the item while subscribed. Turning the slider off also ends any
				// slide.
				if (!HasSlider) {

					SiCKeyboardManager.Instance.PreviewKeyDown -= KeyboardManager_PreviewKeyDown;

					FinishSliding();
				} else {

					SiCKeyboardManager.Instance.PreviewKeyDown += KeyboardManager_PreviewKeyDown;
				}
			} else if (e.Property == AllowSlidingByShortcutProperty) {

				AllowSlidingByShortcutChanged();
			} else if (e.Property == SiCMenuItem.CurrentSliderStateProperty) {

				CurrentSliderStateChanged();
			}
		}

		#endregion

		private void KeyboardManager_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (AllowSlidingByShortcut && HasSlider) {
				// Up and Down step by 1% of the range; the key event is not marked handled.
				if (e.Key == Key.Up) {
					IncreaseSliderValue();
				} else if (e.Key == Key.Down) {
					DecreaseSliderValue();
				}
			}
		}

		protected override DependencyObject GetContainerForItemOverride()
		{
			// Generated child containers are SiCMenuItem too, so nested levels share this
			// behaviour.
			return new SiCMenuItem();
		}

		/// <summary>
		/// Walks from container to owning items control until a MenuBase is found, and returns null
		/// when the chain ends first. Callers cast the result to SiCMenu, so any other MenuBase
		/// gives their fallback values.
		/// </summary>
		private MenuBase GetMenu()
		{
			DependencyObject parent = this;
			while (parent != null) {
				parent = ItemsControlFromItemContainer(parent);
				if (parent is MenuBase) {
					return (MenuBase)parent;
				}
			}
			return null;
		}
		#endregion
		#region Props.

		private bool _canOpenSubMenu = true;
		public static readonly DependencyProperty HasSliderProperty = DependencyProperty.Register("HasSlider", typeof(bool), typeof(SiCMenuItem), new FrameworkPropertyMetadata(false));
		/// <summary>
		/// Starts false although the state starts Unknown; OnApplyTemplate corrects it. Changes
		/// re-arrange the parent and re-render.
		/// </summary>
		public static readonly DependencyProperty IsNotSlidingProperty = DependencyProperty.Register("IsNotSliding", typeof(bool), typeof(SiCMenuItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty AllowSlidingByShortcutProperty = DependencyProperty.Register("AllowSlidingByShortcut", typeof(bool), typeof(SiCMenuItem), new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty CurrentSliderStateProperty = DependencyProperty.Register("CurrentSliderState", typeof(SiESliderState), typeof(SiCMenuItem), new FrameworkPropertyMetadata(SiESliderState.Unknown));
		public static readonly DependencyProperty SliderMaximumProperty = DependencyProperty.Register("SliderMaximum", typeof(double), typeof(SiCMenuItem), new FrameworkPropertyMetadata(1d));
		public static readonly DependencyProperty SliderMinimumProperty = DependencyProperty.Register("SliderMinimum", typeof(double), typeof(SiCMenuItem), new FrameworkPropertyMetadata(0d));
		/// <summary>
		/// Two-way by default, so a plain binding writes slider moves back to its source.
		/// </summary>
		public static readonly DependencyProperty SliderValueProperty = DependencyProperty.Register("SliderValue", typeof(double), typeof(SiCMenuItem), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public static readonly DependencyProperty SliderValueTextProperty = DependencyProperty.Register("SliderValueText", typeof(string), typeof(SiCMenuItem), new FrameworkPropertyMetadata());
		/// <summary>
		/// Its default "%" is also the fallback unit in the label when SliderUnit is blank.
		/// </summary>
		public static readonly DependencyProperty SliderUnitProperty = DependencyProperty.Register("SliderUnit", typeof(string), typeof(SiCMenuItem), new FrameworkPropertyMetadata("%"));
		public static readonly DependencyProperty SliderPrecisionProperty = DependencyProperty.Register("SliderPrecision", typeof(int), typeof(SiCMenuItem), new FrameworkPropertyMetadata(0));
		public static readonly DependencyProperty SweepAngleProperty = DependencyProperty.Register("SweepAngle", typeof(double), typeof(SiCMenuItem), new FrameworkPropertyMetadata(360d));
		/// <summary>
		/// The press or shortcut-start point, used for the drag threshold and the 3 px click test.
		/// </summary>
		private Point _mouseDownPosition;
		/// <summary>
		/// The position of the previous mouse move, used to tell up from down.
		/// </summary>
		private Point _lastMouseMovePosition;
		#region SelectTrigger

		public static readonly DependencyProperty SelectTriggerProperty = DependencyProperty.Register("SelectTrigger", typeof(bool), typeof(SiCMenuItem), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(SelectTriggerPropertyChanged)));

		#endregion

		#endregion
		#region Private Data

		/// <summary>
		/// Non-null only while a delayed submenu open is pending.
		/// </summary>
		private DispatcherTimer _subMenuOpenTimer;

		#endregion
		#region ButtonCharacteristics

		public bool CanOpenSubMenu
		{
			get { return _canOpenSubMenu; }
			set
			{
				if (_canOpenSubMenu != value) {
					_canOpenSubMenu = value;
					// CoerceValue makes WPF re-read IsEnabledCore, so the item is disabled or
					// re-enabled at once.
					CoerceValue(IsEnabledProperty);
				}
			}
		}

		protected override bool IsEnabledCore => base.IsEnabledCore && _canOpenSubMenu;

		#endregion
		#region ButtonCharacteristics

		[System.ComponentModel.Description("Dieses Item verhält sich wie ein Button, es muß erst die Maustaste auf dieses Item gedrückt werden bevor beim Loslassen der Maustaste ein ClickEvent ausgelöst wird.")]
		public bool ButtonCharacteristics
		{
			get
			{
				return (bool)GetValue(ButtonCharacteristicsProperty);
			}
			set
			{
				SetValue(ButtonCharacteristicsProperty, value);
			}
		}

		/// <summary>
		/// False from a left press on this item until its release handling ends, unless that
		/// release is accepted.
		/// </summary>
		private bool _isClickOk = true;
		public static readonly DependencyProperty ButtonCharacteristicsProperty =
			DependencyProperty.Register("ButtonCharacteristics", typeof(bool), typeof(SiCMenuItem), new FrameworkPropertyMetadata(false));

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			_isClickOk = false;
			base.OnMouseLeftButtonDown(e);
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			// Becomes true when the press happened on this item or the option is off. With
			// ButtonCharacteristics on, pressing elsewhere and releasing here leaves it false, so
			// a click raised during base handling is swallowed. It is then reset so clicks from
			// other sources pass.
			_isClickOk = !_isClickOk || !ButtonCharacteristics;
			base.OnMouseLeftButtonUp(e);
			_isClickOk = true;
		}

		protected override void OnClick()
		{
			if (_isClickOk) {
				base.OnClick();
			}
		}
		#endregion
	}
}
