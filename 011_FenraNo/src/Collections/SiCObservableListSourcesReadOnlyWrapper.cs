/*
 * Flattens a list of IListSource objects into one read-only observable list, in which each source
 * contributes the items of its GetList result.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace FenraNo.Collections
{
    public class SiCObservableListSourcesReadOnlyWrapper<T, TListSource> :
                SiCObservableListsReadOnlyWrapperBase<T, TListSource>
                where TListSource : IListSource
    {
        public SiCObservableListSourcesReadOnlyWrapper(IList<TListSource> lists)
            : base(lists)
        { }

        protected override IList GetList(TListSource src)
        {
            // Sources that report false contribute no items, through the shared EmptyList.
            if (!src.ContainsListCollection)
            {
                return EmptyList;
            }
            return src.GetList();

        }
       
    }
}
