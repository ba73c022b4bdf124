using System.Collections.Concurrent;
using CodeGen.Model;
using CodeGen.Model.Command;

namespace CodeGen.Modeler.Services
{
    /// <summary>
    /// Keeps the undo and redo history and works out whether the document differs from its last
    /// clean state.
    /// </summary>
    public class CommandHandler
    {
        private readonly ConcurrentStack<ICommand> _undoStack = new ConcurrentStack<ICommand>();
        private readonly ConcurrentStack<ICommand> _redoStack = new ConcurrentStack<ICommand>();

        // Keep track of dirty changes. We keep a dirty marker on the first command that changed the dirty state.
        // When the command is undone or redone, we use this marker to set the correct dirty state.        
        private ICommand _dirtyMarker;
        private bool _isInitiallyDirty; // A document that was loaded already has dirty changes, user must explicitly save.

        /// <summary>
        /// Adds the specified command to the command history.
        /// </summary>
        /// <param name="command">The command.</param>
        public bool AddCommand(ICommand command)
        {
            // Add the command to the undo stack.
            _undoStack.Push(command);
            return true;
        }

        public CommandResult ExecuteCommand(ICommand command)
        {
            CommandResult result;
            try
            {
                result = command.Execute();
                // Only successful commands enter the history. A failed command leaves the redo
                // stack intact.
                if (result.IsSuccess)
                {
                    _undoStack.Push(command);

                    // If we executed the command successfully, clear the redo stack.
                    _redoStack.Clear();
                }
            }
            catch (ModelUpdateException ex)
            {
                // Only ModelUpdateException is turned into a failed result. Other exceptions
                // propagate, and the dirty state is not updated.
                result = CommandResult.Failed(ex.Message);
            }

            UpdateDirtyMarker(command, result);
            return result;
        }

        public CommandResult Undo()
        {
            CommandResult result;
            if (_undoStack.TryPop(out ICommand command))
            {
                result = command.Undo();
                if (result.IsSuccess)
                {
                    // The command was undone, so it can be redone.
                    _redoStack.Push(command);
                }
            }
            else
            {
                result = CommandResult.NoChanges();
            }
            result.IsHistory = true;
            // The command is null here when the stack was empty.
            UpdateDirtyMarker(command, result);
            return result;
        }

        public CommandResult Redo()
        {
            CommandResult result;
            if (_redoStack.TryPop(out ICommand command))
            {
                result = command.Redo();
                if (result.IsSuccess)
                {
                    // The command was successful, so push it back on the undo stack.
                    _undoStack.Push(command);
                }
            }
            else
            {
                result = CommandResult.NoChanges();
            }
            result.IsHistory = true;
            UpdateDirtyMarker(command, result);
            return result;
        }

        public void Reset(bool startDirty)
        {
            _undoStack.Clear();
            _redoStack.Clear();
            _dirtyMarker = null;
            // A document that starts dirty stays dirty through any undo or redo until MarkClean is
            // called.
            _isInitiallyDirty = startDirty;
        }

        public void MarkClean()
        {
            // The history is kept. The next successful execute, undo or redo becomes the new
            // marker and makes the document dirty.
            _dirtyMarker = null;
            _isInitiallyDirty = false;
        }

        /// <summary>
        /// Example: execute A (marker A, dirty), execute B (still A), undo B (still dirty), undo A
        /// (marker cleared, clean). Then redo A sets A as the marker again.
        /// </summary>
        private void UpdateDirtyMarker(ICommand command, CommandResult result)
        {
            // A failed result only reports the current state and never moves the marker.
            if (!result.IsSuccess) { result.IsDirty = IsDirty(); return; }

            if (_dirtyMarker == null)
            {
                // There currently is no dirty marker, which means that we are at the state the document was in after loading (if it was dirty, 
                // then _isInitiallyDirty is true). Mark the current command with the dirty marker. From now on this is tracked in the dirty marker.
                _dirtyMarker = command;
            }
            else if (ReferenceEquals(_dirtyMarker, command))
            {
                // We undid or redid the operation that was marked as the dirty marker, so we can now reset this marker. The document is therefore unchanged.
                _dirtyMarker = null;
            }

            result.IsDirty = IsDirty();
        }

        private bool IsDirty()
        {            
            if (_isInitiallyDirty) return true;
            return _dirtyMarker != null;
        }
    }
}
