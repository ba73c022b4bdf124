/*
 * The root of a loaded model. It holds the main model, a separate profiles model and references to
 * other documents. It offers lookup by id, queries filtered by what a given element can see, and
 * changes that insert, remove, move, delete and undelete elements. The commands in this code call
 * its move and tagged-value methods. Each delete has an undelete counterpart so that changes can
 * be reversed, and Save writes the document to a text writer relative to a base directory.
 */
using System.Collections.Generic;
using System.IO;


namespace CodeGen.Model
{
	public interface IDocument {

		string Creator { get; set; }

		string Id { get; set; }

		IModel Model { get; set; }

		string ModelTypeName { get; set; }
		string ModelTypeVersion { get; set; }

		/// <summary>
		/// Profiles are kept as a second IModel next to Model.
		/// </summary>
		IModel Profiles { get; set; }

		ICollection<IDocumentReference> References { get; set; }

		IModel GetModel();

		IEnumerable<IPrimitiveType> GetPrimitivesVisibleTo(string elementId);

		TElement GetElement<TElement>(string elementId) where TElement : class, IElement;

		IEnumerable<TElement> GetElements<TElement>(IEnumerable<string> elementIds) where TElement : class, IElement;

		/// <summary>
		/// A variant of GetElement that is filtered by visibility.
		/// </summary>
		TElement GetElementIfVisible<TElement>(string elementId) where TElement : class, IElement;

		IEnumerable<TResult> GetTypesVisibleTo<TResult>(string elementId) where TResult : class, IType;

		IEnumerable<TResult> GetTypesVisibleTo<TResult>(IElement element) where TResult : class, IType;

		IEnumerable<IProfile> GetProfiles();

		IEnumerable<IProfile> GetProfilesVisibleTo(IPackage package);

		IPackage GetModelPackageIfVisible(string packageId = null);

		IPackage GetProfilePackageIfVisible(string packageId = null);

		/// <summary>
		/// DeleteElement and UndeleteElement return a bool rather than throwing, and each reverses
		/// the other.
		/// </summary>
		bool DeleteElement(IElement element);

		bool UndeleteElement(IElement element);

		void DeleteAllElements();

		void UndeleteAllElements();

		void InsertDocumentReference(IDocumentReference reference);

		void DeleteDocumentReference(IDocumentReference reference);

		void UndeleteDocumentReference(IDocumentReference reference);

		void InsertOwnedAttribute(IMemberedClassifier targetElement, IProperty attribute);

		void InsertOwnedLiteral(IEnumeration targetElement, IEnumerationLiteral literal);

		void InsertGeneralization(IClassifier targetElement, IGeneralization generalization);

		void InsertInterfaceRealization(IBehavioredClassifier targetElement, IInterfaceRealization interfaceRealization);

		void InsertOwnedOperation(IMemberedClassifier targetElement, IOperation operation);

		void InsertPackagedElement(IPackage targetElement, IPackageableElement element);

		void InsertParameter(IOperation targetElement, IParameter parameter);

		void InsertAppliedProfiles(IPackage package, IEnumerable<IProfile> profiles);

		/// <summary>
		/// SetTaggedValueCommand uses this pair to add and remove a tag.
		/// </summary>
		void InsertTaggedValue(IElement element, ITaggedValueSpecification taggedValue);

		void RemoveTaggedValue(IElement element, ITaggedValueSpecification taggedValue);

		void RemoveAppliedProfiles(IPackage package, IEnumerable<IProfile> profiles);

		/// <summary>
		/// Returns false when the move fails; SetOwnerCommand turns that into an unsuccessful
		/// result.
		/// </summary>
		bool MovePackagedElement(IPackageableElement targetElement, IPackage fromOwner, IPackage toOwner);

		/// <summary>
		/// The two overloads move an association end in opposite directions, chosen by the argument
		/// types.
		/// </summary>
		bool MoveAssociationEnd(IProperty associationEnd, IAssociation originalOwner, IMemberedClassifier newOwner);

		bool MoveAssociationEnd(IProperty associationEnd, IMemberedClassifier originalOwner, IAssociation newOwner);

		/// <summary>
		/// The ModelKind argument has values matching the Model and Profiles slots above.
		/// </summary>
		IModel SetModel(IModel model, ModelKind modelKind);

		void Save(TextWriter textWriter, string baseDirectory);

		IElement FindElementById(string id);
	}
}
