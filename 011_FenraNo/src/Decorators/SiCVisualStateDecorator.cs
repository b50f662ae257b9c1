/*
 * Drives the visual states of its own template from another element: the StateSourceElement if it
 * is a UIElement, otherwise the first logical child. While loaded it listens to that element's
 * mouse enter and leave, IsEnabled changes and Selector.IsSelected changes, and on each of them
 * UpdateVisualStates re-evaluates the CommonStates, FocusStates, CheckStates and SelectionStates
 * groups. Each group has a property that either forces one state or, when Automatic, lets the
 * state be derived from the source element. State names are built from the enum value names, so
 * the template's state names must match them.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace FenraNo.Decorators
{
	/// <summary>Decorator für das Setzen der Visual States</summary>
	[TemplateVisualState(GroupName = "FocusStates", Name = "Unfocused")]
	[TemplateVisualState(GroupName = "SelectionStates", Name = "Selected")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "MouseOver")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "Pressed")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "Disabled")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
	[TemplateVisualState(GroupName = "FocusStates", Name = "Focused")]
	[TemplateVisualState(GroupName = "CheckStates", Name = "Unchecked")]
	[TemplateVisualState(GroupName = "CheckStates", Name = "Checked")]
	[TemplateVisualState(GroupName = "CheckStates", Name = "Indeterminate")]
	[TemplateVisualState(GroupName = "SelectionStates", Name = "Unselected")]
	public class SiCVisualStateDecorator : ContentControl
	{
		#region Constructor

		/// <summary>
		/// Makes the control look up its default style under its own type instead of
		/// ContentControl's, so a style keyed by this type supplies the template with the visual
		/// state groups.
		/// </summary>
		static SiCVisualStateDecorator()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCVisualStateDecorator),
				new FrameworkPropertyMetadata(typeof(SiCVisualStateDecorator)));
		}

		/// <summary>
		/// Initializes a new instance of the SiCVisualStateDecorator class.
		/// </summary>
		public SiCVisualStateDecorator()
		{
			// Subscriptions follow the loaded lifetime: handlers are attached on Loaded and
			// detached again on Unloaded.
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			RegisterEvents(GetStateSourceElement());
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			UnregisterEvents(GetStateSourceElement());
		}

		/// <summary>
		/// Selector.IsSelected is an attached property with no CLR change event, so this
		/// descriptor's AddValueChanged is used to learn when the source element's selection flag
		/// changes.
		/// </summary>
		private DependencyPropertyDescriptor s_isSelectedDescriptor =
			DependencyPropertyDescriptor.FromProperty(Selector.IsSelectedProperty, typeof(Selector));
		#endregion

		#region  Public Properties
		/// <summary>DependencyProperty für das Gruppen-Property CommonState</summary>
		public static readonly DependencyProperty CommonStateProperty =
			DependencyProperty.Register("CommonState", typeof(EVisualCommonStates), typeof(SiCVisualStateDecorator),
			new FrameworkPropertyMetadata(EVisualCommonStates.Automatic, VisualStatePropertyChanged));

		/// <summary>Gruppe: Stand der normalen Visual-States</summary>
		[Category("VisualStates")]
		public EVisualCommonStates CommonState
		{
			get { return (EVisualCommonStates)GetValue(CommonStateProperty); }
			set { SetValue(CommonStateProperty, value); }
		}

		/// <summary>DependencyProperty für das Gruppen-Property FocusState</summary>
		public static readonly DependencyProperty FocusStateProperty =
			DependencyProperty.Register("FocusState", typeof(EVisualFocusStates), typeof(SiCVisualStateDecorator),
			new FrameworkPropertyMetadata(EVisualFocusStates.Automatic, VisualStatePropertyChanged));

		/// <summary>Gruppe: Stand der Focus-Visual-States</summary>
		[Category("VisualStates")]
		public EVisualFocusStates FocusState
		{
			get { return (EVisualFocusStates)GetValue(FocusStateProperty); }
			set { SetValue(FocusStateProperty, value); }
		}

		/// <summary>DependencyProperty für das Gruppen-Property CheckState</summary>
		public static readonly DependencyProperty CheckStateProperty =
			DependencyProperty.Register("CheckState", typeof(EVisualCheckStates), typeof(SiCVisualStateDecorator),
			new FrameworkPropertyMetadata(EVisualCheckStates.Automatic, VisualStatePropertyChanged));

		/// <summary>Gruppe: Stand der Check-Visual-States</summary>
		[Category("VisualStates")]
		public EVisualCheckStates CheckState
		{
			get { return (EVisualCheckStates)GetValue(CheckStateProperty); }
			set { SetValue(CheckStateProperty, value); }
		}

		/// <summary>DependencyProperty für das Gruppen-Property SelectionState</summary>
		public static readonly DependencyProperty SelectionStateProperty =
			DependencyProperty.Register("SelectionState", typeof(EVisualSelectionStates), typeof(SiCVisualStateDecorator),
			new FrameworkPropertyMetadata(EVisualSelectionStates.Automatic, VisualStatePropertyChanged));

		/// <summary>Gruppe: Stand der Selection-Visual-States</summary>
		[Category("VisualStates")]
		public EVisualSelectionStates SelectionState
		{
			get { return (EVisualSelectionStates)GetValue(SelectionStateProperty); }
			set { SetValue(SelectionStateProperty, value); }
		}

		/// <summary>DependencyProperty für das Gruppen-Property StateSourceElement</summary>
		public static readonly DependencyProperty StateSourceElementProperty =
			DependencyProperty.Register("StateSourceElement", typeof(DependencyObject), typeof(SiCVisualStateDecorator),
			new FrameworkPropertyMetadata(null, StateSourceElementPropertyChanged));

		/// <summary>Gruppe: Das Quellelement für die automatische Auswertung der States. Wenn null dann wird das logische Kind-Element genommen.</summary>
		[Category("VisualStates")]
		[Description("Das Quellelement für die automatische Auswertung der States. Wenn null dann wird das logische Kind-Element genommen.")]
		public DependencyObject StateSourceElement
		{
			get { return (DependencyObject)GetValue(StateSourceElementProperty); }
			set { SetValue(StateSourceElementProperty, value); }
		}

		/// <summary>
		/// Moves the subscriptions from the old source element to the new one; both calls also
		/// re-evaluate the states.
		/// </summary>
		private static void StateSourceElementPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			((SiCVisualStateDecorator)sender).OnStateSourceElementChanged((DependencyObject)args.OldValue, (DependencyObject)args.NewValue);
		}

		private void OnStateSourceElementChanged(DependencyObject oldValue, DependencyObject newValue)
		{
			UnregisterEvents(oldValue);
			RegisterEvents(newValue);
		}

		/// <summary>
		/// Handlers are attached only while the decorator is loaded and the element is a UIElement,
		/// so a null or non-UIElement source gets none. The states are re-evaluated in every case,
		/// without transitions, so the template jumps straight to the current state.
		/// </summary>
		protected void RegisterEvents(DependencyObject uie)
		{
			if (IsLoaded && uie is UIElement)
			{
				RegisterEventsOverride((UIElement)uie);
			}
			UpdateVisualStates(false);
		}

		/// <summary>
		/// Detaches handlers whether or not the decorator is loaded, then re-evaluates the states
		/// without transitions.
		/// </summary>
		protected void UnregisterEvents(DependencyObject uie)
		{
			if (uie is UIElement)
			{
				UnregisterEventsOverride((UIElement)uie);
			}
			UpdateVisualStates(false);
		}

		/// <summary>
		/// Overridable set of events that trigger re-evaluation; an override that adds events must
		/// remove the same ones in UnregisterEventsOverride, which receives the element through the
		/// matching Unloaded or source-change path.
		/// </summary>
		protected virtual void RegisterEventsOverride(UIElement uie)
		{
			uie.MouseEnter += uie_MouseEnterLeave;
			uie.MouseLeave += uie_MouseEnterLeave;
			uie.IsEnabledChanged += uie_IsEnabledChanged;
			s_isSelectedDescriptor.AddValueChanged(uie, OnSelectedChanged);
		}

		protected virtual void UnregisterEventsOverride(UIElement uie)
		{
			uie.MouseEnter -= uie_MouseEnterLeave;
			uie.MouseLeave -= uie_MouseEnterLeave;
			uie.IsEnabledChanged -= uie_IsEnabledChanged;
			s_isSelectedDescriptor.RemoveValueChanged(uie, OnSelectedChanged);
		}

		/// <summary>
		/// Each trigger re-evaluates all four groups with transitions enabled.
		/// </summary>
		void uie_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			UpdateVisualStates(true);
		}
		void uie_MouseEnterLeave(object sender, MouseEventArgs e)
		{
			UpdateVisualStates(true);
		}

		void OnSelectedChanged(object sender, EventArgs e)
		{
			UpdateVisualStates(true);
		}

		/// <summary>
		/// Setting any of the four state properties re-evaluates all groups: a forced value takes
		/// effect at once, and setting Automatic again hands that group back to the source element.
		/// </summary>
		private static void VisualStatePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			((SiCVisualStateDecorator)sender).UpdateVisualStates(true);
		}

		/// <summary>
		/// A newly applied template gets its states set without transitions, so it starts in the
		/// current state instead of animating into it.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			UpdateVisualStates(false);
		}

		/// <summary>Aktualisiert die Visualstate-Gruppen</summary>
		protected virtual void UpdateVisualStates(bool useTransactions)
		{
			// Lookup cache shared by the four groups: child holds the source element and
			// childLookupState records whether it was fetched yet, so GetStateSourceElement() runs
			// at most once per update.
			UIElement child = null;
			int childLookupState = 0;
			//Gruppe 'CommonStates'
			var commonState = CommonState;
			// Priority when Automatic: Disabled beats Pressed, which beats MouseOver, and Normal
			// is the default, also when there is no source element. Pressed is only possible for a
			// ButtonBase; for example an enabled button that is pressed while the mouse is over it
			// yields Pressed, not MouseOver.
			if (commonState == EVisualCommonStates.Automatic)
			{
				commonState = EVisualCommonStates.Normal;
				if (GetStateSourceElement(ref child, ref childLookupState))
				{
					if (!child.IsEnabled)
					{
						commonState = EVisualCommonStates.Disabled;
					}
					else if (child is ButtonBase && ((ButtonBase)child).IsPressed)
					{
						commonState = EVisualCommonStates.Pressed;
					}
					else if (child.IsMouseOver)
					{
						commonState = EVisualCommonStates.MouseOver;
					}
				}
			}
			// Concatenating with an empty string turns the enum value into its name, so
			// EVisualCommonStates.MouseOver is passed to the VisualStateManager as the state name
			// MouseOver.
			GotoState("" + commonState, useTransactions);

			//Gruppe 'FocusStates'
			var focusState = FocusState;
			if (focusState == EVisualFocusStates.Automatic)
			{
				// Without a source element the group falls back to Unfocused; the short-circuit
				// keeps child from being read when the lookup failed.
				focusState = GetStateSourceElement(ref child, ref childLookupState) && child.IsFocused ? EVisualFocusStates.Focused : EVisualFocusStates.Unfocused;
			}
			GotoState("" + focusState, useTransactions);

			//Gruppe CheckStates
			var checkState = CheckState;
			if (checkState == EVisualCheckStates.Automatic)
			{
				checkState = EVisualCheckStates.Unchecked;
				// Only a ToggleButton source yields a check state: a null IsChecked maps to
				// Indeterminate, true to Checked, and false or any other element type leaves
				// Unchecked.
				var togglebutton = GetStateSourceElement(ref child, ref childLookupState) ? child as ToggleButton : null;
				if (togglebutton != null)
				{
					if (togglebutton.IsChecked == null)
					{
						checkState = EVisualCheckStates.Indeterminate;
					}
					else if (togglebutton.IsChecked == true)
					{
						checkState = EVisualCheckStates.Checked;
					}
				}
			}
			GotoState("" + checkState, useTransactions);

			//Gruppe SelectionStates
			var selectionState = SelectionState;
			if (selectionState == EVisualSelectionStates.Automatic)
			{
				selectionState = EVisualSelectionStates.Unselected;
				// Reads the attached Selector.IsSelected value of the source, which defaults to
				// false, so an element on which it was never set shows Unselected.
				if (GetStateSourceElement(ref child, ref childLookupState) && Selector.GetIsSelected(child))
				{
					selectionState = EVisualSelectionStates.Selected;
				}
			}
			GotoState("" + selectionState, useTransactions);
		}

		/// <summary>Liefert das Element für die Abfrage der States</summary>
		private bool GetStateSourceElement(ref UIElement child, ref int childLookupState)
		{
			// Values: 0 means not looked up yet, 1 means a UIElement was found and stored in
			// child, 2 means there is none; only 1 returns true. Example: the CommonStates group's
			// call sets the value to 1 or 2, and the next three groups reuse it without another
			// lookup.
			if (childLookupState == 0)
			{
				child = GetStateSourceElement();
				childLookupState = child != null ? 1 : 2;
			}
			return childLookupState == 1;
		}

		/// <summary>Liefert das Element für die Abfrage der States</summary>
		protected virtual UIElement GetStateSourceElement()
		{
			// A StateSourceElement that is not a UIElement is treated like null and the first
			// logical child is used instead; with no logical children, or a first child that is
			// not a UIElement, the result is null.
			var stateSource = StateSourceElement as UIElement;
			if (stateSource != null) return stateSource;
			var childs = LogicalChildren;
			return childs != null && childs.MoveNext() ? childs.Current as UIElement: null;
		}

		private void GotoState(string state, bool useTransitions)
		{
			// The GoToState result is ignored, so a template lacking one of the named states stays
			// in its previous state of that group.
			VisualStateManager.GoToState(this, state, useTransitions);
		}
		#endregion


	}
}
