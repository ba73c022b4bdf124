/*
 * Kinds of change a command result reports; None is the default zero value.
 */
namespace CodeGen.Model.Command
{
	public enum ActionKind
	{
		None = 0,
		Create = 1,
		Update = 2,
		Delete = 3
	}
}
