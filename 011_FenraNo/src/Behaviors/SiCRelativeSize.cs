/*
 * Wraps a FrameworkElement and rejects null with ArgumentNullException; the constructor is
 * private, so instances can only be created inside this class.
 */
using System;
using System.Windows;

namespace FenraNo.Behaviors
{
    internal class SiCRelativeSize
    {
        #region constructor

        private SiCRelativeSize(FrameworkElement attachedFrameworkElement)
        {
            if (attachedFrameworkElement == null)
            {
                throw new ArgumentNullException("attachedFrameworkElement");
            }

            this.attachedFrameworkElement = attachedFrameworkElement;
        }

        #endregion constructor

        #region data
        private FrameworkElement attachedFrameworkElement;
        #endregion data
    }
}
