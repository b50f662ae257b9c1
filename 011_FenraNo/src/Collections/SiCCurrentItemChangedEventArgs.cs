/*
 * Immutable carrier of the old and new current item and their positions, all set only by the
 * constructor.
 */
using System;

namespace FenraNo.Collections
{
    public class SiCCurrentItemChangedEventArgs<TCurrentType> : EventArgs
    {
        public TCurrentType OldCurrentItem { get; private set; }
        public TCurrentType CurrentItem { get; private set; }

        /// <summary>
        /// Positions are stored as passed, with no range check, so a value such as -1 is accepted.
        /// </summary>
        public int OldCurrentPositionIndex { get; private set; }
        public int CurrentPositionIndex { get; private set; }

        public SiCCurrentItemChangedEventArgs(TCurrentType oldItem, TCurrentType newItem, int oldIndex, int newIndex)
        {
            OldCurrentItem = oldItem;
            CurrentItem = newItem;

            OldCurrentPositionIndex = oldIndex;
            CurrentPositionIndex = newIndex;
        }
    }
}
