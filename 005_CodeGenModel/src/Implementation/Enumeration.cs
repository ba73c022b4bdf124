/*
 * An enumeration classifier holding literals, attributes, operations and generalizations. Its
 * navigation, naming and inheritance queries are not stored; each passes this enumeration to a
 * static helper in MemberedClassifierExtensions, ClassifierExtensions or
 * PackageableElementExtensions, so their results follow the current owner chain and
 * generalizations.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace CodeGen.Model
{
    [DebuggerDisplay("Enumeration {Name}")]
    internal class Enumeration : Element, IEnumeration
    {
        public Enumeration(IElement owner)
            : base(owner) { }

        public override ElementType ElementType => ElementType.Enumeration;

        public IType BaseType { get; set; }
        public ICollection<IGeneralization> Generalizations { get; set; }
        public bool IsAbstract { get; set; }
        public bool IsDeprecated { get; set; }
        public bool IsFinalSpecialization { get; set; }
        public bool IsInferred { get; set; }
        public bool IsLeaf { get; set; }
        public string Name { get; set; }
        public ICollection<IProperty> OwnedAttributes { get; set; }
        /// <summary>
        /// May be null; Document.InsertOwnedLiteral creates the collection on first insert and
        /// registers each literal with the document index.
        /// </summary>
        public ICollection<IEnumerationLiteral> OwnedLiterals { get; set; }
        public ICollection<IOperation> OwnedOperations { get; set; }
       
        /// <summary>
        /// Read-only and computed on every access from the element itself, so moving the
        /// enumeration with Document.MovePackagedElement changes the result without further
        /// updates.
        /// </summary>
        public IPackage Package
        {
            get { return PackageableElementExtensions.GetPackage(this); }
        }

        public VisibilityKind? Visibility { get; set; }
             
        /// <summary>
        /// Attribute and operation queries go to MemberedClassifierExtensions, and the parent and
        /// specialization queries below go to ClassifierExtensions.
        /// </summary>
        public IEnumerable<IProperty> GetAllAttributes()
        {
            return MemberedClassifierExtensions.GetAllAttributes(this);
        }

        public IEnumerable<IOperation> GetAllOperations()
        {
            return MemberedClassifierExtensions.GetAllOperations(this);
        }
         
        /// <summary>
        /// The GetAll variants call separate helper methods from GetParents and GetSpecializations,
        /// so the two may return different sets.
        /// </summary>
        public IEnumerable<IClassifier> GetAllParents()
        {
            return ClassifierExtensions.GetAllParents(this);
        }

        public IEnumerable<IClassifier> GetAllSpecializations()
        {
            return ClassifierExtensions.GetAllSpecializations(this);
        }

        public IGeneralization GetFirstGeneralization()
        {
            return ClassifierExtensions.GetFirstGeneralization(this);
        }
        public IClassifier GetFirstParent()
        {
            return ClassifierExtensions.GetFirstParent(this);
        }

        public string GetNamespaceName(string separator)
        {
            return PackageableElementExtensions.GetNamespaceName(this, separator);
        }
        
        public IEnumerable<IPackage> GetNestingPackages()
        {
            return PackageableElementExtensions.GetNestingPackages(this, skipFirst: true); // Skip Model package.
        }

        public IEnumerable<IClassifier> GetParents()
        {
            return ClassifierExtensions.GetParents(this);
        }

        public string GetQualifiedName(string separator)
        {
            return PackageableElementExtensions.GetQualifiedName(this, separator);
        }

        public IEnumerable<IClassifier> GetSpecializations()
        {
            return ClassifierExtensions.GetSpecializations(this);
        }

        public IEnumerable<IClassifier> GetSuperTypes()
        {
            return ClassifierExtensions.GetSuperTypes(this);
        }
    }
}
