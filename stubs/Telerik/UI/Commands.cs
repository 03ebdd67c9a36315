// Stand-in for Telerik's rich text box command events (Telerik.Windows.Documents.RichTextBoxCommands):
// the arguments the control hands to OnCommandExecuting / OnCommandExecuted around each command.
using System.Windows.Input;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    public class CommandExecutingEventArgs : EventArgs
    {
        public CommandExecutingEventArgs(ICommand command, object commandParameter)
        {
            Command = command;
            CommandParameter = commandParameter;
        }

        public ICommand Command { get; }
        public object CommandParameter { get; set; }
        /// <summary>Set by a handler to stop the command from running.</summary>
        public bool Cancel { get; set; }
    }

    public class CommandExecutedEventArgs : EventArgs
    {
        public CommandExecutedEventArgs(ICommand command, object commandParameter)
        {
            Command = command;
            CommandParameter = commandParameter;
        }

        public ICommand Command { get; }
        public object CommandParameter { get; }
    }
}
