/*
 * Holds the anchors attached to one element and keeps them wired to it: insert and set attach an
 * anchor to the element, and remove and set detach the outgoing one. Fixed anchors cannot be
 * removed or replaced, and Clear skips them. An insert whose key exactly matches an existing
 * anchor is rejected.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace FenraNo.Position
{
  public class SiCPositionAnchorCollection: Collection<SiCPositionAnchor>
  {
    /// <summary>
    /// The element every anchor in this collection is attached to; CheckItem refuses set and insert
    /// when it is null.
    /// </summary>
    private DependencyObject associatedElement;

    internal SiCPositionAnchorCollection(DependencyObject associatedElement)
    {
      this.associatedElement=associatedElement;
    }

    /// <summary>
    /// Runs backwards so RemoveAt never shifts an index still to be visited. Fixed anchors stay, so
    /// Count can be nonzero afterwards.
    /// </summary>
    protected override void ClearItems()
    {
      for (int index=Count-1;index>=0;index--)
      {
        if (!this[index].Fixed)
          RemoveAt(index);
      }
    }

    /// <summary>
    /// The anchor is detached, and so unregistered, before it leaves the list.
    /// </summary>
    protected override void RemoveItem(int index)
    {
      var item=this[index];
      if (item.Fixed)
        throw new ArgumentException(string.Format("SiCPositionAnchor {0} is readonly",item));
      this[index].Detach(associatedElement);
      base.RemoveItem(index);
    }

    /// <summary>
    /// The duplicate check uses exact matching and runs before insertion. Attach runs after
    /// storing, so the anchor is already in the list when it registers.
    /// </summary>
    protected override void InsertItem(int index, SiCPositionAnchor item)
    {
      CheckItem(item);
      if (FindAnchor(item.KeyPattern, true) != null)
        throw new ArgumentException(String.Format("item '{0}' is always in SiCPositionAnchorCollection of '{1}'", item.KeyPattern, associatedElement.GetName(true)));
      base.InsertItem(index,item);
      item.Attach(associatedElement);
    }


    /// <summary>
    /// Setting the same instance is a no-op. Unlike insert, no duplicate-key check is made here.
    /// </summary>
    protected override void SetItem(int index, SiCPositionAnchor item)
    {
      CheckItem(item);
      var oldItem=this[index];
      if (oldItem==item)
        return;
      if (oldItem.Fixed)
        throw new ArgumentException(string.Format("SiCPositionAnchor {0} is readonly",oldItem));
      oldItem.Detach(associatedElement);
      base.SetItem(index, item);
      item.Attach(associatedElement);
    }

    private void CheckItem(SiCPositionAnchor item)
    {
      if (associatedElement==null)
        throw new ObjectDisposedException("SiCPositionAnchorCollection");

      if (item == null)
        throw new ArgumentNullException("item"
          ,String.Format("'item' is null by Set/Insert in "
        +" of '{0}'", associatedElement.GetName(true)));
    }

    /// <summary>
    /// Scans from last to first, so the most recently added matching anchor wins. key is
    /// dereferenced, so it must not be null.
    /// </summary>
    internal SiCPositionAnchor FindAnchor(SiIPositionKey key, bool compareExact)
    {
      for (int index=Count-1;index>=0;index--)
      {
        var anchor=this[index];
        if (key.IsMatchTo(anchor.KeyPattern, compareExact))
          return anchor;
      }
      return null;
    }
  }



}
