/*
 * Flattens a list of IList<T> children into one read-only observable list; a child that is not
 * also a non-generic IList contributes no items.
 */
using System.Collections;
using System.Collections.Generic;

namespace FenraNo.Collections
{
    public class SiCObservableListsReadOnlyWrapper<T> :
                SiCObservableListsReadOnlyWrapperBase<T, IList<T>>
    {
        public SiCObservableListsReadOnlyWrapper(IList<IList<T>> lists)
            : base(lists)
        { }

        protected override IList GetList(IList<T> src)
        {
            if (! (src is IList))
            {
                return EmptyList;
            }
            return (IList)src;

        }

    }
}
