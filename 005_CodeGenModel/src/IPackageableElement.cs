using System.Collections.Generic;

namespace CodeGen.Model
{	
	/// <summary>
	/// A named element that can live in a package, with helpers that build namespace and qualified
	/// names using a given separator.
	/// </summary>
	public interface IPackageableElement : INamedElement
	{
        IPackage Package { get; }

		string GetNamespaceName(string separator);

		IEnumerable<IPackage> GetNestingPackages();

		string GetQualifiedName(string separator);
	}
}
