/*
 * Carries a hit test's parameters and result to event handlers. The parameters are fixed at
 * construction, while the result and the Handled flag have public setters and can be replaced
 * later.
 */
using System;
using System.Windows.Media;

namespace FenraNo {
   public class SiCHitTestEventArgs : EventArgs {
      public SiCHitTestEventArgs(HitTestParameters hitTestParameters, HitTestResult hitTestResult) {
         HitTestParameters = hitTestParameters; 
         HitTestResult = hitTestResult; 
                                                                                                   }

      public HitTestParameters HitTestParameters { get; private set; }
      public HitTestResult HitTestResult { get; set; }

      public bool Handled { get; set; }
                              }
                                           } // namespace FenraNo
