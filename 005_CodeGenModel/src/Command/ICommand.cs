/*
 * Contract for a model change that can be executed, undone and redone, each step returning a
 * result.
 */
namespace CodeGen.Model.Command
{
	public interface ICommand
	{
		CommandResult Execute();
		CommandResult Undo();
		CommandResult Redo();
	}
}
