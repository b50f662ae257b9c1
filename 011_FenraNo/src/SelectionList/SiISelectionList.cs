using System;
using System.Collections;

namespace FenraNo.SelectionList
{
    /// <summary>
    /// A interface that denote a class are able to contain a Selection lists. 
    /// </summary>
    /// <typeparam name="TItemData">type of selection list items to use with the current selection list</typeparam>
    /// <typeparam name="TSelectionListType">selection list type. The list of possible types is contained in the SiESelectionListType enumeration</typeparam>
    public interface SiISelectionList<TItemData, TSelectionListType>
    {
        /// <summary>
        /// add a item to list
        /// </summary>
        /// <param name="info"></param>
        void AddItem(TItemData info);

        /// <summary>
        /// add a list of items to list
        /// </summary>
        /// <param name="list"></param>
        void AddRange(IList list);

        /// <summary>
        /// update the item properties
        /// </summary>
        /// <param name="info"></param>
        bool UpdateItem(TItemData info);

        /// <summary>
        /// remove a item from the list
        /// </summary>
        /// <param name="info"></param>
        bool RemoveItem(TItemData info);

        /// <summary>
        /// remove all items from the list
        /// </summary>
        void ClearItems();

        // <summary>
        // current selection list mode
        // </summary>
        TSelectionListType SelectionListType
        {
            get;
            set;
        }

        //<summary>
        //show selection list or not
        //</summary>
        bool IsVisible
        {
            get;
            set;
        }

        //<summary>
        //selection list enabled state
        //</summary>
        bool IsEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// denotes what crystal layer the list is on
        /// </summary>
        bool ShowOnCrystalLayer();

        /// <summary>
        /// container type the selection list has effect (e.g. an Image Control Element)
        /// </summary>
        Type ContainerType
        {
            get;
        }

        /// <summary>
        /// returns the selected Item of the list
        /// </summary>
        object GetSelectedItem();
    }
}
