/*
 * Event arguments with a settable Handled flag that handlers can use to report that they consumed
 * the event, plus a generic variant that adds a read-only payload set at construction.
 */
using System;

namespace FenraNo
{
    public class SiCHandledEventArgs : EventArgs
    {
        private bool handled;

        public SiCHandledEventArgs(bool handled)
        {
            this.handled = handled;
        }

        /// <summary>
        /// Leaves Handled at false.
        /// </summary>
        public SiCHandledEventArgs()
        {
        }

        public bool Handled
        {
            get { return handled; }
            set { handled = value; }
        }
    }

    public class SiCHandledEventArgs<TData> : SiCHandledEventArgs
    {
        private TData data;

        public SiCHandledEventArgs(TData data, bool handled) : base(handled)
        {
            this.data = data;
        }

        /// <summary>
        /// Chains to the parameterless base constructor, so Handled starts false.
        /// </summary>
        public SiCHandledEventArgs(TData data)
        {
            this.data = data;
        }

        public TData Data { get { return data; } }
    }
}
