/*
 * Shared data shapes for the editor API. Lightweight Info records list elements and members, and
 * Editor records mirror an element's editable properties, with ElementEditor as their common base.
 * Values that refer to other elements travel as id strings. Nested value specifications travel as
 * ValueSpecificationEditor objects whose StringValue holds the edited text.
 * RelationshipInfoComparer orders relationships by element type and then by supplier name.
 */
using CodeGen.Model;
using Yellicode.Core;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// Stores info for one element to be returned by an API call.
    /// </summary>
    public class ElementInfo
    {
        public ElementInfo()
        {
        }
        public ElementInfo(string elementId, ElementType elementType, string name, string comments = null)
        {
            this.ElementId = elementId;
            this.ElementType = elementType;
            this.Name = name;
            this.Comments = comments;
        }

        /// <summary>
        /// Only the first comment body is taken here. Editors differ: their OwnedComments holds all
        /// visible comments joined into one string.
        /// </summary>
        public static ElementInfo Create(INamedElement namedElement)
        {
            return new ElementInfo(namedElement.Id, namedElement.ElementType, namedElement.Name, namedElement.GetFirstCommentBody());
        }

        /// <summary>
        /// A user-defined comment.
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// The id of the element.
        /// </summary>
        public string ElementId { get; set; }

        /// <summary>
        /// The type of the element.
        /// </summary>
        public ElementType ElementType { get; set; }

        /// <summary>
        /// The name of the element.
        /// </summary>
        public string Name { get; set; }
    }

    public class MemberInfo
    {
        public string ElementId { get; set; }
        public ElementType ElementType { get; set; }
        public bool IsOwned { get; set; }
        public string Name { get; set; }
    }

    public abstract class ElementEditor
    {
        public ICollection<StereotypeInfo> ApplicableStereotypes { get; set; }
        public ICollection<string> AppliedStereotypes { get; set; }
        public string ElementId { get; set; }
        public ElementType ElementType { get; set; }
        public ModelKind ModelKind { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Holds all visible comment bodies joined by newlines. On update the whole text is written
        /// back as a single comment, so several comments collapse into one.
        /// </summary>
        public string OwnedComments { get; set; }
        public string OwnerId { get; set; }
        public ICollection<TaggedValueEditor> TaggedValues { get; set; }

        public string Title { get; set; }
    }

    public abstract class ClassifierEditor : ElementEditor
    {
        public ICollection<PropertyInfo> Attributes { get; set; }
        public bool IsAbstract { get; set; }
        public bool IsFinalSpecialization { get; set; }
        public bool IsLeaf { get; set; }
        public ICollection<OperationInfo> Operations { get; set; }
        public ICollection<RelationshipInfo> Relationships { get; set; }
        public VisibilityKind? Visibility { get; set; }
    }

    public class AssociationEndEditor : PropertyEditor
    {
        /// <summary>
        /// The other ends of the association to which this end belongs.
        /// </summary>
        public ICollection<ElementInfo> AssociationEnds { get; set; }
        /// <summary>
        /// Edits the association's model Name. ToEditorProperty reports a Name change on an
        /// association under this field, and ToCmlProperty maps this field back to "Name".
        /// </summary>
        public string AssociationName { get; set; }
        public bool IsNavigable { get; set; }
        public bool IsOwned { get; set; }
        public string TypeName { get; set; }
    }

    public class EnumerationLiteralInfo : MemberInfo
    {
        /// <summary>
        /// ElementType is set to EnumerationLiteral directly rather than read from the literal.
        /// Specification is null when the literal has none.
        /// </summary>
        public static EnumerationLiteralInfo Create(IEnumerationLiteral literal)
        {
            return new EnumerationLiteralInfo()
            {
                ElementId = literal.Id,
                ElementType = ElementType.EnumerationLiteral,
                Name = literal.Name,
                Specification = literal.Specification?.GetStringValue()
            };
        }
        public string Specification { get; set; }
    }

    public class PackageEditor : ElementEditor
    {
        public bool IsNamespaceRoot { get; set; }
        public VisibilityKind? Visibility { get; set; }
    }

    public class EnumerationLiteralEditor : ElementEditor
    {
        public string EnumerationId { get; set; }
        public ValueSpecificationEditor Specification { get; set; }
    }

    public class RelationshipInfoComparer : IComparer<RelationshipInfo>
    {
        /// <summary>
        /// The constructor is private, so this shared instance is the only one outside the class.
        /// </summary>
        public static RelationshipInfoComparer Instance = new RelationshipInfoComparer();

        private RelationshipInfoComparer() { }

        /// <summary>
        /// Nulls sort first: (null, item) gives -1, and (null, null) gives 0. When the element
        /// types compare equal, ties fall back to a case-insensitive ordinal comparison of supplier
        /// names, so "customer" sorts before "Order".
        /// </summary>
        public int Compare(RelationshipInfo x, RelationshipInfo y)
        {
            if (x == null && y == null)
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            int result = ElementTypeComparer.Instance.Compare(x.ElementType, y.ElementType);
            if (result != 0)
                return result;

            return StringComparer.OrdinalIgnoreCase.Compare(x.SupplierElementName, y.SupplierElementName);
        }
    }

    public class ValueSpecificationEditor
    {
        public ICollection<EnumerationLiteralInfo> EnumLiterals { get; set; }
        /// <summary>
        /// Assigns or gets the current string value.
        /// </summary>
        public string StringValue { get; set; }
        public bool ValueIsEnum { get; set; }
        public ValueSpecificationType ValueType { get; set; }
    }

    public class TaggedValueEditor : ValueSpecificationEditor
    {
        /// <summary>
        /// For tagged values, ToEditorProperty reports Specification changes under parent name
        /// "taggedValues" with field name "stringValue".
        /// </summary>
        public string DefinitionId { get; set; }
        public string Name { get; set; }
    }

    public class PropertyUpdate
    {
        /// <summary>
        /// Name, ParentName and Value parallel ElementPropertyInfo. ParentName names a nested
        /// object such as "defaultValue", and Name names the field inside it.
        /// </summary>
        public string ArrayMemberId { get; set; }
        public string Name { get; set; }
        public string ParentName { get; set; }
        public object Value { get; set; }
    }
}
