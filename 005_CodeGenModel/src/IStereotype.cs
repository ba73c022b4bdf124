using System.Collections.Generic;

namespace CodeGen.Model
{
	/// <summary>
	/// A class acting as a stereotype, with a SafeName and the metaclasses it extends.
	/// </summary>
	public interface IStereotype : IClass
	{
		ICollection<IStereotypeExtension> Extends { get; set; }
		string SafeName { get; set; }
	}
}
