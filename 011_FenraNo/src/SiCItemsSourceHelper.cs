/*
 * Attaches to DependencyObject items an array of group names, one per grouping level, and builds a
 * ListCollectionView that groups and sorts by them. The private group description asks each item
 * for its name at a level. A missing name is borrowed from another item the SiIGroupComparer
 * relates at that level, or else generated, and then stored on the item so later calls reuse it.
 * When no sort comparer is given, the same description also sorts, comparing level by level up to
 * the deepest level seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace FenraNo
{
	public static class SiCItemsSourceHelper
	{
		public static readonly DependencyProperty GroupNameArrayProperty =
			DependencyProperty.RegisterAttached("GroupNameArray", typeof(string []), typeof(SiCItemsSourceHelper), 
			                                    new FrameworkPropertyMetadata(null, GroupNameArrayPropertyChanged));

		private class SiCGroupDescription : GroupDescription, IComparer
		{
			public SiCGroupDescription(IList source, SiIGroupComparer groupComparer)
			{
				this.source = source;
				this.groupComparer = groupComparer;
			}

			/// <summary>
			/// Items that are not DependencyObjects get a null group name; maxLevel records the
			/// deepest level requested so Compare knows how many levels to check.
			/// </summary>
			public override object GroupNameFromItem(object item, int level, System.Globalization.CultureInfo culture)
			{
				if (level > maxLevel)
				{
					maxLevel = level;
				}

				DependencyObject dpo = item as DependencyObject;
				if (dpo != null)
				{
					string groupName = SiCItemsSourceHelper.GetGroupName(dpo, level);
					if (groupName == null && groupComparer != null)
					{
						for (int cnt = 0; cnt < source.Count; cnt++)
						{
							DependencyObject other = source[cnt] as DependencyObject;
							if (other != null)
							{
								if (!object.ReferenceEquals(dpo, other))
								{
									// Any returned value, zero or not, counts as related; the
									// first such other item that has a name at this level gives
									// the name.
									if (groupComparer.CompareGroupItems(dpo, other, level).HasValue)
									{
										groupName = SiCItemsSourceHelper.GetGroupName(other, level);
										if (groupName != null)
										{
											SiCItemsSourceHelper.SetGroupName(dpo, level, groupName);
											return groupName;
										}
									}
								}
							}
						}
					}
					if (groupName != null)
						return groupName;
					groupName = CreateGroupName();
					SiCItemsSourceHelper.SetGroupName(dpo, level, groupName);
					return groupName;
				}
				return null;
			}

			/// <summary>
			/// The counter belongs to one description instance, so names run AutoGroup0, AutoGroup1
			/// and so on within one view.
			/// </summary>
			private string CreateGroupName()
			{
				return "AutoGroup" + groupNumber++;
			}

			private IList source;
			private SiIGroupComparer groupComparer;
			private int maxLevel;
			private int groupNumber;

			#region IComparer Members

			/// <summary>
			/// Levels are compared from 0 to maxLevel and the first nonzero result wins; a null
			/// result at any level returns -1 at once. Example: with maxLevel 1, results 0 then 1
			/// give 1.
			/// </summary>
			public int Compare(object x, object y)
			{
				int result = -1;
				for (int cnt = 0; cnt <= maxLevel; cnt++)
				{
					int? nResult = groupComparer.CompareGroupItems(x, y, cnt);
					if (!nResult.HasValue)
						return -1;
					result = nResult.Value;
					if (result != 0)
						break;
				}
				return result;
			}

			#endregion
		}

		public static string[] GetGroupNameArray(DependencyObject obj)
		{
			return (string[])obj.GetValue(GroupNameArrayProperty);
		}

		public static void SetGroupNameArray(DependencyObject obj, string[] value)
		{
			obj.SetValue(GroupNameArrayProperty, value);
		}

		private static void GroupNameArrayPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
		}

		/// <summary>
		/// Returns null when no array is attached or the level lies past its end; a negative level
		/// throws.
		/// </summary>
		public static string GetGroupName(DependencyObject obj, int level)
		{
			if (level < 0)
			{
				throw new ArgumentOutOfRangeException("level", level, "level must >= 0");
			}
			string[] groupNames = GetGroupNameArray(obj);
			if (groupNames != null && level < groupNames.Length)
			{
				return groupNames[level];
			}
			return null;
		}

		/// <summary>
		/// Always writes a new array instead of changing the old one in place. Example: ["A"] with
		/// level 2 and "C" becomes ["A", null, "C"]. Storing null past the end, or a value already
		/// present, changes nothing.
		/// </summary>
		public static void SetGroupName(DependencyObject obj, int level, string value)
		{
			if (level < 0)
			{
				throw new ArgumentOutOfRangeException("level", level, "level must >= 0");
			}
			string[] groupNames = GetGroupNameArray(obj);
			int length = groupNames != null ? groupNames.Length : 0;
			if (level < length)
			{
				if (groupNames[level] == value)
					return;
			}
			else
			{
				if (value == null)
					return;
			}
			string[] newGroupNames = new string[Math.Max(level + 1, length)];
			if (groupNames != null)
				Array.Copy(groupNames, newGroupNames, length);
			newGroupNames[level] = value;
			SetGroupNameArray(obj, newGroupNames);
		}

		/// <summary>
		/// An explicit sortComparer always wins; otherwise the group description sorts when
		/// grouping is on, and with neither, CustomSort is set to null.
		/// </summary>
		public static ICollectionView CreateCollectionView(IList source, SiIGroupComparer groupComparer = null, IComparer sortComparer = null)
		{
			ListCollectionView view = new ListCollectionView(source);
			SiCGroupDescription description = null;

			// Group items
			if (groupComparer != null)
			{
				view.GroupDescriptions.Add(description = new SiCGroupDescription(source, groupComparer));
			}
			// Sort items
			if (sortComparer == null && description != null)
			{
				view.CustomSort = description;
			}
			else
			{
				view.CustomSort = sortComparer;
			}
			return view;
		}
	}
}
