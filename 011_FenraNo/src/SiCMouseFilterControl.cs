/*
 * Content control with an empty static constructor that adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo
   {
    public class SiCMouseFilterControl : ContentControl
       {
        #region Konstruktoren
        static SiCMouseFilterControl ()
           {

            }

        #endregion Konstruktoren
        }
    }
