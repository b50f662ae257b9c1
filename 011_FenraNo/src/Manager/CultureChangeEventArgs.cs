/*
 * Sent by SiCLanguageManager.CultureChanged when the current culture has changed.
 */
using System;
using System.Globalization;

namespace FenraNo.Manager
{
    public class CultureChangeEventArgs : EventArgs
    {
        public CultureChangeEventArgs(CultureInfo newCultureInfo)
        {
            NewCultureInfo = newCultureInfo;
        }

        /// <summary>
        /// The culture now current.
        /// </summary>
        public CultureInfo NewCultureInfo { get; }
    }
}
