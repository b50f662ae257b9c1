/*
 * Abstract base for selection list item models. The explicit interface member forwards
 * SiISelectionListItem.Update to the protected Update, so callers holding only the interface still
 * reach the derived class's override.
 */
namespace FenraNo.SelectionList
{
    using System.Windows;
    using FenraNo.Base;
    using FenraNo.Data;

    /// <summary>
    /// Represents the base Model for Items in a selection list.
    /// </summary>
    public abstract class SiCSelectionListItemModel
      : SiCSelectableItemNotifyObject,
        SiISelectionListItem
    {
        /// <summary>
        /// Updates the information of the model.
        /// </summary>
        /// <param name="info">The new information.</param>
        protected internal abstract void Update(object info);

        void SiISelectionListItem.Update(object info)
        {
            this.Update(info);
        }
    }
}
