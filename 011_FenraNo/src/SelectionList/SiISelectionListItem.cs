using FenraNo.Base;
using FenraNo.Data;

namespace FenraNo.SelectionList
{
    /// <summary>
    /// Interface any SiSelectionListItem has to implement
    /// </summary>
    public interface SiISelectionListItem : SiIChildObject, SiIItemObject, SiISelectable
    {
        /// <summary>
        /// Method calls an update in every derived class and delegate the corresponding call up
        /// </summary>
        /// <param name="info">Button Info object</param>
        void Update(object info);
    }
}
