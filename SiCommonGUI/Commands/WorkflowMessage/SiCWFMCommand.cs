/*
 * A routed command that stands for a workflow message: executing it posts the message to the application
 * core through a new message object of type T. Enabled says whether the command may run while it is not the
 * active tab; it starts true.
 */
using System;
using System.Windows.Input;
using VelleVan;

namespace SiCommonGUI.Commands.WorkflowMessage
{
    /// <summary>
    /// What the main window needs of a workflow command, whatever its message type.
    /// </summary>
    internal interface ISiCWFMCommand
    {
        bool Enabled { get; }

        void PostMessage();
    }

    public class SiCWFMCommand<T> : RoutedUICommand, ISiCWFMCommand where T : SiCAPIMessageBase, new()
    {
        private readonly object _message;

        public SiCWFMCommand(string text, string name, Type ownerType, object message)
            : base(text, name, ownerType)
        {
            _message = message;
        }

        public bool Enabled { get; set; } = true;

        /// <summary>
        /// The message object owns a native message, which is released once it is posted.
        /// </summary>
        void ISiCWFMCommand.PostMessage()
        {
            using (T message = new T())
            {
                message.Post(_message);
            }
        }
    }
}
