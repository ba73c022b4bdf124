using System.Collections.Generic;

namespace CodeGen.Model
{
	/// <summary>
	/// A classifier that owns attributes and operations, which SetOrderCommand reorders within
	/// these owned collections. GetAllAttributes and GetAllOperations are separate queries.
	/// </summary>
	public interface IMemberedClassifier : IClassifier
    {
        ICollection<IProperty> OwnedAttributes { get; set; }

        ICollection<IOperation> OwnedOperations { get; set; }

        IEnumerable<IProperty> GetAllAttributes();

        IEnumerable<IOperation> GetAllOperations();
    }
}
