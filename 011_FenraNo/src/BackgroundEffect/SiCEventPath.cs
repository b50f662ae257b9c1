using System;
using System.Collections.Generic;

namespace FenraNo.BackgroundEffect
{
    /// <summary>
    /// Simple event path that bubbles a simple event up to the root of a visual tree.
    /// </summary>   
    public abstract class SiCEventPath<TObject, TSender, TEventArgs> : IDisposable where TObject : class
    {
        /// <summary>
        /// get or set a value whether the path has succesfully registered
        /// </summary>
        public bool Registered { get; protected set; }

        #region Path registration

        /// <summary>
        /// overide this method to register your event
        /// </summary>
        /// <param name="eventSource"></param>
        /// <returns></returns>
        protected abstract bool Register(TObject eventSource);

        /// <summary>
        ///  overide this method to unregister your event
        /// </summary>
        /// <param name="eventSource"></param>
        /// <returns></returns>
        protected abstract bool Unregister(TObject eventSource);

        /// <summary>
        ///  overide this method to go up in the visual tree
        /// </summary>
        /// <param name="eventSource"></param>
        /// <returns></returns>
        protected abstract TObject GetParent(TObject eventSource);

        /// <summary>
        /// Registers the path between a child and an ancestor.
        /// </summary>
        /// <param name="child">Start of the path.</param>
        /// <param name="ancestor">End of the path.</param>
        /// <returns></returns>
        public bool RegisterToAncestor(TObject child, TObject ancestor)
        {
            UnregisterAll();
            Registered = RegisterToAncestorCore(child, ancestor, true);
            if (!Registered)
            {
                UnregisterAll();
            }
            return Registered;
        }

        /// <summary>
        /// Registers the core of the path. It goes up to the specified ancestor or to the tree root if no ancestor is specified.
        /// </summary>
        /// <param name="child">Start of the path.</param>
        /// <param name="ancestor">End of the path. If null, this method goes up to the tree root.</param>
        /// <param name="addAncestor">If true the path ends withh the ancestor otherwise it ends on the visual that is nearest the ancestor.</param>
        /// <returns></returns>
        protected bool RegisterToAncestorCore(TObject child, TObject ancestor, bool addAncestor)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }
            if (list == null)
            {
                list = new List<TObject>();
            }
            TObject eventSource = child;
            while (eventSource != null)
            {
                if (!addAncestor && Object.Equals(eventSource, ancestor))
                {
                    return true;
                }
                if (!Register(eventSource))
                {
                    return false;
                }
                list.Add(eventSource);

                if (Object.Equals(eventSource, ancestor))
                {
                    return true;
                }
                eventSource = GetParent(eventSource);
            }
            return ancestor == null;
        }

        /// <summary>
        /// Unregisters the path.
        /// </summary>
        public void UnregisterAll()
        {
            if (list != null)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    Unregister(list[i]);
                    list.RemoveAt(i);
                }
            }
            Registered = false;
        }

        #endregion Path registration

        #region event

        public delegate void SiCEventHandler(TSender sender, TEventArgs e);

        /// <summary>
        /// Occurs when the event that is monitored has been fired.
        /// </summary>
        public event SiCEventHandler PathEvent;

        /// <summary>
        /// Raises the PathEvent event.
        /// </summary>
        protected virtual void OnPathEvent(TSender sender, TEventArgs e)
        {
            if (PathEvent != null)
            {
                PathEvent(sender, e);
            }
        }

        #endregion event

        #region IDisposable Members

        public void Dispose()
        {
            UnregisterAll();
            list = null;
        }

        public SiCEventPath()
        {
        }

        public SiCEventPath(SiCEventHandler handler)
        {
            this.PathEvent += handler;
        }

        #endregion IDisposable Members

        private List<TObject> list;
    }
}
