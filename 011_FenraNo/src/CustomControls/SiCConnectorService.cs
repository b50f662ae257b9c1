using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using SiCrossControls;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// Defines a service that provides a way to connect FrameworkElements as targets and sources through similar IDs.
	/// Targets can connect their UI (e.g. with a pointer) to a specific source, through that source's UI, which points back at them.
	/// </summary>
	public class SiCConnectorService
	{
		#region Fields

		private static Dictionary<object, List<FrameworkElement>> _targets;
		private static Dictionary<object, List<FrameworkElement>> _sources;

		#endregion

		#region Dependency properties

		/// <summary>
		/// <para>Determines whether the attached FrameworkElement is connected as a source with a possible target.</para>
		/// <para>If that's the case, the UI of that target points (e.g. with a pointer) to this source element.</para>
		/// </summary>
		public static readonly DependencyProperty IsConnectedProperty =
						DependencyProperty.RegisterAttached("IsConnected", typeof(bool), typeof(SiCConnectorService), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsConnectedPropertyChanged)));

		/// <summary>
		/// <para>An ID describing the connection between the attached object as a target and a source with the same source ID. Any FrameworkElement is allowed to be a target. </para>
		/// <para>The way it connects is through funcions provided by the SiCControls.</para>
		/// </summary>
		public static readonly DependencyProperty TargetIdProperty =
						DependencyProperty.RegisterAttached("TargetId", typeof(object), typeof(SiCConnectorService), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(TargetIdPropertyChanged)));

		/// <summary>
		/// <para>An ID describing the connection between the attached object as a source and a target with the same target ID. Any FrameworkElement is allowed to be a source.</para>
		/// <para>The way it connects is through funcions provided by the SiCControls.</para>
		/// </summary>
		public static readonly DependencyProperty SourceIdProperty =
						DependencyProperty.RegisterAttached("SourceId", typeof(object), typeof(SiCConnectorService), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(SourceIdPropertyChanged)));

		#endregion

		#region Getter & Setter

		/// <summary>
		/// <para>Determines whether the attached FrameworkElement is connected as a source with a possible target.</para>
		/// <para>If that's the case, the UI of that target points (e.g. with a pointer) to this source element.</para>
		/// </summary>
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der festlegt, ob das FrameworkElement als Source mit einem möglichen Target verbunden ist. In diesem Fall zeigt das Target visuell (z.B. durch einen Pfeil oder Nubsi) auf dieses Source-Element. Wenn nur eine passende Source gesetzt wurde, dann ist dieser Wert standardmäßig auf True, ansonsten False.")]
		public static bool GetIsConnected(FrameworkElement obj)
		{
			return (bool)obj.GetValue(IsConnectedProperty);
		}

		public static void SetIsConnected(FrameworkElement obj, bool value)
		{
			obj.SetValue(IsConnectedProperty, value);
		}

		private static void IsConnectedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			FrameworkElement connector = sender as FrameworkElement;
			if (connector != null && args.NewValue != null)
			{
				object sourceId = connector.GetValue(SourceIdProperty);
				if (sourceId != null)
				{
					InvalidateConnection(sourceId);
				}
			}
		}

		/// <summary>
		/// <para>An ID describing the connection between the attached object as a target and a source with the same source ID. Any FrameworkElement is allowed to be a target. </para>
		/// <para>The way it connects is through funcions provided by the SiCControls.</para>
		/// </summary>
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der eine ID für das Target-Element festlegt, welches auf ein anderes Source-Element zeigen soll (z.B. durch einen Pfeil oder Nubsi). Das Target-Element muss das Interface SiIConnectorControl implementieren.")]
		public static object GetTargetId(FrameworkElement obj)
		{
			return (object)obj.GetValue(TargetIdProperty);
		}

		public static void SetTargetId(UIElement obj, object value)
		{
			obj.SetValue(TargetIdProperty, value);
		}

		private static void TargetIdPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			FrameworkElement connector = sender as FrameworkElement;
			if (connector != null && args.OldValue != null && _targets.ContainsKey(args.OldValue))
			{
				_targets[args.OldValue].Remove(connector);
				if (_targets[args.OldValue].Count == 0)
					_targets.Remove(args.OldValue);
			}
			if (connector != null && args.NewValue != null)
			{
				if (!_targets.ContainsKey(args.NewValue))
				{
					List<FrameworkElement> connectors = new List<FrameworkElement>();
					AddConnector(connector, connectors);
					_targets.Add(args.NewValue, connectors);
				}
				else
				{
					AddConnector(connector, _targets[args.NewValue]);
				}
				InvalidateConnection(args.NewValue);
			}
		}

		/// <summary>
		/// <para>An ID describing the connection between the attached object as a source and a target with the same target ID. Any FrameworkElement is allowed to be a source.</para>
		/// <para>The way it connects is through funcions provided by the SiCControls.</para>
		/// </summary>
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der eine ID für das Source-Element festlegt, auf das ein Target-Element zeigen soll (z.B. durch einen Pfeil oder Nubsi). Es darf mehrere Element mit derselben SourceID geben. Jedes Source-Element mit derselben SourceId ist ein potentielles Element auf das ein Element mit derselben TargetId zeigt (z.B. durch einen Pfeil oder Nubsi). Sobald mehrere Source-Elemente mit derselben Id definiert sind, entscheidet die Property IsConnected darüber auf welches Source-Element gezeigt werden soll.")]
		public static object GetSourceId(FrameworkElement obj)
		{
			return (object)obj.GetValue(SourceIdProperty);
		}

		public static void SetSourceId(FrameworkElement obj, object value)
		{
			obj.SetValue(SourceIdProperty, value);
		}

		private static void SourceIdPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			FrameworkElement connector = sender as FrameworkElement;
			if (connector != null && args.OldValue != null && _sources.ContainsKey(args.OldValue))
			{
				_sources[args.OldValue].Remove(connector);
				if (_sources[args.OldValue].Count == 0)
					_sources.Remove(args.OldValue);
				InvalidateConnection(args.OldValue);
			}
			if (connector != null && args.NewValue != null)
			{
				if (!_sources.ContainsKey(args.NewValue))
				{
					List<FrameworkElement> connectors = new List<FrameworkElement>();
					AddConnector(connector, connectors);
					_sources.Add(args.NewValue, connectors);
				}
				else
				{
					AddConnector(connector, _sources[args.NewValue]);
				}
				InvalidateConnection(args.NewValue);
			}
		}

		#endregion

		/// <summary>
		/// Static Constructor for the <see cref="SiCConnectorService"/>
		/// </summary>
		static SiCConnectorService()
		{
			_targets = new Dictionary<object, List<FrameworkElement>>();
			_sources = new Dictionary<object, List<FrameworkElement>>();
			EventManager.RegisterClassHandler(typeof(ScrollViewer), ScrollViewer.ScrollChangedEvent,
											  new ScrollChangedEventHandler(ScrollViewer_ScrollChanged), true);
        }

		#region Eventhandle Methods

		private static void AddConnector(FrameworkElement connector, List<FrameworkElement> connectorList)
		{
			if (!connectorList.Contains(connector))
			{
				connectorList.Add(connector);

				if (connector is SiIConnectorTarget)
				{
					connector.Loaded += Target_Loaded;
					connector.SizeChanged += Target_SizeChanged;
				}
				else
				{
					connector.Loaded += Source_Loaded;
					connector.SizeChanged += Source_SizeChanged;
				}
				connector.Unloaded += Connector_Unloaded;
			}
		}

		private static void RemoveConnector(FrameworkElement connector, bool isTarget = true)
		{
			List<object> removedKeys = new List<object>();
			Dictionary<object, List<FrameworkElement>> keyValuePairs = _targets;

			if (!isTarget)
				keyValuePairs = _sources;
			
			foreach (KeyValuePair<object, List<FrameworkElement>> keyVal in keyValuePairs)
			{
				if (keyVal.Value.Contains(connector))
				{
					keyVal.Value.Remove(connector);
					if (keyVal.Value.Count == 0)
					{
						removedKeys.Add(keyVal.Key);
					}
				}
			}
			foreach (var key in removedKeys)
			{
				keyValuePairs.Remove(key);
			}
		}

		private static void RestoreConnector(FrameworkElement connector, object id, Dictionary<object, List<FrameworkElement>> keyValuePairs)
		{
			if (id == null)
				return;
			if (!keyValuePairs.ContainsKey(id))
				keyValuePairs.Add(id, new List<FrameworkElement>());
			if (!keyValuePairs[id].Contains(connector))
				keyValuePairs[id].Add(connector);
		}

		private static void InvalidateConnection(object id)
		{
			if (_targets.ContainsKey(id) && _sources.ContainsKey(id))
			{
				List<FrameworkElement> connectedTargets = _targets[id];
				List<FrameworkElement> connectedSources = _sources[id];

				FrameworkElement connectedSource = null;

				if (connectedSources.Count == 1)
				{
					connectedSource = connectedSources[0];
				}
				else if (connectedSources.Count > 1)
				{
					foreach (FrameworkElement source in connectedSources)
					{
						object isConnected = source.GetValue(IsConnectedProperty);
						if (isConnected is bool && (bool)isConnected)
							connectedSource = source;
					}
				}
				if (connectedSource != null)
				{
					foreach (FrameworkElement target in connectedTargets)
					{
						Connect(target, connectedSource);
					}
				}
			}
		}

		private static void InvalidateConnection(FrameworkElement connector, bool isTarget = true)
		{
			Dictionary<object, List<FrameworkElement>> keyValuePairs = _targets;

			if (!isTarget)
				keyValuePairs = _sources;

			if (connector != null)
				foreach (KeyValuePair<object, List<FrameworkElement>> keyVal in keyValuePairs)
			{
				if (keyVal.Value.Contains(connector))
				{
					InvalidateConnection(keyVal.Key);
				}
			}
		}

		private static void InvalidateConnections()
		{
			foreach (KeyValuePair<object, List<FrameworkElement>> keyVal in _targets)
			{
				InvalidateConnection(keyVal.Key);
			}
		}

		private static void Connect(FrameworkElement target, FrameworkElement source)
		{
			PresentationSource t = PresentationSource.FromVisual(target);
			PresentationSource s = PresentationSource.FromVisual(source);
			if (target is SiIConnectorTarget && t != null && s != null && source.ActualWidth != 0 && source.ActualHeight != 0)
			{
				Point relativePoint = new Point(source.ActualWidth / 2, source.ActualHeight / 2);
				Point absolutePoint = source.PointToScreen(relativePoint);
				Point transformedRelativePoint = target.PointFromScreen(absolutePoint);
				((SiIConnectorTarget)target).ConnectorPoint = transformedRelativePoint;
			}
		}
		
		private static void Connector_Unloaded(object sender, RoutedEventArgs e)
		{
			var control = sender as FrameworkElement;

			RemoveConnector(control, true);
			RemoveConnector(control, false);
		}

		static void Target_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			InvalidateConnection(sender as FrameworkElement, true);
		}

		static void Source_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			InvalidateConnection(sender as FrameworkElement, false);
		}

		static void Target_Loaded(object sender, RoutedEventArgs e)
		{
			FrameworkElement control = sender as FrameworkElement;
			RestoreConnector(control, control.GetValue(TargetIdProperty), _targets);
			RestoreConnector(control, control.GetValue(SourceIdProperty), _sources);
			InvalidateConnection(sender as FrameworkElement, true);
		}

		static void Source_Loaded(object sender, RoutedEventArgs e)
		{
			FrameworkElement control = sender as FrameworkElement;
			RestoreConnector(control, control.GetValue(TargetIdProperty), _targets);
			RestoreConnector(control, control.GetValue(SourceIdProperty), _sources);
			InvalidateConnection(sender as FrameworkElement, false);
		}

		private static void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			InvalidateConnections();
		}
		
		#endregion
	}
}
