namespace CodeGen.Model
{	
	/// <summary>
	/// A structural feature with aggregation, a default value and flags. Association is read-only;
	/// ends move through the document's MoveAssociationEnd.
	/// </summary>
	public interface IProperty : IStructuralFeature, IHasDefaultValue
    {
		object GetDefault();

		AggregationKind Aggregation { get; set; }

        IAssociation Association { get; } 

        IValueSpecification DefaultValue { get; set; }

        bool IsDerived { get; set; }
        bool IsDerivedUnion { get; set; }
        bool IsID { get; set; }
        bool IsNavigable { get; set; }
    }
}
