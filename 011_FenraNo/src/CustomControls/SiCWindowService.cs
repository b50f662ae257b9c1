using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using FenraNo.Helper;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// A service class to provide global control features.
	/// </summary>
	public static class SiCWindowService
	{
		#region Attached dependency properties

		#region IsWindowLocked
		/// <summary>
		/// <para>The attached property <see cref="IsWindowLockedProperty"/> determines if the window is locked as a whole, which means:</para>
		/// <para>IsWindowLocked = <see cref="IsWindowLockedProperty"/> || <see cref="SuppressesLockProperty"/></para>
		/// <para>Since the Window doesn't come with a background property and its background can't be determined by deriving from a Grid, it is
		/// not possible to lock it within WPF. Thus it is recommended to define a GlobalLocking Grid with an opaque background color and
		/// attach the specific windows to it in order to cover it's whole space. The name of the specific Window in the library should be "GlobalLocking".
		/// <code>
		/// <Window.Resources>
		///		<my:SiCInverseBooleanConverter x:Key="GlobalLocking" />
		/// </Window.Resources>
		/// 
		/// <Grid ... Name="GlobalLocking" Width"0" Height="0" IsHitTestVisible="{Binding Path=DataSource.IsEnabled, ElementName=ProductionControl, Converter={StaticResource GlobalLocking}}">
		///		<Grid.Style>
		///			<Style TargetType="Grid">
		///				<Style.Triggers>
		///					<MultiDataTrigger>
		///						<MultiDataTrigger.Conditions>
		///							<Condition Binding="{Binding ElementName=ProductionControl, Path=IsMouseOver}" Value="False" />
		///							<Condition Binding="{Binding RelativeSource={RelativeSource Self}, Path=IsMouseCaptured}" Value="True" />
		///						</MultiDataTrigger.Conditions>
		///						<MultiDataTrigger.Setters>
		///							<Setter Property="Panel.Background" Value="Transparent" />
		///							<Setter Property="controls:GlobalVisibilityManager.VisibleGlobal" Value="False" />
		///						</MultiDataTrigger.Setters>
		///					</MultiDataTrigger>
		///				</Style.Triggers>
		///			</Style>
		///		</Grid.Style>
		/// </Grid>
		/// </code>
		/// For additional behaviour the Panel can be Binded to its parent window and *should* consist of a converter class called "WindowLockingConverter" 
		/// that yields either an exception or a Windows.Visibility.
		/// <code>
		/// <Panel.Visibility>
		///		<MultiBinding Converter="{StaticResource WindowLockingConverter}">
		///			<Binding Path="IsEnabled" ElementName="GlobalLocking" />
		///			<Binding Path="DataContext.IsWindowLocked" RelativeSource="{RelativeSource Self}" />
		///			<Binding Path="DataContext.SuppressesLock" RelativeSource="{RelativeSource Self}" />
		///		</MultiBinding>
		/// </Panel.Visibility>
		/// </code>
		/// </para>
		/// </summary>
		public static readonly DependencyProperty IsWindowLockedProperty =
			DependencyProperty.RegisterAttached("IsWindowLocked", typeof(Boolean), typeof(SiCWindowService), new FrameworkPropertyMetadata(false));

		#endregion

		#region SuppressesLock

		/// <summary>
		/// The Dependency property <see cref="SuppressesLockProperty"/> determines if any lock by the application is suppressed, which means:
		/// <para><see cref="IsWindowLockedProperty"/> is exposed through function provided by the SiCControls and</para>
		/// <para>The window is free to use independent of an application-wide locking state.</para>
		/// <para><seealso cref="IsWindowLockedProperty"/></para>
		/// </summary>
		public static readonly DependencyProperty SuppressesLockProperty =
			DependencyProperty.RegisterAttached("SuppressesLock", typeof(Boolean), typeof(SiCWindowService), new FrameworkPropertyMetadata(false));

		#endregion

		#endregion
		#region Getter & Setter

		#region IsWindowLocked

		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der festlegt, ob das Window durch irgendwelchen äußeren Einflüssen gelockt/blockiert ist.")]
		[AttachedPropertyBrowsableForType(typeof(Window))]
		public static Boolean GetIsWindowLocked(FrameworkElement obj)
		{
			return (Boolean)obj.GetValue(IsWindowLockedProperty);
		}

		public static void SetIsWindowLocked(FrameworkElement obj, Boolean value)
		{
			obj.SetValue(IsWindowLockedProperty, value);
		}

		#endregion

		#region SuppressesLock

		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der festlegt, ob das Locking durch irgendwelchen äußeren Einflüssen hiermit verhindert wird.")]
		[AttachedPropertyBrowsableForType(typeof(Window))]
		public static Boolean GetSuppressesLock(FrameworkElement obj)
		{
			return (Boolean)obj.GetValue(SuppressesLockProperty);
		}

		public static void SetSuppressesLock(FrameworkElement obj, Boolean value)
		{
			obj.SetValue(SuppressesLockProperty, value);
		}
		#endregion

		#endregion

		#region Attached readonly dependency properties

		private static List<WeakReference<Object>> _hideChildWindowsCallers = new List<WeakReference<Object>>();

		/// <summary>
		/// <para>Readonly DependencyProperty (ISiILockableFrameworkElement) that is managed by the functions</para>
		/// <para><see cref="HideAllChildWindows"/> und <see cref="UnhideAllChildWindows"/>.</para>
		/// <para><see cref="HideAllChildWindows"/> hides all child windows within the Library by setting <see cref="ShouldChildWindowsBeHiddenProperty"/> to true.</para>
		/// <para><see cref="UnhideAllChildWindows"/> cancels the full child hiding. Nevertheless individual windows may still be hidden by other event service functions.</para>
		/// </summary>
		private static readonly DependencyPropertyKey _shouldChildWindowsBeHiddenPropertyKey =
			DependencyProperty.RegisterAttachedReadOnly("ShouldChildWindowsBeHidden", typeof(bool), typeof(SiCWindowService),
			new PropertyMetadata(false));

		/// <summary>
		/// Determines if all windows are hidden, which means they won't be open anymore but if they are locked.
		/// </summary>
		public static readonly DependencyProperty ShouldChildWindowsBeHiddenProperty = _shouldChildWindowsBeHiddenPropertyKey.DependencyProperty;

		#endregion

		#region Getter & Seter
		public static bool GetShouldChildWindowsBeHidden(DependencyObject obj)
		{
			return (bool)obj.GetValue(ShouldChildWindowsBeHiddenProperty);
		}
		private static void SetShouldChildWindowsBeHidden(DependencyObject obj, bool value)
		{
			obj.SetValue(_shouldChildWindowsBeHiddenPropertyKey, value);
		}
		#endregion

		#region Eventhandle Methods
		public static void HideAllChildWindows(Object callerContext)
		{
			if (callerContext == null)
			{
				throw new ArgumentNullException("callerContext",
					"A caller context must be specified, so that it is possible to identify multiple parallel requests!");
			}

			_hideChildWindowsCallers.Add(new WeakReference<object>(callerContext));

			UpdateChildWindowsHiddenState();
		}

		public static void UnhideAllChildWindows(Object callerContext)
		{
			if (callerContext == null)
			{
				throw new ArgumentNullException("callerContext",
					"A caller context must be specified, so that it is possible to identify multiple parallel requests!");
			}

			RemoveCallerContext(callerContext);

			UpdateChildWindowsHiddenState();
		}

		private static void UpdateChildWindowsHiddenState()
		{
			PurgeCallerContexts();

			if (Application.Current != null && Application.Current.MainWindow != null)
			{
				Boolean areAnyWindowsHidden = _hideChildWindowsCallers.Any();

				SetShouldChildWindowsBeHidden(Application.Current.MainWindow, areAnyWindowsHidden);
			}
		}

		private static void RemoveCallerContext(Object callerContext)
		{
			List<WeakReference<Object>> removableCallerContexts = new List<WeakReference<object>>();
			Object currentCallerContext;

			foreach (var weakCallerContext in _hideChildWindowsCallers)
			{
				if (weakCallerContext.TryGetTarget(out currentCallerContext))
				{
					if (Object.Equals(currentCallerContext, callerContext))
					{
						removableCallerContexts.Add(weakCallerContext);
					}
				}
				else
				{
					removableCallerContexts.Add(weakCallerContext);
				}
			}

			if (removableCallerContexts.Count > 0)
			{
				foreach (var removableCallerContext in removableCallerContexts)
				{
					_hideChildWindowsCallers.Remove(removableCallerContext);
				}
			}
		}

		private static void PurgeCallerContexts()
		{
			RemoveCallerContext(null);
		}

		#endregion
	}
}
