/*
 * Counts rendered WPF frames for the calling thread. It hooks CompositionTarget.Rendering and
 * bumps a counter named after the thread in the "WPF" group, which it also enables. Init creates
 * at most one instance per thread, held in a thread-static field.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace FenraNo.Diagnostics
{
    public class SiCWpfRenderingFPS
    {
        [ThreadStatic] private static SiCWpfRenderingFPS _wpfRenderingFPS;

        private void OnRendering(object sender, EventArgs e)
        {
            RenderingEventArgs rea = (RenderingEventArgs)e;
            // Rendering can fire more than once for the same frame; comparing RenderingTime makes
            // each frame count once.
            if (_lastRenderTime == rea.RenderingTime)
                return;
            _lastRenderTime = rea.RenderingTime;
            _onRenderingFpsCounter++;
        }

       SiCEventCounter _onRenderingFpsCounter;
       TimeSpan _lastRenderTime;

       private SiCWpfRenderingFPS(string name)
       {
           Thread thread = Thread.CurrentThread;
           // An unnamed thread with id 5 yields "T5", so the counter is "T5.Render".
           if (string.IsNullOrEmpty(name))
               name = (thread.Name ?? "T") + thread.ManagedThreadId;

           _onRenderingFpsCounter = SiCEventCounterGroup.GetCounter<SiCEventCounter>("WPF", name + ".Render", true);
           CompositionTarget.Rendering += OnRendering;
           SiCEventCounterGroup.GetGroup("WPF").Enabled = true;
       }

       public static void Init(string name = null)
       {
           if (_wpfRenderingFPS == null)
           _wpfRenderingFPS = new SiCWpfRenderingFPS(name);
       }
    }
}
