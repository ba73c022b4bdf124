namespace CodeGen.Model
{
	/// <summary>
	/// Direction of a parameter, from In to Return, numbered from one.
	/// </summary>
	public enum ParameterDirectionKind
	{
		In = 1,
		Inout = 2,
		Out = 3,
		Return = 4
	}
}
