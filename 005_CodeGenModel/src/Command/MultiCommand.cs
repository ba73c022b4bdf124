using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A compound command that can hold multiple commands. The commands are executed one after another.
    /// </summary>
    public class MultiCommand : ICommand
    {
        private readonly ICollection<ICommand> _commands;

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiCommand"/> class.
        /// </summary>
        /// <param name="commands">The commands this instance holds.</param>
        public MultiCommand(ICollection<ICommand> commands)
        {
            // The collection is stored as given, not copied, so later changes to it change what
            // this command runs.
            _commands = commands;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiCommand"/> class.
        /// </summary>
        public MultiCommand()
        {
            _commands = new List<ICommand>();
        }

        /// <summary>
        /// Adds the specified command.
        /// </summary>
        /// <param name="command">The command.</param>
        public void Add(ICommand command)
        {
            _commands.Add(command);
        }

        public CommandResult Execute()
        {
            // An empty command reports the shared NoChanges result and runs nothing.
            if (_commands.Count == 0)
            {
                return CommandResult.NoChanges();
            }
            // execute all subcommands until one fails. return the first
            CommandResult firstResult = null;
            // Stops at the first failure and returns that result. Subcommands that already ran are
            // not undone here.
            foreach (ICommand command in _commands)
            {
                CommandResult result = command.Execute();
                if (!result.IsSuccess)
                {
                    return result;
                }
                if (firstResult == null)
                {
                    firstResult = result;
                }
            }
            // On success the first subcommand's result is reported; for [A, B] it is A's.
            return firstResult;
        }

        public CommandResult Undo()
        {
            if (_commands.Count == 0)
            {
                return CommandResult.NoChanges();
            }
            // undo all subcommands in reverse order until one fails. return the first
            CommandResult firstResult = null;
            // Undo runs in reverse so later commands are reverted before the ones they followed.
            // On success the last undone result is returned, which belongs to the first command in
            // the list.
            foreach (ICommand command in _commands.Reverse())
            {
                firstResult = command.Undo();
                if (!firstResult.IsSuccess)
                {
                    return firstResult;
                }
            }
            return firstResult;
        }

        public CommandResult Redo()
        {
            if (_commands.Count == 0)
            {
                return CommandResult.NoChanges();
            }
            // redo all subcommands until one fails. return the first
            CommandResult firstResult = null;
            // Redo uses the same order and result rules as Execute.
            foreach (ICommand command in _commands)
            {
                CommandResult result = command.Redo();
                if (!result.IsSuccess)
                {
                    return result;
                }
                if (firstResult == null)
                {
                    firstResult = result;
                }
            }
            return firstResult;
        }
    }
}
