using System.Collections.Generic;

namespace CodeGen.Model
{
	/// <summary>
	/// A package that owns packageable elements, applies profiles and may be a namespace root. Its
	/// packaged elements are moved through the document's MovePackagedElement, and applied profiles
	/// change through the document's insert and remove methods. Sorting is nullable, and each pair
	/// of type queries, such as GetClasses and GetAllClasses, consists of two separate queries.
	/// </summary>
	public interface IPackage : IPackageableElement
	{
		ICollection<IProfile> AppliedProfiles { get; set; }

		bool IsNamespaceRoot { get; set; }

		ICollection<IPackageableElement> PackagedElements { get; set; }

		PackageSortingKind? Sorting { get; set; }

		IEnumerable<IClass> GetAllClasses();

		IEnumerable<IDataType> GetAllDataTypes();

		IEnumerable<IEnumeration> GetAllEnumerations();

		IEnumerable<IInterface> GetAllInterfaces();

		IEnumerable<IClassifier> GetAllTypes();

		IEnumerable<IClass> GetClasses();

		IEnumerable<IDataType> GetDataTypes();

		IEnumerable<IEnumeration> GetEnumerations();

		IEnumerable<IInterface> GetInterfaces();

		IEnumerable<IPackage> GetNestedPackages();

		IEnumerable<IClassifier> GetTypes();
	}
}
