using System;
using System.Collections.Generic;

namespace FenraNo.Base
{
    /// <summary>
    /// Klasse zur Abarbeitung einer Commandqueue. Werden Commands in diese Liste gestellt, so wird die Eingabe blockiert,
    /// bis alle bis dahin eingegebenen Commands verarbeitet sind. Das bedeutet, wenn in diese Commandqueue ein Command gestellt wird,
    /// so wird sichergestellt, dass spätere Eingaben erst dann verarbeitet werden, wenn der Command in dieser Queue abgearbeitet
    /// worden ist UND alle Eingaben die davor liegen....
    /// Um Command in dieser Klasse zu verarbeiten muss ein EventHandler auf das Ereignis ProcessCommand realisiert werden.
    /// </summary>
    public class SiCCommandQueue<T>
    {
        /// <summary>
        /// Gibt an, ob die Liste gerade abgearbeitet wird
        /// </summary>
        private bool _isInProcess;

        /// <summary>
        /// Queue mit den Commands, die verarbeitet werden müssen.
        /// </summary>
        private Queue<T> _queue;

        public SiCCommandQueue()
        {
            _queue = new Queue<T>();
        }

        /// <summary>
        /// wird ausgelöst um einen Command abzuarbeiten
        /// </summary>
        public event EventHandler<SiCHandledEventArgs<T>> ProcessCommand;

        /// <summary>
        /// Event auf Enqueue ausführen
        /// </summary>
        private void OnEnqueue()
        {
            // Bereits in Bearbeitung? -> nix tun
            if (_isInProcess)
                return;

            try
            {
                _isInProcess = true;

                while (_queue.Count > 0)
                {
                    OnProcessCommandInternal(_queue.Dequeue());
                }
            }
            finally
            {
                _isInProcess = false;
            }
        }

        /// <summary>
        /// OnProcessCommand aufrufen
        /// </summary>
        private void OnProcessCommandInternal(T command)
        {
            OnProcessCommand(new SiCHandledEventArgs<T>(command));
        }

        /// <summary>
        /// Einreihen in die Queue
        /// </summary>
        public void Enqueue(T command)
        {
            _queue.Enqueue(command);

            OnEnqueue();
        }

        /// <summary>
        /// auszuführende Ereignisse
        /// </summary>
        protected virtual void OnProcessCommand(SiCHandledEventArgs<T> args)
        {
            EventHandler<SiCHandledEventArgs<T>> processCommand = ProcessCommand;

            if (processCommand != null)
            {
                processCommand(this, args);
            }
        }
    }
}
