/*
 * Presents a visual tree through a VisualTarget bound to a HostVisual. Setting RootVisual installs
 * the root and reports it via RootChanged, then measures the root with unlimited space, arranges
 * it at its desired size and stores DesiredSize. Measure later remeasures the root on its own
 * dispatcher. While a Snoop assembly is loaded, the RootVisual getter returns null to callers on
 * another dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;

namespace FenraNo.ThreadingUI
{
	internal class SiCVisualTargetPresentationSource : PresentationSource
	{
		/// <summary>
		/// Registers itself through AddSource; Dispose reverses this with RemoveSource and disposes
		/// the VisualTarget.
		/// </summary>
		public SiCVisualTargetPresentationSource(HostVisual hostVisual)
		{
			_visualTarget = new VisualTarget(hostVisual);
			AddSource();
		}
        
		public Size DesiredSize
		{
			get;
			private set;
		}

		[Browsable(false)]
		public override Visual RootVisual
		{
			get
			{
				// WORKAROUND: wenn es innerhalb eines anderen Threads angefragt wird (Snoop.exe lässt grüßen)
				// dann den RootVisual auf null setzen damit man nicht innerhalb falscher Threads BindingOperations setzt.
				if(IsSnoopRunning && Dispatcher != Dispatcher.CurrentDispatcher)
					return null;

				return _visualTarget.RootVisual;
			}
			set
			{
				var oldRoot = _visualTarget.RootVisual;
				_visualTarget.RootVisual = value;
				RootChanged(oldRoot, value);
				_rootElement = value as UIElement;

				// measure and arrange the root element
				if(_rootElement != null)
				{
					// For example, a root wanting 200 by 50 is arranged at Rect(0, 0, 200, 50) and
					// DesiredSize becomes 200 by 50; a root that is null or not a UIElement gives
					// 0 by 0.
					_rootElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
					_rootElement.Arrange(new Rect(_rootElement.DesiredSize));
					DesiredSize = _rootElement.DesiredSize;
				}
				else
					DesiredSize = new Size(0, 0);
			}
		}

		protected override CompositionTarget GetCompositionTargetCore()
		{
			return _visualTarget;
		}

		public override bool IsDisposed
		{
			get { return _isDisposed; }
		}

		internal void Dispose()
		{
			RemoveSource();
			_visualTarget.Dispose();
			_isDisposed = true;
		}

		[DefaultValue(true)]
		public bool IsRootElementMeasureable
		{
			get { return _isRootElementMeasureable; }
			internal set { _isRootElementMeasureable = value; }
		}
        
		/// <summary>
		/// Invoke at Send priority blocks until the root's thread has measured, so DesiredSize is
		/// current on return; with no UIElement root, or with the flag false, nothing changes.
		/// </summary>
		internal void Measure(Size availableSize)
		{
			var uie = _rootElement;
			if(uie != null && IsRootElementMeasureable)
				uie.Dispatcher.Invoke(DispatcherPriority.Send, new Action( () => 
				{
					uie.Measure(availableSize);
					DesiredSize = uie.DesiredSize;
				}));
		}

		/// <summary>
		/// Scans the loaded assemblies only once; if none is named Snoop, it caches false and
		/// listens for later loads, and the handler sets true and unsubscribes.
		/// </summary>
		private static bool IsSnoopRunning
		{
			get
			{
				if(!_isSnoopRunning.HasValue)
				{
					var asm = AppDomain.CurrentDomain.GetAssemblies();
					for(var i = asm.Length - 1; i >= 0; i--)
					{
						if(asm[i].GetName().Name == "Snoop")
						{
							_isSnoopRunning = true;
							return true;
						}
					}
					AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;
					_isSnoopRunning = false;
				}
				return _isSnoopRunning.Value;
			}
		}

		private static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
		{
			if(args.LoadedAssembly.GetName().Name == "Snoop")
			{
				_isSnoopRunning = true;
				// wir müssen das Snoop-Assembly nicht mehr testen, da es sowieso schon geladen ist.
				AppDomain.CurrentDomain.AssemblyLoad -= CurrentDomain_AssemblyLoad;
			}
		}

		private readonly VisualTarget _visualTarget;
		private bool _isDisposed;
		private UIElement _rootElement;
		private bool _isRootElementMeasureable = true;
		private static bool? _isSnoopRunning;
	}
}
