/*
 * Immutable event arguments that pair the old and new value of a changed object; both are set once
 * in the constructor.
 */
using System;

namespace FenraNo
{
    public class SiCObjectChangedEventArgs<TObject> : EventArgs
    {
        public TObject OldElement { get; private set; }
        public TObject NewElement { get; private set; }

        public SiCObjectChangedEventArgs(TObject oldElement, TObject newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }
    }
}
