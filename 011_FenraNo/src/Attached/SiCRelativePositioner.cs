/*
 * Keeps a static registry of groups keyed by the GroupId value. Each group records one root
 * element, one target element and its members, all through weak references. Changing GroupId,
 * IsRootElement or IsTarget updates the group. When both root and target are alive, the target's
 * top-left corner is mapped into the root's coordinates, shifted by the root's alignment and
 * offset settings, and written to the root's read-only Position, with IsPositionAvailable set to
 * true. Recalculation happens only inside these property-change callbacks. Groups that were used
 * and then lost every element are dropped whenever a new group is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;

namespace FenraNo.Attached
{
	public static class SiCRelativePositioner
	{
		#region Private Types

		/// <summary>
		/// Per-group record. It holds elements only weakly, so the static registry does not keep
		/// removed elements in memory.
		/// </summary>
		private class SiCPositionerGroup
		{
			public object Id
			{
				get;
				set;
			}

			/// <summary>
			/// Returns null if no root was ever set or the root has been collected.
			/// </summary>
			public FrameworkElement RootElement
			{
				get
				{
					return GetWeakReferenceTarget(_rootElement);
				}

				set
				{
					// Setting null still stores a weak reference and clears the new flag, so a
					// group whose root was cleared can later be purged.
					_rootElement = new WeakReference<FrameworkElement>(value);
					_isNew = false;
				}
			}

			public FrameworkElement TargetElement
			{
				get
				{
					return GetWeakReferenceTarget(_targetElement);
				}

				set
				{
					_targetElement = new WeakReference<FrameworkElement>(value);
					_isNew = false;
				}
			}

			/// <summary>
			/// Yields only elements that are still alive. Collected entries stay in the list but
			/// are skipped.
			/// </summary>
			public IEnumerable<FrameworkElement> GroupElements
			{
				get
				{
					foreach (WeakReference<FrameworkElement> elementWeakRef in _groupElements)
					{
						FrameworkElement element = GetWeakReferenceTarget(elementWeakRef);
						if (element != null)
						{
							yield return element;
						}
					}
				}
			}

			/// <summary>
			/// Stays true until a setter or AddGroupElement has run. PurgeGroups skips new groups,
			/// so a group created in GetGroup survives the purge that runs right after it is added.
			/// </summary>
			public bool IsNew => _isNew;

			/// <summary>
			/// A null element is ignored and leaves IsNew unchanged. There is no duplicate check,
			/// so the same element can be added more than once.
			/// </summary>
			public void AddGroupElement(FrameworkElement element)
			{
				if (element != null)
				{
					_groupElements.Add(new WeakReference<FrameworkElement>(element));
					_isNew = false;
				}
			}

			#region Private Methods

			/// <summary>
			/// Returns null for a missing reference or a collected target.
			/// </summary>
			private T GetWeakReferenceTarget<T>(WeakReference<T> weakRef) where T : class
			{
				T target;
				if (weakRef != null && weakRef.TryGetTarget(out target))
				{
					return target;
				}

				return null;
			}



			#endregion // Private Methods

			#region Private Members

			private WeakReference<FrameworkElement> _rootElement;
			private WeakReference<FrameworkElement> _targetElement;
			private List<WeakReference<FrameworkElement>> _groupElements = new List<WeakReference<FrameworkElement>>();
			private bool _isNew = true;

			#endregion // Private Members
		}
		#endregion // Private Types

		#region Public Static Members

		#region GroupId


		/// <summary>
		/// Because the property inherits, every FrameworkElement below a grouped element also gets
		/// the value and the change callback, and so joins the same group.
		/// </summary>
		public static readonly DependencyProperty GroupIdProperty =
			DependencyProperty.RegisterAttached("GroupId", typeof(object), typeof(SiCRelativePositioner),
				new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, GroupIdPropertyChanged));

		public static object GetGroupId(DependencyObject obj)
		{
			return obj.GetValue(GroupIdProperty);
		}


		public static void SetGroupId(DependencyObject obj, object value)
		{
			obj.SetValue(GroupIdProperty, value);
		}

		/// <summary>
		/// A non-null id adds the element to that group, creating the group if needed. The
		/// element's root and target flags are then applied to the group again. A null id adds
		/// nothing, and both update helpers return at once.
		/// </summary>
		private static void GroupIdPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			FrameworkElement element = sender as FrameworkElement;
			if (element != null)
			{
				if (args.NewValue != null)
				{
					// Element in die Gruppe aufnehmen.
					SiCPositionerGroup group = GetGroup(args.NewValue, addIfNotExisting: true);
					group.AddGroupElement(element);
				}

				// Wenn das Element als RootElement markiert ist, dann die Root im Group-Objekt aktualisieren.
				bool isRootElement = GetIsRootElement(element);
				if (isRootElement)
				{
					UpdateRootElementIfRequired(element);
				}

				// Wenn das Element als Target markiert ist, dann die Target im Group-Objekt aktualisieren.
				bool isTarget = GetIsTarget(element);
				if (isTarget)
				{
					UpdateTargetElementIfRequired(element);
				}
			}
		}

		#endregion // GroupId

		#region IsRootElement

		/// <summary>
		/// Not inherited, so only the element it is set on can become the root.
		/// </summary>
		public static readonly DependencyProperty IsRootElementProperty =
			DependencyProperty.RegisterAttached("IsRootElement", typeof(bool), typeof(SiCRelativePositioner),
				new FrameworkPropertyMetadata(false, IsRootElementPropertyChanged));
		
		[AttachedPropertyBrowsableForChildren]
		public static bool GetIsRootElement(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsRootElementProperty);
		}
		
		public static void SetIsRootElement(DependencyObject obj, bool value)
		{
			obj.SetValue(IsRootElementProperty, value);
		}

		/// <summary>
		/// Runs for both true and false, because false must clear the element as root.
		/// </summary>
		private static void IsRootElementPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			FrameworkElement element = sender as FrameworkElement;
			if (element == null || !(args.NewValue is bool))
			{
				return;
			}
			UpdateRootElementIfRequired(element);
		}

		#endregion // IsRootElement

		#region IsTarget

		public static readonly DependencyProperty IsTargetProperty =
			DependencyProperty.RegisterAttached("IsTarget", typeof(bool), typeof(SiCRelativePositioner),
				new FrameworkPropertyMetadata(false, IsTargetPropertyChanged));

		public static bool GetIsTarget(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsTargetProperty);
		}

		public static void SetIsTarget(DependencyObject obj, bool value)
		{
			obj.SetValue(IsTargetProperty, value);
		}

		private static void IsTargetPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			FrameworkElement element = sender as FrameworkElement;
			if (element == null || !(args.NewValue is bool))
			{
				return;
			}
			UpdateTargetElementIfRequired(element);
		}

		#endregion // IsTarget

		#region Position

		/// <summary>
		/// Read-only from outside. Only UpdatePosition writes it, through the key. It keeps its
		/// last value when the position becomes unavailable.
		/// </summary>
		private static readonly DependencyPropertyKey PositionPropertyKey =
			DependencyProperty.RegisterAttachedReadOnly("Position", typeof(Point), typeof(SiCRelativePositioner),
				new FrameworkPropertyMetadata(new Point(0.0, 0.0)));

		public static readonly DependencyProperty PositionProperty = PositionPropertyKey.DependencyProperty;

		public static Point GetPosition(DependencyObject obj)
		{
			return (Point)obj.GetValue(PositionProperty);
		}

		private static void SetPosition(DependencyObject obj, Point value)
		{
			obj.SetValue(PositionPropertyKey, value);
		}

		#endregion // Position

		#region IsPositionAvailable

		/// <summary>
		/// False until a position has been calculated. It goes back to false when the group's
		/// target is cleared.
		/// </summary>
		private static readonly DependencyPropertyKey IsPositionAvailablePropertyKey =
			DependencyProperty.RegisterAttachedReadOnly("IsPositionAvailable", typeof(bool), typeof(SiCRelativePositioner),
				new PropertyMetadata(false));


		public static readonly DependencyProperty IsPositionAvailableProperty = IsPositionAvailablePropertyKey.DependencyProperty;

		[AttachedPropertyBrowsableForChildren]
		public static bool GetIsPositionAvailable(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsPositionAvailableProperty);
		}

		private static void SetIsPositionAvailable(DependencyObject obj, bool value)
		{
			obj.SetValue(IsPositionAvailablePropertyKey, value);
		}

		#endregion // IsPositionAvailable

		#region HorizontalPositionAlignment

		/// <summary>
		/// Changing this on any grouped element triggers a recalculation, but UpdatePosition reads
		/// the value only from the root element.
		/// </summary>
		public static readonly DependencyProperty HorizontalPositionAlignmentProperty =
			DependencyProperty.RegisterAttached("HorizontalPositionAlignment", typeof(HorizontalAlignment), typeof(SiCRelativePositioner),
				new FrameworkPropertyMetadata(HorizontalAlignment.Center, PositionRelevantPropertyChanged));

		[AttachedPropertyBrowsableForChildren]
		public static HorizontalAlignment GetHorizontalPositionAlignment(DependencyObject obj)
		{
			return (HorizontalAlignment)obj.GetValue(HorizontalPositionAlignmentProperty);
		}

		public static void SetHorizontalPositionAlignment(DependencyObject obj, HorizontalAlignment value)
		{
			obj.SetValue(HorizontalPositionAlignmentProperty, value);
		}

		#endregion // HorizontalPositionAlignment

		#region VerticalPositionAlignment

		public static readonly DependencyProperty VerticalPositionAlignmentProperty =
			DependencyProperty.RegisterAttached("VerticalPositionAlignment", typeof(VerticalAlignment), typeof(SiCRelativePositioner),
				new FrameworkPropertyMetadata(VerticalAlignment.Center, PositionRelevantPropertyChanged));

		[AttachedPropertyBrowsableForChildren]
		public static VerticalAlignment GetVerticalPositionAlignment(DependencyObject obj)
		{
			return (VerticalAlignment)obj.GetValue(VerticalPositionAlignmentProperty);
		}

		public static void SetVerticalPositionAlignment(DependencyObject obj, VerticalAlignment value)
		{
			obj.SetValue(VerticalPositionAlignmentProperty, value);
		}

		#endregion // VerticalPositionAlignment

		/// <summary>
		/// The offsets are read from the root and added on top of the alignment shift. They are in
		/// root coordinates.
		/// </summary>
		public static readonly DependencyProperty HorizontalOffsetProperty =
			DependencyProperty.RegisterAttached("HorizontalOffset", typeof(double), typeof(SiCRelativePositioner),
				new FrameworkPropertyMetadata(0.0, PositionRelevantPropertyChanged));

		public static readonly DependencyProperty VerticalOffsetProperty =
			DependencyProperty.RegisterAttached("VerticalOffset", typeof(double), typeof(SiCRelativePositioner),
				new FrameworkPropertyMetadata(0.0, PositionRelevantPropertyChanged));

		public static double GetHorizontalOffset(DependencyObject obj)
		{
			return (double)obj.GetValue(HorizontalOffsetProperty);
		}

		public static void SetHorizontalOffset(DependencyObject obj, double value)
		{
			obj.SetValue(HorizontalOffsetProperty, value);
		}

		public static double GetVerticalOffset(DependencyObject obj)
		{
			return (double)obj.GetValue(VerticalOffsetProperty);
		}

		public static void SetVerticalOffset(DependencyObject obj, double value)
		{
			obj.SetValue(VerticalOffsetProperty, value);
		}

		/// <summary>
		/// Shared change callback for the alignment and offset properties. It recalculates only
		/// when the element already has a group, and never creates one.
		/// </summary>
		private static void PositionRelevantPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			FrameworkElement element = d as FrameworkElement;
			if (element != null)
			{
				var groupId = GetGroupId(element);
				if (groupId != null)
				{
					var group = GetGroup(groupId);
					if (group != null)
					{
						UpdatePosition(group);
					}
				}
			}
		}

		#endregion // Public Static Members

		#region Private Static Methods

		/// <summary>
		/// Returns null when the id is unknown and addIfNotExisting is false. Ids are compared with
		/// the dictionary's default equality, so two equal string ids share one group.
		/// </summary>
		private static SiCPositionerGroup GetGroup(object groupId, bool addIfNotExisting = false)
		{
			SiCPositionerGroup group = null;
			if (!_groups.TryGetValue(groupId, out group))
			{
				if (addIfNotExisting)
				{
					group = new SiCPositionerGroup
					{
						Id = groupId
					};

					_groups.Add(groupId, group);

					PurgeGroups();
				}
			}

			return group;
		}

		/// <summary>
		/// Keys are gathered first because removing entries while enumerating a Dictionary throws.
		/// </summary>
		private static void PurgeGroups()
		{
			List<object> removeItems = new List<object>();
			foreach (var groupKvp in _groups)
			{
				SiCPositionerGroup group = groupKvp.Value;
				// A group is removed only after it has been used, and once its root, its target
				// and all its members are gone or null.
				if (group != null && !group.IsNew && group.RootElement == null && group.TargetElement == null && !group.GroupElements.Any())
				{
					removeItems.Add(groupKvp.Key);
				}
			}

			foreach (object groupId in removeItems)
			{
				_groups.Remove(groupId);
			}
		}

		/// <summary>
		/// If the element is flagged as root, it replaces its group's root. Otherwise, every group
		/// is searched for one that has this element as root, and that group's root is cleared,
		/// because the element may have moved to a different group id since. The element's current
		/// group is then recalculated.
		/// </summary>
		private static void UpdateRootElementIfRequired(FrameworkElement element)
		{
			object groupId = GetGroupId(element);
			if (groupId == null)
			{
				return;
			}
			bool isRootElement = GetIsRootElement(element);
			if (isRootElement)
			{
				foreach (var oldRootGroup in _groups.Values.Where(g => g != null && g.RootElement == element).ToList())
				{
					oldRootGroup.RootElement = null;
				}
				SiCPositionerGroup group = GetGroup(groupId, addIfNotExisting: true);
				group.RootElement = element;
			}
			else
			{
				// Das RootElement war sicherlich an einer anderen Stelle im visual Tree => Suche es.
				var rootGroup = _groups.Where(kvp => kvp.Value != null && kvp.Value.RootElement == element).Select(kvp => kvp.Value).FirstOrDefault();
				if (rootGroup != null)
				{
					rootGroup.RootElement = null;
				}
			}

			UpdatePosition(GetGroup(groupId));
		}

		/// <summary>
		/// The group is created even when the flag is false. A true flag makes the element the
		/// target and recalculates. A false flag clears the target only if this element is the
		/// current target, then marks the root's position as unavailable.
		/// </summary>
		private static void UpdateTargetElementIfRequired(FrameworkElement element)
		{
			object groupId = GetGroupId(element);
			if (groupId == null)
			{
				return;
			}

			bool isTarget = GetIsTarget(element);
			SiCPositionerGroup group = GetGroup(groupId, addIfNotExisting: true);
			if (isTarget)
			{
				group.TargetElement = element;
				UpdatePosition(group);
			}
			else
			{
				if (group.TargetElement != null && group.TargetElement == element)
				{
					group.TargetElement = null;
					if (group.RootElement != null)
					{
						SetIsPositionAvailable(group.RootElement, false);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing if the root or the target is unset or collected, which leaves the previous
		/// Position and IsPositionAvailable in place.
		/// </summary>
		private static void UpdatePosition(SiCPositionerGroup group)
		{
			if (group == null)
			{
				throw new ArgumentNullException(nameof(group));
			}

			FrameworkElement rootElement = group.RootElement;
			FrameworkElement targetElement = group.TargetElement;

			if (rootElement != null && targetElement != null)
			{
				// The target's top-left corner, expressed in the root element's coordinate space.
				Point targetPoint = targetElement.TranslatePoint(new Point(0, 0), rootElement);
				double offsetX = GetHorizontalOffset(rootElement);
				double offsetY = GetVerticalOffset(rootElement);

				var horizontalAlignment = GetHorizontalPositionAlignment(rootElement);
				var verticalAlignment = GetVerticalPositionAlignment(rootElement);

				// Only Right and Center shift the point; Left and Stretch add nothing, and the
				// same holds for Bottom, Center, Top and Stretch vertically. Example: target at
				// (50,20) relative to the root, size 100x40, Center/Center alignment, offsets
				// (0,5). Then offsetX = 50 and offsetY = 25, so Position = (100,45).
				if (horizontalAlignment == HorizontalAlignment.Right)
				{
					offsetX += targetElement.ActualWidth;
				}
				else if (horizontalAlignment == HorizontalAlignment.Center)
				{
					offsetX += targetElement.ActualWidth / 2.0;
				}

				if (verticalAlignment == VerticalAlignment.Bottom)
				{
					offsetY += targetElement.ActualHeight;
				}
				else if (verticalAlignment == VerticalAlignment.Center)
				{
					offsetY += targetElement.ActualHeight / 2.0;
				}

				double dx = targetPoint.X + offsetX;
				double dy = targetPoint.Y + offsetY;

				SetPosition(rootElement, new Point(dx, dy));
				SetIsPositionAvailable(rootElement, true);
			}
		}

		#endregion // Private Static Methods

		#region Private Static Members

		/// <summary>
		/// One static registry shared by every element in the process, keyed by group id.
		/// </summary>
		private static Dictionary<object, SiCPositionerGroup> _groups = new Dictionary<object, SiCPositionerGroup>();

		#endregion // Private Static Members
	}
}
