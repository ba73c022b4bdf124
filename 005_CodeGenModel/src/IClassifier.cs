/*
 * A type that takes part in generalization hierarchies. It exposes its generalizations and queries
 * for parents, specializations and supertypes, either direct or transitive.
 */
using System.Collections.Generic;

namespace CodeGen.Model
{
	public interface IClassifier : IType, IRedefinableElement {
	
		ICollection<IGeneralization> Generalizations { get; set; }

		bool IsAbstract { get; set; }

		bool IsFinalSpecialization { get; set; }
		
		IEnumerable<IClassifier> GetAllSpecializations();
		IEnumerable<IClassifier> GetAllParents();
		IEnumerable<IClassifier> GetSpecializations();
		IEnumerable<IClassifier> GetParents();

		// Gets the first generalization or null.
		IGeneralization GetFirstGeneralization();
		IClassifier GetFirstParent();
        IEnumerable<IClassifier> GetSuperTypes();
    }
}
