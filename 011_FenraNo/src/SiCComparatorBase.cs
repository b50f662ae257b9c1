/*
 * Abstract non-generic comparer that holds a sort direction and a property name for subclasses,
 * which implement Compare and the hook that supplies the source objects.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace FenraNo
{
    public abstract class SiCComparatorBase : IComparer
    {
        public ListSortDirection SortDirection { get; set; }

        public string PropertyName { get; set; }

        public abstract int Compare(Object x, Object y);

        protected abstract object[] GetSourceObjects(Object x, Object y);
    }

}
