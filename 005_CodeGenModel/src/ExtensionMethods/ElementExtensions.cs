using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IElement"/> interface.
    /// </summary>
    public static class ElementExtensions
    {
        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="INamedElement"/>.
        /// </summary>
        public static bool IsNamedElement(this ElementType elementType)
        {
            // Each ElementType predicate below maps element kinds to a model interface by listing
            // them explicitly. Any kind not listed, including members added to ElementType later,
            // returns false until its case is added to every relevant switch.
            switch (elementType)
            {
                case ElementType.Association:
                case ElementType.Class:
                case ElementType.DataType:
                case ElementType.Enumeration:
                case ElementType.EnumerationLiteral:
                case ElementType.Interface:
                case ElementType.LiteralBoolean:
                case ElementType.LiteralInteger:
                case ElementType.LiteralNull:
                case ElementType.LiteralReal:
                case ElementType.LiteralString:
                case ElementType.LiteralUnlimitedNatural:
                case ElementType.Model:
                case ElementType.Operation:
                case ElementType.Package:
                case ElementType.Parameter:
                case ElementType.PrimitiveType:
                case ElementType.Profile:
                case ElementType.Property:                
                case ElementType.Stereotype:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="INamedElement"/>.
        /// </summary>
        public static bool IsNamedElement(this IElement element)
        {
            // A null element returns false instead of throwing. The same rule holds for every
            // IElement overload in this class.
            return element != null && element.ElementType.IsNamedElement();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ITypedElement"/>.
        /// </summary>
        public static bool IsTypedElement(this ElementType elementType)
        {
            // Literals count as typed elements along with Parameter and Property. Operation does
            // not.
            switch (elementType)
            {
                case ElementType.LiteralBoolean:
                case ElementType.LiteralInteger:
                case ElementType.LiteralNull:
                case ElementType.LiteralReal:
                case ElementType.LiteralString:
                case ElementType.LiteralUnlimitedNatural:
                case ElementType.Parameter:
                case ElementType.Property:                
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ITypedElement"/>.
        /// </summary>
        public static bool IsTypedElement(this IElement element)
        {
            return element != null && element.ElementType.IsTypedElement();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IValueSpecification"/>.
        /// </summary>
        public static bool IsValueSpecification(this ElementType elementType)
        {
            // The six literal kinds are the only value specifications. This set matches
            // IsLiteralSpecification, and the two must be kept in step.
            switch (elementType)
            {
                case ElementType.LiteralBoolean:
                case ElementType.LiteralInteger:
                case ElementType.LiteralNull:
                case ElementType.LiteralReal:
                case ElementType.LiteralString:
                case ElementType.LiteralUnlimitedNatural:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IValueSpecification"/>.
        /// </summary>
        public static bool IsValueSpecification(this IElement element)
        {
            return element != null && element.ElementType.IsValueSpecification();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IPackageableElement"/>.
        /// </summary>
        public static bool IsPackageableElement(this ElementType elementType)
        {
            // Model and Profile count as packageable elements because they are packages. Features,
            // parameters and literals do not.
            switch (elementType)
            {
                case ElementType.Association:
                case ElementType.Class:
                case ElementType.DataType:
                case ElementType.Enumeration:
                case ElementType.Interface:
                case ElementType.Model:
                case ElementType.Package:
                case ElementType.Profile:
                case ElementType.PrimitiveType:
                case ElementType.Stereotype:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IPackageableElement"/>.
        /// </summary>
        public static bool IsPackageableElement(this IElement element)
        {
            return element != null && element.ElementType.IsPackageableElement();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IType"/>.
        /// </summary>
        public static bool IsType(this ElementType elementType)
        {
            // Type and classifier cover the same kinds. Model, Package and Profile are packageable
            // but are not types.
            switch (elementType)
            {
                case ElementType.Association:
                case ElementType.Class:
                case ElementType.DataType:
                case ElementType.Enumeration:
                case ElementType.Interface:
                case ElementType.PrimitiveType:
                case ElementType.Stereotype:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IType"/>.
        /// </summary>
        public static bool IsType(this IElement element)
        {
            return element != null && element.ElementType.IsType();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IRedefinableElement"/>.
        /// </summary>
        public static bool IsRedefinableElement(this ElementType elementType)
        {
            // Redefinable elements are the classifiers plus Operation and Property. Parameter is
            // excluded.
            switch (elementType)
            {
                case ElementType.Association:
                case ElementType.Class:
                case ElementType.DataType:
                case ElementType.Enumeration:
                case ElementType.Interface:
                case ElementType.Operation:
                case ElementType.PrimitiveType:
                case ElementType.Property:
                case ElementType.Stereotype:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IRedefinableElement"/>.
        /// </summary>
        public static bool IsRedefinableElement(this IElement element)
        {
            return element != null && element.ElementType.IsRedefinableElement();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IClassifier"/>.
        /// </summary>
        public static bool IsClassifier(this ElementType elementType)
        {
            // Association is a classifier here, but it is not a membered classifier (see
            // IsMemberedClassifier).
            switch (elementType)
            {
                case ElementType.Association:
                case ElementType.Class:
                case ElementType.DataType:
                case ElementType.Enumeration:
                case ElementType.Interface:
                case ElementType.PrimitiveType:
                case ElementType.Stereotype:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IClassifier"/>.
        /// </summary>
        public static bool IsClassifier(this IElement element)
        {
            return element != null && element.ElementType.IsClassifier();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IStructuredClassifier"/>.
        /// </summary>
        public static bool IsStructuredClassifier(this ElementType elementType)
        {
            // Stereotype is listed wherever Class is, because a stereotype is treated as a class.
            switch (elementType)
            {
                case ElementType.Class:
                case ElementType.Stereotype:
                    return true;                
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IStructuredClassifier"/>.
        /// </summary>
        public static bool IsStructuredClassifier(this IElement element)
        {
            return element != null && element.ElementType.IsStructuredClassifier();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IMultiplicityElement"/>.
        /// </summary>
        public static bool IsMultiplicityElement(this ElementType elementType)
        {
            // Only parameters and properties carry multiplicity. Literals are typed but have no
            // multiplicity.
            switch (elementType)
            {
                case ElementType.Parameter:
                case ElementType.Property:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IMultiplicityElement"/>.
        /// </summary>
        public static bool IsMultiplicityElement(this IElement element)
        {
            return element != null && element.ElementType.IsMultiplicityElement();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IOrderedElement"/>.
        /// </summary>
        public static bool IsOrderedElement(this ElementType elementType)
        {
            // Enumeration literals, operations, parameters and properties are ordered. Classifiers
            // are not.
            switch (elementType)
            {
                case ElementType.EnumerationLiteral:
                case ElementType.Operation:
                case ElementType.Parameter:
                case ElementType.Property:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IOrderedElement"/>.
        /// </summary>
        public static bool IsOrderedElement(this IElement element)
        {
            return element != null && element.ElementType.IsOrderedElement();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IFeature"/>.
        /// </summary>
        public static bool IsFeature(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Operation:
                case ElementType.Property:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IFeature"/>.
        /// </summary>
        public static bool IsFeature(this IElement element)
        {
            return element != null && element.ElementType.IsFeature();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IStructuralFeature"/>.
        /// </summary>
        public static bool IsStructuralFeature(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Property:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IStructuralFeature"/>.
        /// </summary>
        public static bool IsStructuralFeature(this IElement element)
        {
            return element != null && element.ElementType.IsStructuralFeature();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IMemberedClassifier"/>.
        /// </summary>
        public static bool IsMemberedClassifier(this ElementType elementType)
        {
            // This is the classifier set minus Association.
            switch (elementType)
            {
                case ElementType.Class:
                case ElementType.DataType:
                case ElementType.Enumeration:
                case ElementType.Interface:
                case ElementType.PrimitiveType:
                case ElementType.Stereotype:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IMemberedClassifier"/>.
        /// </summary>
        public static bool IsMemberedClassifier(this IElement element)
        {
            return element != null && element.ElementType.IsMemberedClassifier();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IBehavioredClassifier"/>.
        /// </summary>
        public static bool IsBehavioredClassifier(this ElementType elementType)
        {
            // This matches IsStructuredClassifier and IsClass. Only Class and Stereotype carry
            // interface realizations, which GetSuperTypes relies on.
            switch (elementType)
            {
                case ElementType.Class:
                case ElementType.Stereotype:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IBehavioredClassifier"/>.
        /// </summary>
        public static bool IsBehavioredClassifier(this IElement element)
        {
            return element != null && element.ElementType.IsBehavioredClassifier();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IClass"/>.
        /// </summary>
        public static bool IsClass(this ElementType elementType)
        {
            // Stereotype returns true here, so check IsStereotype first when the two must be told
            // apart.
            switch (elementType)
            {
                case ElementType.Class:
                case ElementType.Stereotype:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IClass"/>.
        /// </summary>
        public static bool IsClass(this IElement element)
        {
            return element != null && element.ElementType.IsClass();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IStereotype"/>.
        /// </summary>
        public static bool IsStereotype(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Stereotype:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IStereotype"/>.
        /// </summary>
        public static bool IsStereotype(this IElement element)
        {
            return element != null && element.ElementType.IsStereotype();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IRelationship"/>.
        /// </summary>
        public static bool IsRelationship(this ElementType elementType)
        {
            // Association is a relationship but is not directed (see IsDirectedRelationship).
            switch (elementType)
            {
                case ElementType.Association:
                case ElementType.Generalization:
                case ElementType.InterfaceRealization:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IRelationship"/>.
        /// </summary>
        public static bool IsRelationship(this IElement element)
        {
            return element != null && element.ElementType.IsRelationship();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IProperty"/>.
        /// </summary>
        public static bool IsProperty(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Property:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IProperty"/>.
        /// </summary>
        public static bool IsProperty(this IElement element)
        {
            return element != null && element.ElementType.IsProperty();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IPackage"/>.
        /// </summary>
        public static bool IsPackage(this ElementType elementType)
        {
            // Model and Profile are packages, so GetParentPackageOrSelf can stop at a model or a
            // profile.
            switch (elementType)
            {
                case ElementType.Model:
                case ElementType.Profile:
                case ElementType.Package:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IPackage"/>.
        /// </summary>
        public static bool IsPackage(this IElement element)
        {
            return element != null && element.ElementType.IsPackage();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IProfile"/>.
        /// </summary>
        public static bool IsProfile(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Profile:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IProfile"/>.
        /// </summary>
        public static bool IsProfile(this IElement element)
        {
            return element != null && element.ElementType.IsProfile();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IDataType"/>.
        /// </summary>
        public static bool IsDataType(this ElementType elementType)
        {
            // Enumeration and PrimitiveType are data types, so checks for specific kinds must come
            // before IsDataType.
            switch (elementType)
            {
                case ElementType.Enumeration:
                case ElementType.PrimitiveType:
                case ElementType.DataType:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IDataType"/>.
        /// </summary>
        public static bool IsDataType(this IElement element)
        {
            return element != null && element.ElementType.IsDataType();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IPrimitiveType"/>.
        /// </summary>
        public static bool IsPrimitiveType(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.PrimitiveType:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IPrimitiveType"/>.
        /// </summary>
        public static bool IsPrimitiveType(this IElement element)
        {
            return element != null && element.ElementType.IsPrimitiveType();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IParameter"/>.
        /// </summary>
        public static bool IsParameter(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Parameter:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IParameter"/>.
        /// </summary>
        public static bool IsParameter(this IElement element)
        {
            return element != null && element.ElementType.IsParameter();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IBehavioralFeature"/>.
        /// </summary>
        public static bool IsBehavioralFeature(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Operation:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IBehavioralFeature"/>.
        /// </summary>
        public static bool IsBehavioralFeature(this IElement element)
        {
            return element != null && element.ElementType.IsBehavioralFeature();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IOperation"/>.
        /// </summary>
        public static bool IsOperation(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Operation:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IOperation"/>.
        /// </summary>
        public static bool IsOperation(this IElement element)
        {
            return element != null && element.ElementType.IsOperation();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IModel"/>.
        /// </summary>
        public static bool IsModel(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Model:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IModel"/>.
        /// </summary>
        public static bool IsModel(this IElement element)
        {
            return element != null && element.ElementType.IsModel();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralSpecification"/>.
        /// </summary>
        public static bool IsLiteralSpecification(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.LiteralBoolean:
                case ElementType.LiteralInteger:
                case ElementType.LiteralNull:
                case ElementType.LiteralReal:
                case ElementType.LiteralString:
                case ElementType.LiteralUnlimitedNatural:
                    return true;
            }
            return false;        
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralSpecification"/>.
        /// </summary>
        public static bool IsLiteralSpecification(this IElement element)
        {
            return element != null && element.ElementType.IsLiteralSpecification();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralUnlimitedNatural"/>.
        /// </summary>
        public static bool IsLiteralUnlimitedNatural(this ElementType elementType)
        {
            switch (elementType)
            {           
                case ElementType.LiteralUnlimitedNatural:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralUnlimitedNatural"/>.
        /// </summary>
        public static bool IsLiteralUnlimitedNatural(this IElement element)
        {
            return element != null && element.ElementType.IsLiteralUnlimitedNatural();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralString"/>.
        /// </summary>
        public static bool IsLiteralString(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.LiteralString:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralString"/>.
        /// </summary>
        public static bool IsLiteralString(this IElement element)
        {
            return element != null && element.ElementType.IsLiteralString();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralReal"/>.
        /// </summary>
        public static bool IsLiteralReal(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.LiteralReal:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralReal"/>.
        /// </summary>
        public static bool IsLiteralReal(this IElement element)
        {
            return element != null && element.ElementType.IsLiteralReal();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralNull"/>.
        /// </summary>
        public static bool IsLiteralNull(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.LiteralNull:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralNull"/>.
        /// </summary>
        public static bool IsLiteralNull(this IElement element)
        {
            return element != null && element.ElementType.IsLiteralNull();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralInteger"/>.
        /// </summary>
        public static bool IsLiteralInteger(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.LiteralInteger:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralInteger"/>.
        /// </summary>
        public static bool IsLiteralInteger(this IElement element)
        {
            return element != null && element.ElementType.IsLiteralInteger();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralBoolean"/>.
        /// </summary>
        public static bool IsLiteralBoolean(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.LiteralBoolean:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="ILiteralBoolean"/>.
        /// </summary>
        public static bool IsLiteralBoolean(this IElement element)
        {
            return element != null && element.ElementType.IsLiteralBoolean();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IDirectedRelationship"/>.
        /// </summary>
        public static bool IsDirectedRelationship(this ElementType elementType)
        {
            // Generalization and InterfaceRealization are the directed relationships. Association
            // is not.
            switch (elementType)
            {
                case ElementType.Generalization:
                case ElementType.InterfaceRealization:
                    return true;
            }
            return false;         
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IDirectedRelationship"/>.
        /// </summary>
        public static bool IsDirectedRelationship(this IElement element)
        {
            return element != null && element.ElementType.IsDirectedRelationship();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IInterfaceRealization"/>.
        /// </summary>
        public static bool IsInterfaceRealization(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.InterfaceRealization:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IInterfaceRealization"/>.
        /// </summary>
        public static bool IsInterfaceRealization(this IElement element)
        {
            return element != null && element.ElementType.IsInterfaceRealization();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IInterface"/>.
        /// </summary>
        public static bool IsInterface(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Interface:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IInterface"/>.
        /// </summary>
        public static bool IsInterface(this IElement element)
        {
            return element != null && element.ElementType.IsInterface();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IGeneralization"/>.
        /// </summary>
        public static bool IsGeneralization(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Generalization:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IGeneralization"/>.
        /// </summary>
        public static bool IsGeneralization(this IElement element)
        {
            return element != null && element.ElementType.IsGeneralization();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IEnumerationLiteral"/>.
        /// </summary>
        public static bool IsEnumerationLiteral(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.EnumerationLiteral:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IEnumerationLiteral"/>.
        /// </summary>
        public static bool IsEnumerationLiteral(this IElement element)
        {
            return element != null && element.ElementType.IsEnumerationLiteral();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IEnumeration"/>.
        /// </summary>
        public static bool IsEnumeration(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Enumeration:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IEnumeration"/>.
        /// </summary>
        public static bool IsEnumeration(this IElement element)
        {
            return element != null && element.ElementType.IsEnumeration();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IComment"/>.
        /// </summary>
        public static bool IsComment(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Comment:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IComment"/>.
        /// </summary>
        public static bool IsComment(this IElement element)
        {
            return element != null && element.ElementType.IsComment();
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IAssociation"/>.
        /// </summary>
        public static bool IsAssociation(this ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Association:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating if the specified element is a <see cref="IAssociation"/>.
        /// </summary>
        public static bool IsAssociation(this IElement element)
        {
            return element != null && element.ElementType.IsAssociation();
        }

        /// <summary>
        /// Filters a sequence of elements based on a specified visibility test.
        /// </summary>
        /// <param name="elements">The sequence of elements to filter.</param>
        /// <param name="checkOwners">true to check namespace visibility; false to skip namespace visibility check and test element visibility only. Default = true.</param>
        /// <returns>An <see cref="IEnumerable{IElement}"/> that contains elements from the input sequence that have the <see cref="IElement.IsVisible(bool)"/> property set to true.</returns>
        public static IEnumerable<TElement> WhereIsVisible<TElement>(this IEnumerable<TElement> elements, bool checkOwners = true) where TElement : IElement
        {
            // This is an iterator, so a null sequence produces an empty result when enumerated
            // instead of throwing.
            if (elements == null)
            {                
                yield break;
            }
            
            // checkOwners is passed through unchanged. With false, an element hidden only through
            // its namespace is still returned.
            foreach (var element in elements.Where(e => e.IsVisible(checkOwners)))
            {
                yield return element;
            }
        }

        /// <summary>
        /// Gets the visible stereotypes that are applied to the specified element.
        /// </summary>
        public static IEnumerable<IStereotype> GetAppliedStereotypes(this IElement element)
        {
            // This is not an iterator, so a null element throws here at the call. A null
            // AppliedStereotypes gives an empty sequence.
            return element.AppliedStereotypes.WhereIsVisible();
        }

        /// <summary>
        /// Returns the specified element as a <typeparamref name="TElement"/>, or null if it is not one.
        /// </summary>
        public static TElement As<TElement>(this IElement element) where TElement : class, IElement
        {
            // This returns null both for a null element and for an element of another type. It
            // never throws.
            return element as TElement;
        }

        /// <summary>
        /// Gets the body text of the first comment that is owned by the specified element.
        /// </summary>
        public static string GetFirstCommentBody(this IElement element)
        {
            // Null and empty comment collections both give null, which is different from an
            // existing comment whose body is empty.
            if (element.OwnedComments == null || element.OwnedComments.Count == 0) return null;
            // This depends on the collection's order. Only the first comment is read and the
            // others are ignored.
            return element.OwnedComments.First().Body;
        }

        /// <summary>
        /// Gets the model that is the parent of the specified element, or the specified element itself if it is a model.
        /// </summary>
        public static IModel GetParentModelOrSelf(this IElement element)
        {
            // This walks up the Owner chain starting with the element itself. A null element
            // returns null.
            var current = element;
            do
            {
                // The cast assumes that an element reporting ElementType.Model implements IModel.
                // A null current casts to null.
                if (current == null || current.IsModel()) return (IModel)current;                
                current = current.Owner;
            }
            while (current != null);
            // This is reached when the owner chain ends without a model.
            return null;
        }

        /// <summary>
        /// Gets the package that is the parent of the specified element, or the specified element itself if it is a package.
        /// </summary>
        public static IPackage GetParentPackageOrSelf(this IElement element)
        {
            var current = element;
            do
            {
                // Model and Profile also satisfy IsPackage, so the nearest one of the three is
                // returned.
                if (current == null || current.IsPackage()) return (IPackage)current;
                current = current.Owner;
            }
            while (current != null);
            return null;
        }

        /// <summary>
        /// Gets the profile that is the parent of the specified element, or the specified element itself if it is a profile.
        /// </summary>
        public static IProfile GetParentProfileOrSelf(this IElement element)
        {
            var current = element;
            do
            {
                // Profiles nested inside other profiles are not looked past. The innermost
                // profile, or the element itself, wins.
                if (current == null || current.IsProfile()) return (IProfile)current;
                current = current.Owner;
            }
            while (current != null);
            return null;
        }
    }
}
