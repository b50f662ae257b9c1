/*
 * Drives the selection of a WPF Selector from outside. It finds the Selector as its Content or as
 * the template part PART_Selector, follows its item and selection changes, and moves SelectedIndex
 * for next, previous, first, last, index and item requests. Requests are queued, and the next one
 * runs only after the previous move has come back through SelectionChanged.
 * SelectionCommandsCompleted is raised when a run ends with the queue empty. A non-forced move is
 * refused when the target's property named by EnabledPropertyName reads false. Helper objects
 * watch that property on the two direct neighbours so that NavigationVisibility and command state
 * are refreshed when it changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace FenraNo
{
	public class SiCSelectorNavigator : ContentControl
	{
		static SiCSelectorNavigator()
		{
			// Makes the control look up a theme style keyed by its own type.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCSelectorNavigator), new FrameworkPropertyMetadata(typeof(SiCSelectorNavigator)));
			// Class-level bindings send SelectNextCommand and SelectPreviousCommand to the static
			// handlers for every instance.
			RegisterCommands(typeof(SiCSelectorNavigator), OnExecutedCommand, OnCanExecuteCommand);
		}

		#region dependency properties

		public static readonly DependencyProperty SelectorProperty =
			DependencyProperty.Register("Selector", typeof(Selector), typeof(SiCSelectorNavigator), new FrameworkPropertyMetadata(null, SelectorPropertyChanged));

		[Description("Der zu steuernde Selector")]
		public Selector Selector
		{
			get { return (Selector)GetValue(SelectorProperty); }
			set { SetValue(SelectorProperty, value); }
		}

		private static void SelectorPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCSelectorNavigator navi = sender as SiCSelectorNavigator;

			if (navi != null)
			{
				// A Selector set from outside also becomes the Content. When UpdateSelector sets
				// it, Content is left alone, so a selector found in the template is not moved into
				// Content.
				if (!navi.inUpdateSelector)
					navi.Content = args.NewValue;
				// Runs in both cases so that event subscriptions always follow the current
				// selector.
				navi.OnSelectorChanged(args.OldValue as Selector, args.NewValue as Selector);
			}
		}

		/// <summary>
		/// Handlers move from the old selector to the new one, so only the current selector drives
		/// updates. The final refresh also covers a null selector.
		/// </summary>
		protected virtual void OnSelectorChanged(Selector oldSelector, Selector newSelector)
		{
			if(oldSelector != null)
			{
				oldSelector.ItemContainerGenerator.ItemsChanged -= ItemContainerGenerator_ItemsChanged;
				oldSelector.SelectionChanged -= Selector_SelectionChanged;
			}
			if(newSelector != null)
			{
				newSelector.ItemContainerGenerator.ItemsChanged += ItemContainerGenerator_ItemsChanged;
				newSelector.SelectionChanged += Selector_SelectionChanged;
			}
			UpdateSelectedIndex();
		}

		private void Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Rebuilds the neighbour helpers for the new position first. It then marks the pending
			// queued move as done and resumes the queue. This also fires when the user changes the
			// selection directly.
			UpdateSelectedIndex();
			
			selectionComplete = true;
			ExecuteCommands();
		}

		private void ItemContainerGenerator_ItemsChanged(object sender, ItemsChangedEventArgs e)
		{
			// Adding or removing items can change both the neighbours and the item count.
			UpdateSelectedIndex();
		}

		// NavigationVisibilityProperty ========================================
		
		private static readonly DependencyPropertyKey NavigationVisibilityPropertyKey =
			DependencyProperty.RegisterReadOnly("NavigationVisibility", typeof(Visibility), typeof(SiCSelectorNavigator),
			new PropertyMetadata(Visibility.Collapsed));
		/// <summary>
		/// Read-only to callers; only the private setter, through the key, changes it. It defaults
		/// to Collapsed.
		/// </summary>
		public static readonly DependencyProperty NavigationVisibilityProperty = NavigationVisibilityPropertyKey.DependencyProperty;

		public Visibility NavigationVisibility
		{
			get { return (Visibility)GetValue(NavigationVisibilityPropertyKey.DependencyProperty); }
			private set { SetValue(NavigationVisibilityPropertyKey, value); }
		}

		// EnabledPropertyNameProperty =========================================
		
		public static readonly DependencyProperty EnabledPropertyNameProperty =
			DependencyProperty.Register("EnabledPropertyName", typeof(string), typeof(SiCSelectorNavigator),
			new FrameworkPropertyMetadata("IsEnabled", EnabledPropertyNamePropertyChanged));

		/// <summary>
		/// Names the bool property on items that is checked before a non-forced move; it defaults
		/// to "IsEnabled". Helpers read the name when they are created, so a new name reaches them
		/// at their next rebuild.
		/// </summary>
		public string EnabledPropertyName
		{
			get { return (string)GetValue(EnabledPropertyNameProperty); }
			set { SetValue(EnabledPropertyNameProperty, value); }
		}

		private static void EnabledPropertyNamePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SiCSelectorNavigator navi = sender as SiCSelectorNavigator;

			if (navi != null)
			{
			}
		}

		#endregion

		#region enable helpers
		
		/// <summary>
		/// Hilfsklasse zur Überwachung von dependency properties
		/// </summary>
		private abstract class EnabledHelper
		{
			/// <summary>
			/// Navigator and item identify a helper. Subclasses add their watch data to equality,
			/// so RegisterHelper can tell when an existing helper already watches the same thing.
			/// </summary>
			internal readonly SiCSelectorNavigator Navi;
			internal readonly object Item;

			/// <summary>
			/// True only when the helper actually subscribed to change notifications.
			/// RegisterHelper discards a helper for which this is false.
			/// </summary>
			internal abstract bool IsInit { get; }
			internal abstract void Destroy();

			/// <summary>
			/// Konstruktor
			/// </summary>
			public EnabledHelper(SiCSelectorNavigator navi, object item)
			{
				Navi = navi;
				Item = item;
			}
			public override int GetHashCode()
			{
				// RegisterHelper only builds helpers for non-null items.
				return Navi.GetHashCode() + Item.GetHashCode();
			}
			public override bool Equals(object obj)
			{
				if (obj == this)
					return true;
				// Helpers of different subclasses never compare equal.
				if (this.GetType() != obj.GetType())
					return false;
				EnabledHelper helper = (EnabledHelper)obj;
				if (helper.Navi != Navi)
					return false;
				return Object.Equals(helper.Item, Item);
			}
			/// <summary>
			/// Ist die Disable-Eigenschaft von Item selbst false
			/// </summary>
			public abstract bool? IsEnabled
			{
				// Null means the value cannot be read. GetNewSelectIndex only refuses on false, so
				// null counts as enabled.
				get;
			}
		}
		/// <summary>
		/// Eigentliche Hilfsklasse
		/// </summary>
		private class DependencyEnabledHelper : EnabledHelper
		{
			/// <summary>
			/// Konstruktor
			/// </summary>
			public DependencyEnabledHelper(SiCSelectorNavigator navi, object item)
				: base(navi, item)
			{
				// Only dependency objects are handled here. For others the descriptor stays null,
				// IsInit is false and RegisterHelper falls back to reflection.
				DependencyObject depItem = item as DependencyObject;

				if (depItem == null) return;

				// Without a dependency property for the configured name there is nothing to watch.
				DependencyProperty prop = SiCWpfTools.GetProperty(depItem, Navi.EnabledPropertyName);
				if (prop == null) return;

				Type propType = prop.PropertyType;

				// Only bool or bool? qualify, matching the two casts in IsEnabled.
				if (propType != typeof(bool) && propType != typeof(bool?)) return;

				// The subscription made here must be undone by Destroy with the same item and
				// handler.
				this.descriptor = DependencyPropertyDescriptor.FromProperty(prop, item.GetType());
				if (this.descriptor == null) return;
				this.descriptor.AddValueChanged(item, EnabledChanged);
			}
			internal override void Destroy()
			{
				// Clearing the descriptor also makes IsInit and IsEnabled report an unwatched
				// helper.
				if (this.descriptor != null)
					this.descriptor.RemoveValueChanged(Item, EnabledChanged);
				this.descriptor = null;
			}
			internal override bool IsInit
			{
				get { return (this.descriptor != null); }
			}
			/// <summary>
			/// Ist hdie Disable-Eigenschaft von Item selbst false
			/// </summary>
			public override bool? IsEnabled
			{
				get
				{
					if (this.descriptor == null) return null;

					DependencyObject depItem = (DependencyObject)this.Item;

					// The cast follows the registered type. A bool? property can yield null, which
					// reads as unknown.
					if (this.descriptor.PropertyType == typeof(Boolean))
						return (Boolean)depItem.GetValue(this.descriptor.DependencyProperty);

					return (Boolean?)depItem.GetValue(this.descriptor.DependencyProperty);
				}
			}
			private void EnabledChanged(object sender, EventArgs args)
			{
				// The navigator then recomputes visibility and asks WPF to requery command state.
				Navi.OnEnabledChanged(this);
			}
			public override int GetHashCode()
			{
				return base.GetHashCode() + this.descriptor.GetHashCode();
			}
			public override bool Equals(object obj)
			{
				if (!base.Equals(obj))
					return false;
				// Equal only for the same navigator, item and watched property, so the existing
				// subscription is kept.
				return Object.Equals(this.descriptor, ((DependencyEnabledHelper)obj).descriptor);
			}
			/// <summary>
			/// Descriptor zur Überwachung der Disabled-Eigenschaft
			/// </summary>
			private DependencyPropertyDescriptor descriptor;
		}
		/// <summary>
		/// Eigentliche Hilfsklasse
		/// </summary>
		private class ReflectionEnabledHelper : EnabledHelper
		{
			/// <summary>
			/// Konstruktor
			/// </summary>
			public ReflectionEnabledHelper(SiCSelectorNavigator navi, object item)
				: base(navi, item)
			{
				if (item == null)
					return;

				string propName = Navi.EnabledPropertyName;

				if (string.IsNullOrEmpty(propName))
					return;

				// Looks up the CLR property by name. Only a property typed exactly bool is
				// accepted here.
				this.propInfo = item.GetType().GetProperty(propName);
				if (this.propInfo == null)
					return;
				if (this.propInfo.PropertyType != typeof(Boolean))
					return;

				// For the default name this looks for an event called "IsEnabledChanged". Without
				// that event the helper stays uninitialised even if the property exists.
				this.evInfo = item.GetType().GetEvent(propName + "Changed");
				if (this.evInfo == null)
					return;

				// The event must accept an EventHandler delegate, since that is the type passed
				// here.
				this.evInfo.AddEventHandler(item, new EventHandler(EnabledChanged));
			}
			internal override void Destroy()
			{
				if (this.evInfo != null)
					this.evInfo.RemoveEventHandler(Item, new EventHandler(EnabledChanged));
				this.evInfo = null;
			}
			private void EnabledChanged(object sender, EventArgs args)
			{
				Navi.OnEnabledChanged(this);
			}
			internal override bool IsInit
			{
				get { return (this.evInfo != null); }
			}
			/// <summary>
			/// Ist die Disable-Eigenschaft von Item selbst false
			/// </summary>
			public override bool? IsEnabled
			{
				get
				{
					if (this.propInfo == null) return null;

					object val = this.propInfo.GetValue(Item, null);

					if (val is bool)
						return (bool)val;

					if (val is bool?)
						return (bool?)val;

					return true;
				}
			}
			public override int GetHashCode()
			{
				return base.GetHashCode() + this.evInfo.GetHashCode() + this.propInfo.GetHashCode();
			}
			public override bool Equals(object obj)
			{
				if (!base.Equals(obj))
					return false;

				ReflectionEnabledHelper helper = (ReflectionEnabledHelper)obj;
				// Compares the reflection objects by reference.
				return this.evInfo == helper.evInfo && this.propInfo == helper.propInfo;
			}
			PropertyInfo propInfo;
			EventInfo evInfo;
		}

		/// <summary>
		/// prevHelper watches the item at SelectedIndex - 1. It is null when there is no such item
		/// or nothing on it can be watched.
		/// </summary>
		private EnabledHelper prevHelper;
		/// <summary>
		/// nextHelper watches the item at SelectedIndex + 1 and is null under the same conditions.
		/// </summary>
		private EnabledHelper nextHelper;

		/// <summary>
		/// Ereignishandler des EnabledHelpers
		/// </summary>
		private void OnEnabledChanged(EnabledHelper dependencyEnabledHelper)
		{
			// The helper argument is not needed, because any neighbour change affects the same
			// visibility and command state.
			UpdateNavigationVisibility();
		}

		#endregion

		#region command handling

		#region Structs and Enums for Commands
		
		/// <summary>
		/// Only the public selection methods enqueue commands, and they never use None. The
		/// execution switch ignores it.
		/// </summary>
		private enum ECommand
		{
			None,
			SelectNext,
			SelectPrevious,
			SelectItem,
			SelectIndex,
			SelectLast,
		}

		/// <summary>
		/// item carries the target object for SelectItem and the boxed index for SelectIndex.
		/// option is the force flag.
		/// </summary>
		private struct Command
		{
			public ECommand command;
			public object item;
			public bool option;

			public Command(ECommand command, object item, bool option)
			{
				this.command = command;
				this.item = item;
				this.option = option;
			}
		}
		
		#endregion

		#region command definitions

		/// <summary>
		/// A bool CommandParameter of true makes these commands force the move past a disabled
		/// target.
		/// </summary>
		public static readonly RoutedCommand SelectNextCommand = new RoutedCommand("SelectNext", typeof(SiCSelectorNavigator));
		public static readonly RoutedCommand SelectPreviousCommand = new RoutedCommand("SelectPrevious", typeof(SiCSelectorNavigator));
		
		#endregion

		#region relative to selected item
		
		public bool CanSelectNext(bool force)
		{
			// True when a step of +1 yields a valid index. Unless forced, the next item's enabled
			// state also counts.
			return GetNewSelectIndex(Selector, 1, force) >= 0;
		}

		public bool CanSelectPrevious(bool force)
		{
			return GetNewSelectIndex(Selector, -1, force) >= 0;
		}

		public int SelectedIndex
		{
			get
			{
				Selector selector = Selector;
				// Reports -1 while no selector is attached.
				return selector == null ? -1 : selector.SelectedIndex;
			}
		}
		
		private bool SelectRelative(int offset, bool force)
		{
			Selector selector = Selector;
			
			// With a null selector GetNewSelectIndex returns -1, so the selector is only touched
			// when a move is possible.
			int idx = GetNewSelectIndex(selector, offset, force);
			
			if (idx < 0)
				return false;

			// Setting the index raises SelectionChanged, which completes the queued command.
			selector.SelectedIndex = idx;
			return true;
		}

		#endregion

		#region absolute index
		
		private bool SelectAbsolute(int index, bool force)
		{
			Selector selector = Selector;
			
			if (selector == null)
				return false;

			// Turns the absolute index into an offset so the same checks apply. For example, with
			// SelectedIndex 2 and index 5 the offset is 3 and newIndex is 5. Asking for the
			// current index gives offset 0, which returns false and completes the command at once.
			int offset = index - selector.SelectedIndex;
			
			int idx = GetNewSelectIndex(selector, offset, force);
			
			if (idx < 0)
				return false;

			selector.SelectedIndex = idx;
			return true;
		}

		#endregion

		#region last item selection

		private bool SelectLastInternal(bool force)
		{
			Selector selector = Selector;
			
			if (selector == null)
				return false;

			// Offset that lands on the last item. With Count 10 and SelectedIndex 3 the offset is
			// 6 and newIndex is 9. With nothing selected (-1) the offset is 10, giving 9 again. An
			// empty list with nothing selected gives offset 0, so no move is made.
			int offset = selector.Items.Count - selector.SelectedIndex - 1;
			int idx = GetNewSelectIndex(selector, offset, force);
			
			if (idx < 0)
				return false;

			selector.SelectedIndex = idx;
			return true;
		}

		#endregion

		#region item selection

		private bool SelectItemInternal(object item, bool force)
		{
			Selector selector = Selector;
			
			if (selector == null)
				return false;

			// An item that is not in the list fails. The already selected item gives offset 0 and
			// also fails.
			int s = selector.Items.IndexOf(item);
			
			if (s < 0)
				return false;
			
			int offset = s - selector.SelectedIndex;
			int idx = GetNewSelectIndex(selector, offset, force);
			
			if (idx < 0)
				return false;

			selector.SelectedIndex = idx;
			return true;
		}

		#endregion

		#region internal helpers
		
		/// <summary>
		/// item holen
		/// </summary>
		private object GetItem(int index)
		{
			// There is no range check here. Callers pass indices that GetNewSelectIndex has
			// already accepted.
			return Selector.Items[index];
		}

		/// <summary>
		/// Returns the index that a move by offset would select, or -1 when no move is made. A null
		/// selector, a zero offset or a target outside 0..Count-1 all give -1. Force skips the
		/// enabled checks.
		/// </summary>
		private int GetNewSelectIndex(Selector selector, int offset, bool force)
		{
			if (selector == null || offset == 0)
				return -1;

			int newIndex = selector.SelectedIndex + offset;
			
			if (offset >= 0)
			{
				if (newIndex >= selector.Items.Count)
					return -1;
			}
			else
			{
				if (newIndex < 0)
					return -1;
			}

			if (force)
				return newIndex;

			// Single steps are answered by the matching neighbour helper when one exists.
			if (offset == 1)
			{
				if (nextHelper != null)
				{
					if (nextHelper.IsEnabled == false)
						return -1;
					return newIndex;
				}
			}
			else if (offset == -1)
			{
				if (prevHelper != null)
				{
					if (prevHelper.IsEnabled == false)
						return -1;
					return newIndex;
				}
			}
			
			// Larger jumps and unwatched neighbours read the property directly. A null item, an
			// empty name or a missing property all allow the move.
			object item = GetItem(newIndex);

			if (item == null)
				return newIndex;

			string propName = EnabledPropertyName;
			
			if (string.IsNullOrEmpty(propName))
				return newIndex;

			// For example, with EnabledPropertyName "IsEnabled" and an item whose IsEnabled is
			// false, -1 is returned and the move is refused.
			PropertyInfo prop = item.GetType().GetProperty(propName);
			
			if (prop == null)
				return newIndex;

			object value = prop.GetValue(item, null);

			if (value is bool)
			{
				if (!(bool)value)
					return -1;
			}
			else if (value is bool?)
			{
				bool? nullableValue = (bool?)value;
				if (nullableValue == false)
					return -1;
			}
			return newIndex;
		}

		/// <summary>
		/// EnabledHelper für das vorige und das nächste Item erzeugen
		/// </summary>
		private void RegisterEnabledListener()
		{
			// Rebuilds the helpers for the current neighbours, or drops them when no selector is
			// attached.
			Selector selector = Selector;
			if (selector == null)
			{
				UnregisterEnabledListener();
				return;
			}

			int index = selector.SelectedIndex;

			if (index >= 0)
			{
				// Force is true so the index is only range-checked. A disabled neighbour still
				// needs a helper to notice when it becomes enabled again.
				this.prevHelper = RegisterHelper(this.prevHelper, GetNewSelectIndex(selector, -1, true));
				this.nextHelper = RegisterHelper(this.nextHelper, GetNewSelectIndex(selector, 1, true));
				return;
			}
			// With nothing selected there are no neighbours to watch.
			UnregisterEnabledListener();
		}

		/// <summary>
		/// EnabledHelper entfernen
		/// </summary>
		private void UnregisterEnabledListener()
		{
			if (this.prevHelper != null)
			{
				this.prevHelper.Destroy();
				this.prevHelper = null;
			}

			if (this.nextHelper != null)
			{
				this.nextHelper.Destroy();
				this.nextHelper = null;
			}
		}

		/// <summary>
		/// Returns the helper to keep for the item at index. The old helper is either returned or
		/// destroyed. A dependency helper is tried first, then a reflection helper.
		/// </summary>
		private EnabledHelper RegisterHelper(EnabledHelper oldHelper, int index)
		{
			if (index < 0)
			{
				if (oldHelper != null)
					oldHelper.Destroy();
				return null;
			}

			object item = GetItem(index);

			if (item == null)
			{
				if (oldHelper != null)
					oldHelper.Destroy();
				return null;
			}

			// Helpers subscribe in their constructors, so any helper that is not kept must be
			// destroyed.
			EnabledHelper helper = new DependencyEnabledHelper(this, item);
			if (!helper.IsInit)
			{
				helper = new ReflectionEnabledHelper(this, item);
				if (!helper.IsInit)
					helper = null;
			}

			// When the new helper watches the same thing, the old subscription is kept and the new
			// duplicate is dropped.
			if (helper != null && Object.Equals(helper, oldHelper))
			{
				helper.Destroy();
				return oldHelper;
			}
			if (oldHelper != null)
				oldHelper.Destroy();

			return helper;
		}

		public object GetPreviousItem()
		{
			Selector selector = Selector;
			// Force is true, so a disabled neighbour is still returned. The result is null when
			// there is no neighbour.
			int index = GetNewSelectIndex(selector, -1, true);

			if (index < 0)
				return null;
			return Selector.Items[index];
		}

		public object GetNextItem()
		{
			Selector selector = Selector;
			int index = GetNewSelectIndex(selector, 1, true);

			if (index < 0)
				return null;
			return Selector.Items[index];
		}

		#endregion

		#region command helpers

		/// <summary>
		/// Internal method to register commands for a certain type
		/// </summary>
		internal static void RegisterCommands(Type type, ExecutedRoutedEventHandler executed, CanExecuteRoutedEventHandler canExecute)
		{
			CommandManager.RegisterClassCommandBinding(type, new CommandBinding(SelectNextCommand, executed, canExecute));
			CommandManager.RegisterClassCommandBinding(type, new CommandBinding(SelectPreviousCommand, executed, canExecute));
		}

		private static void OnCanExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			SiCSelectorNavigator navi = sender as SiCSelectorNavigator;

			if (navi != null)
			{
				bool force = false;
				
				// Only a bool parameter of true sets force. Any other parameter leaves it false.
				if (e.Parameter is bool)
				{
					force = (bool)e.Parameter;
				}
				if (e.Parameter is bool?)
				{
					bool? nullableForce = (bool?)e.Parameter;
					force = nullableForce == true;
				}
				if (e.Command == SelectNextCommand)
				{
					// Reports whether the move is possible now, without queuing anything.
					e.CanExecute = navi.CanSelectNext(force);
				}
				else if (e.Command == SelectPreviousCommand)
				{
					e.CanExecute = navi.CanSelectPrevious(force);
				}
				else
					return;
				// Only the two known commands are marked handled.
				e.Handled = true;
			}
		}

		private static void OnExecutedCommand(object sender, ExecutedRoutedEventArgs e)
		{
			SiCSelectorNavigator navi = sender as SiCSelectorNavigator;

			if (navi != null)
			{
				bool force = false;
				
				if (e.Parameter is bool)
				{
					force = (bool)e.Parameter;
				}
				if (e.Parameter is bool?)
				{
					bool? nullableForce = (bool?)e.Parameter;
					force = nullableForce == true;
				}
				if (e.Command == SelectNextCommand)
				{
					// Goes through the queue, so the move may run after earlier queued moves.
					navi.SelectNext(force);
				}
				else if (e.Command == SelectPreviousCommand)
				{
					navi.SelectPrevious(force);
				}
				else
					return;
				e.Handled = true;
			}
		}

		#endregion

		#region queueing and ececuting of commands

		/// <summary>
		/// Pending selection requests, run in arrival order.
		/// </summary>
		private Queue<Command> commands = new Queue<Command>();
		/// <summary>
		/// False while a move waits for its SelectionChanged. No further command is dequeued until
		/// it turns true again.
		/// </summary>
		private bool selectionComplete = true;
		/// <summary>
		/// Stops reentrant runs of ExecuteCommands.
		/// </summary>
		private bool inExecuteCommands = false;

		#region command enqueuing

		private void EnqueueCommand(ECommand command, object item, bool option)
		{
			this.commands.Enqueue(new Command(command, item, option));
			ExecuteCommands();
		}

		private void ExecuteCommands()
		{
			// A reentrant call returns at once. This happens when setting SelectedIndex inside the
			// loop raises SelectionChanged synchronously, and the running loop then sees
			// selectionComplete already true and continues.
			if (this.inExecuteCommands) return;

			try
			{
				this.inExecuteCommands = true;

				// Stops when a move is pending or the queue is empty. Remaining commands run from
				// the next Selector_SelectionChanged.
				while(selectionComplete && commands.Count > 0)
				{
					Command command = this.commands.Dequeue();
				
					//select the command
					switch (command.command)
					{
						case ECommand.SelectNext:
							// Cleared before the move. A move that fails produces no selection
							// change, so the flag is set back at once to keep the queue running.
							selectionComplete = false;
							if(!SelectRelative(1, command.option))
								selectionComplete = true;
							break;
						case ECommand.SelectPrevious:
							selectionComplete = false;
							if(!SelectRelative(-1, command.option))
								selectionComplete = true;
							break;
						case ECommand.SelectItem:
							selectionComplete = false;
							if(!SelectItemInternal(command.item, command.option))
								selectionComplete = true;
							break;
						case ECommand.SelectIndex:
							selectionComplete = false;
							// item holds the boxed int queued by SelectIndex or SelectFirst.
							if (!SelectAbsolute((int)command.item, command.option))
								selectionComplete = true;
							break;
						case ECommand.SelectLast:
							selectionComplete = false;
							if(!SelectLastInternal(command.option))
								selectionComplete = true;
							break;
					}
				}

				// Not raised while commands are still waiting.
				if(commands.Count == 0)
					OnSelectionCommandsCompleted(new RoutedEventArgs(SelectionCommandsCompletedEvent, this));
			}
			finally
			{
				// Resets the guard even when a move throws.
				this.inExecuteCommands = false;
			}
		}
		#endregion

		#endregion

		#endregion

		#region Routed Event SelectionCommandsCompleted

		/// <summary>
		/// Bubbles, so ancestors can handle the end of a queued run.
		/// </summary>
		public static readonly RoutedEvent SelectionCommandsCompletedEvent =
			EventManager.RegisterRoutedEvent("SelectionCommandsCompleted", RoutingStrategy.Bubble,
			typeof(RoutedEventHandler), typeof(SiCSelectorNavigator));

		public event RoutedEventHandler SelectionCommandsCompleted
		{
			add { AddHandler(SelectionCommandsCompletedEvent, value); }
			remove { RemoveHandler(SelectionCommandsCompletedEvent, value); }
		}
		protected virtual void OnSelectionCommandsCompleted(RoutedEventArgs e)
		{
			RaiseEvent(e);
		}

		#endregion
		#region choosing an item (NOT in Commands for historical reasons)

		/// <summary>
		/// auf next Item stellen
		/// </summary>
		public void SelectNext(bool force)
		{
			EnqueueCommand(ECommand.SelectNext, null, force);
		}

		/// <summary>
		/// auf previous Item stellen
		/// </summary>
		public void SelectPrevious(bool force)
		{
			EnqueueCommand(ECommand.SelectPrevious, null, force);
		}

		/// <summary>
		/// ein bestimmtes Item auswählen
		/// </summary>
		public void SelectItem(object item, bool force)
		{
			EnqueueCommand(ECommand.SelectItem, item, force);
		}

		/// <summary>
		/// ein bestimmtes Item per index auswählen
		/// </summary>
		public void SelectIndex(int index, bool force)
		{
			EnqueueCommand(ECommand.SelectIndex, index, force);
		}

		/// <summary>
		/// erstes Item auswählen
		/// </summary>
		public void SelectFirst(bool force)
		{
			// The first item is requested as index 0.
			EnqueueCommand(ECommand.SelectIndex, 0, force);
		}

		/// <summary>
		/// letztes Item auswählen
		/// </summary>
		public void SelectLast(bool force)
		{
			// SelectLastInternal ignores the item value.
			EnqueueCommand(ECommand.SelectLast, -1, force);
		}

		#endregion

		#region various overrided methods

		/// <summary>
		/// aufgerufen, wenn sich der content ändert
		/// </summary>
		protected override void OnContentChanged(object oldContent, object newContent)
		{
			base.OnContentChanged(oldContent, newContent);
			
			// New content may be a Selector to attach.
			UpdateSelector();
		}
		
		/// <summary>
		/// Aufgerufen, wenn sich das Template ändert
		/// </summary>
		protected override void OnTemplateChanged(ControlTemplate oldTemplate, ControlTemplate newTemplate)
		{
			base.OnTemplateChanged(oldTemplate, newTemplate);
			
			// A new template may hold a different PART_Selector.
			UpdateSelector();
		}
		
		/// <summary>
		/// OnInitialized überschreiben
		/// </summary>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			UpdateSelector();
		}

		/// <summary>
		/// Selectorproperty updaten
		/// </summary>
		private void UpdateSelector()
		{
			// Setting Selector below triggers SelectorPropertyChanged. The flag keeps that handler
			// from writing Content back.
			if (inUpdateSelector) return;
			try
			{
				inUpdateSelector = true;
				Selector selector = this.Content as Selector;
				
				// A Selector placed as Content takes priority over the template part.
				if (selector != null)
				{
					Selector = selector;
					return;
				}
				
				ControlTemplate template = this.Template;
				
				// With a template the part is looked up in the template's name scope, otherwise in
				// the element's own. If neither has it, Selector becomes null.
				if (template != null)
					Selector = template.FindName("PART_Selector", this) as Selector;
				else
					Selector = this.FindName("PART_Selector") as Selector;
			}
			finally
			{
				inUpdateSelector = false;
			}
		}

		private bool inUpdateSelector;

		private void UpdateNavigationVisibility()
		{
			Selector selector = Selector;
			// Needs at least two items; with one item the navigation is collapsed.
			bool value = selector != null && selector.Items.Count > 1;
			NavigationVisibility = value ? Visibility.Visible : Visibility.Collapsed;
			// Asks WPF to re-evaluate CanExecute, so the command bindings see changed neighbours.
			CommandManager.InvalidateRequerySuggested();
		}

		private void UpdateSelectedIndex()
		{
			// Helpers are rebuilt before the requery that follows, so later CanExecute calls use
			// the current neighbours.
			RegisterEnabledListener();
			UpdateNavigationVisibility();
		}
		
		#endregion
	}
}
