/*
 * Implements the model's class, association and stereotype elements, plus two plain value holders
 * for stereotype extensions and tagged values. Class, Association and Stereotype derive from
 * Element, which supplies the id, owner, comments, applied stereotypes, tagged values and
 * visibility based on deletion marks. Each adds settable properties and hands its query methods to
 * the static extension classes, passing itself. The ElementType each reports is what the converter
 * switches on before casting to the interface. Only Association overrides visibility, so that it
 * disappears when an end loses its type.
 */
using System.Diagnostics;
using System.Linq;

namespace CodeGen.Model
{
    /// <summary>
    /// The debugger shows the element kind and its name in place of the type name.
    /// </summary>
    [DebuggerDisplay("Class {Name}")]
    internal class Class
        : Element, IClass
    {
        /// <summary>
        /// The owner given here is kept by Element and can be replaced later through SetOwner.
        /// </summary>
        public Class(IElement owner) : base(owner)
        {
        }

        /// <summary>
        /// The converter switches on this value and then casts to IClass, so it must match the
        /// interface this class implements.
        /// </summary>
        public override ElementType ElementType => ElementType.Class;

        /// <summary>
        /// Unlike the collections that Element initialises, the collections declared here stay null
        /// until set, so readers must handle null, as the converter does with the null-conditional
        /// operator.
        /// </summary>
        public System.Collections.Generic.ICollection<IGeneralization> Generalizations { get; set; }

        public System.Collections.Generic.ICollection<IInterfaceRealization> InterfaceRealizations { get; set; }

        public bool IsAbstract { get; set; }

        public bool IsActive { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsFinalSpecialization { get; set; }

        public bool IsInferred { get; set; }

        public bool IsLeaf { get; set; }

        public string Name { get; set; }

        public System.Collections.Generic.ICollection<IProperty> OwnedAttributes { get; set; }

        public System.Collections.Generic.ICollection<IOperation> OwnedOperations { get; set; }

        /// <summary>
        /// Worked out by GetPackage on each read rather than stored in a field.
        /// </summary>
        public IPackage Package => this.GetPackage();

        public VisibilityKind? Visibility { get; set; }

        /// <summary>
        /// These query methods hold no logic of their own; each passes this to a static extension
        /// class, so any change in behaviour belongs there.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IProperty> GetAllAttributes() => MemberedClassifierExtensions.GetAllAttributes(this);

        public System.Collections.Generic.IEnumerable<IOperation> GetAllOperations() => MemberedClassifierExtensions.GetAllOperations(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllParents() => ClassifierExtensions.GetAllParents(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllSpecializations() => ClassifierExtensions.GetAllSpecializations(this);

        public IGeneralization GetFirstGeneralization() => ClassifierExtensions.GetFirstGeneralization(this);

        public IClassifier GetFirstParent() => ClassifierExtensions.GetFirstParent(this);

        public string GetNamespaceName(string separator) => PackageableElementExtensions.GetNamespaceName(this, separator);

        /// <summary>
        /// Passes true as the second argument, as Association and Stereotype do too.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IPackage> GetNestingPackages() => PackageableElementExtensions.GetNestingPackages(this, true);

        public System.Collections.Generic.IEnumerable<IClassifier> GetParents() => ClassifierExtensions.GetParents(this);

        public string GetQualifiedName(string separator) => PackageableElementExtensions.GetQualifiedName(this, separator);

        public System.Collections.Generic.IEnumerable<IClassifier> GetSpecializations() => ClassifierExtensions.GetSpecializations(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetSuperTypes() => ClassifierExtensions.GetSuperTypes(this);
    }

    [DebuggerDisplay("Association {Name}")]
    internal class Association
        : Element, IAssociation
    {
        public Association(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.Association;

        public System.Collections.Generic.ICollection<IGeneralization> Generalizations { get; set; }

        public bool IsAbstract { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsFinalSpecialization { get; set; }

        public bool IsInferred { get; set; }

        public bool IsLeaf { get; set; }

        /// <summary>
        /// Holds every end of the association, while OwnedEnds holds only the ends the association
        /// owns itself; the converter writes the first as ids and embeds the second in full.
        /// </summary>
        public System.Collections.Generic.ICollection<IProperty> MemberEnds { get; set; }

        public string Name { get; set; }

        public System.Collections.Generic.ICollection<IProperty> OwnedEnds { get; set; }

        public IPackage Package => this.GetPackage();

        public VisibilityKind? Visibility { get; set; }

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllParents() => ClassifierExtensions.GetAllParents(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllSpecializations() => ClassifierExtensions.GetAllSpecializations(this);

        public IGeneralization GetFirstGeneralization() => ClassifierExtensions.GetFirstGeneralization(this);

        public IClassifier GetFirstParent() => ClassifierExtensions.GetFirstParent(this);

        public string GetNamespaceName(string separator) => PackageableElementExtensions.GetNamespaceName(this, separator);

        public System.Collections.Generic.IEnumerable<IPackage> GetNestingPackages() => PackageableElementExtensions.GetNestingPackages(this, true);

        public System.Collections.Generic.IEnumerable<IClassifier> GetParents() => ClassifierExtensions.GetParents(this);

        public string GetQualifiedName(string separator) => PackageableElementExtensions.GetQualifiedName(this, separator);

        public System.Collections.Generic.IEnumerable<IClassifier> GetSpecializations() => ClassifierExtensions.GetSpecializations(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetSuperTypes() => ClassifierExtensions.GetSuperTypes(this);

        /// <summary>
        /// An association is visible only if every member end has a visible type. The ends' own visibility is not
        /// checked here, because <see cref="Property.IsVisible"/> of an end checks its association.
        /// </summary>
        public override bool IsVisible(bool checkOwners = true)
        {
            // A null end list makes the association invisible, while an empty one passes All and
            // leaves it visible. With two ends where one end's type is deleted, the association is
            // hidden.
            return base.IsVisible(checkOwners) && this.MemberEnds != null && this.MemberEnds.All(end => end.HasVisibleType());
        }
    }

    [DebuggerDisplay("Stereotype {Name}")]
    internal class Stereotype
        : Element, IStereotype
    {
        public Stereotype(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.Stereotype;

        /// <summary>
        /// May be null; ExtendsElementType and GetMetaClassesExtendedByParents test for null before
        /// reading it.
        /// </summary>
        public System.Collections.Generic.ICollection<IStereotypeExtension> Extends { get; set; }

        public System.Collections.Generic.ICollection<IGeneralization> Generalizations { get; set; }

        public System.Collections.Generic.ICollection<IInterfaceRealization> InterfaceRealizations { get; set; }

        public bool IsAbstract { get; set; }

        public bool IsActive { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsFinalSpecialization { get; set; }

        public bool IsInferred { get; set; }

        public bool IsLeaf { get; set; }

        public string Name { get; set; }

        public System.Collections.Generic.ICollection<IProperty> OwnedAttributes { get; set; }

        public System.Collections.Generic.ICollection<IOperation> OwnedOperations { get; set; }

        public IPackage Package => this.GetPackage();

        /// <summary>
        /// Kept apart from Name and copied to the data form alongside it.
        /// </summary>
        public string SafeName { get; set; }

        public VisibilityKind? Visibility { get; set; }

        public System.Collections.Generic.IEnumerable<IProperty> GetAllAttributes() => MemberedClassifierExtensions.GetAllAttributes(this);

        public System.Collections.Generic.IEnumerable<IOperation> GetAllOperations() => MemberedClassifierExtensions.GetAllOperations(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllParents() => ClassifierExtensions.GetAllParents(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllSpecializations() => ClassifierExtensions.GetAllSpecializations(this);

        public IGeneralization GetFirstGeneralization() => ClassifierExtensions.GetFirstGeneralization(this);

        public IClassifier GetFirstParent() => ClassifierExtensions.GetFirstParent(this);

        public string GetNamespaceName(string separator) => PackageableElementExtensions.GetNamespaceName(this, separator);

        public System.Collections.Generic.IEnumerable<IPackage> GetNestingPackages() => PackageableElementExtensions.GetNestingPackages(this, true);

        public System.Collections.Generic.IEnumerable<IClassifier> GetParents() => ClassifierExtensions.GetParents(this);

        public string GetQualifiedName(string separator) => PackageableElementExtensions.GetQualifiedName(this, separator);

        public System.Collections.Generic.IEnumerable<IClassifier> GetSpecializations() => ClassifierExtensions.GetSpecializations(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetSuperTypes() => ClassifierExtensions.GetSuperTypes(this);
    }

    /// <summary>
    /// This is not an Element, so it has no id, owner or deletion marks, and it is written out
    /// whenever its stereotype is.
    /// </summary>
    [DebuggerDisplay("StereotypeExtension {MetaClass}")]
    internal class StereotypeExtension
        : IStereotypeExtension
    {
        public bool IsRequired { get; set; }

        /// <summary>
        /// The element type the stereotype can be applied to; StereotypeExtensions compares this
        /// value with a requested element type.
        /// </summary>
        public ElementType MetaClass { get; set; }
    }

    /// <summary>
    /// The null-conditional operator keeps the debugger display working while no definition is set.
    /// </summary>
    [DebuggerDisplay("TaggedValueSpecification {Definition?.Name}")]
    internal class TaggedValueSpecification
        : ITaggedValueSpecification
    {
        /// <summary>
        /// The stereotype property that declares the tag; the converter drops the whole tagged
        /// value when this is null or not visible.
        /// </summary>
        public IProperty Definition { get; set; }

        /// <summary>
        /// The value itself; it may be null, and the converter then writes null.
        /// </summary>
        public IValueSpecification Specification { get; set; }
    }
}
