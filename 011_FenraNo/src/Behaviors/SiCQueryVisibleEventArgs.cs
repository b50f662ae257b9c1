/*
 * Event data asking whether an element may become visible; it starts as potentially visible, and
 * any handler can veto with SetHidden, which cannot be undone.
 */
using System;

namespace FenraNo.Behaviors
{
    internal class SiCQueryVisibleEventArgs : EventArgs
    {
        internal SiCQueryVisibleEventArgs(bool wantToGoVisible)
        {
            IsPotentialyVisible = true;
            WantToGoVisible = wantToGoVisible;
        }

        public bool WantToGoVisible { get; private set; }

        public bool IsPotentialyVisible { get; private set; }
        
        public void SetHidden()
        {
            IsPotentialyVisible = false;
        }
    }
}
