/*
 * Input binding whose command is meant to be a SiCWeakCommand: one constructor wraps any ICommand
 * in one, the other takes one directly.
 */
using FenraNo.Commands;
using System.Windows.Input;

namespace FenraNo.Bindings
{
    /// <summary>
    /// Ein Eingabebinding, dass ein Command verwendet
    /// </summary>
    public class SiCWeakInputBinding : InputBinding
    {
        public SiCWeakInputBinding(ICommand command, SiCKeyGesture gesture) :
            base(new SiCWeakCommand(command), gesture)
        {
        }

        public SiCWeakInputBinding(SiCWeakCommand command, SiCKeyGesture gesture) : base(command, gesture)
        {
        }

        /// <summary>
        /// Passes through to the SiCWeakCommand and answers false whenever Command holds any other
        /// kind of command, as does CompareCommand below.
        /// </summary>
        public bool IsAlive()
        {
            var states = false;
            if (Command is SiCWeakCommand)
            {
                states = ((SiCWeakCommand)Command).IsAlive();
            }
            return states;
        }

        public bool CompareCommand(ICommand command)
        {
            var compareCommand = false;
            if (Command is SiCWeakCommand)
            {
                compareCommand = ((SiCWeakCommand)Command).CompareCommand(command);
            }
            return compareCommand;
        }

    }
}
