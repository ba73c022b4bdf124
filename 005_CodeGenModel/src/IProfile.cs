namespace CodeGen.Model
{
	/// <summary>
	/// A package used as a profile, with a SafeName alongside its name.
	/// </summary>
	public interface IProfile : IPackage
	{
        string SafeName { get; set; }
    }
}
