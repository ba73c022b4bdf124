/*
 * Builds ordered lists of TypeInfo entries from model types, and single entries for one type.
 * BuildTypeInfoList drops UnlimitedNatural, association types and anything the optional predicate
 * rejects, then sorts primitives first. It inserts a divider where primitives give way to other
 * types and adds a placeholder when nothing remains. Both of these entries carry
 * DisplayValueConstants.IGNORE_VALUE as their id.
 */
using CodeGen.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Modeler.Api.Model
{
    public static class TypeInfoBuilder
    {
        /// <summary>
        /// Orders nulls last and primitive types before all others, and breaks ties within each
        /// group with NamedElementComparer.
        /// </summary>
        private class TypeComparer : IComparer<IType>
        {
            public static readonly TypeComparer Instance = new TypeComparer();

            private TypeComparer() { }

            public int Compare(IType x, IType y)
            {
                if (x == null)
                {
                    return y == null ? 0 : 1;
                }
                if (y == null)
                {
                    return -1;
                }
                if (x.ElementType == ElementType.PrimitiveType)
                {
                    if (y.ElementType == ElementType.PrimitiveType)
                    {
                        return NamedElementComparer.Instance.Compare(x, y);
                    }
                    return -1;
                }
                if (y.ElementType == ElementType.PrimitiveType)
                {
                    return 1;
                }
                // Not primitive: compare on name.
                return NamedElementComparer.Instance.Compare(x, y);
            }
        }

        private static bool IsValidType<TType>(TType type, Func<TType,bool> predicate) where TType : IType
        {
            // UnlimitedNatural is matched by its fixed id and never listed, and a given predicate
            // can only narrow the result further.
            return type.Id != Primitives.PRIMITIVE_UNLIMITEDNATURAL_ID && !type.IsAssociation() && (predicate == null || predicate(type));
        }

        public static IList<TypeInfo> BuildTypeInfoList<TType>(IEnumerable<TType> types, Func<TType, bool> predicate = null) where TType : IType
        {
            var typeInfos = new List<TypeInfo>();
            var wasLastTypePrimitive = false;
            foreach (var eachType in types.Where(t => IsValidType(t,predicate)).OrderBy(t => t, TypeComparer.Instance))
            {
                // A divider goes in wherever a primitive is followed by a non-primitive. With two
                // primitives and two classes, the list holds the two primitives, one divider and
                // then the two classes, and with no primitives no divider appears.
                if(wasLastTypePrimitive && !eachType.IsPrimitiveType())
                {
                    // A display divider...
                    typeInfos.Add(new TypeInfo()
                    {
                        ElementId = DisplayValueConstants.IGNORE_VALUE,
                        Name = "----------------------------------------",
                    });
                }
                typeInfos.Add(BuildTypeInfo(eachType, true));
                wasLastTypePrimitive = eachType.IsPrimitiveType();
            }
            // The placeholder means the returned list is never empty.
            if (typeInfos.Count == 0)
            {
                typeInfos.Add(new TypeInfo()
                {
                    ElementId = DisplayValueConstants.IGNORE_VALUE,
                    Name = "No types available"
                });
            }
            return typeInfos;
        }

        public static TypeInfo BuildTypeInfo(IType type, bool includeNamespaceName = false)
        {
            string nsName = null;
            if (includeNamespaceName)
            {
                var package = type.GetPackage();
                // Types in a model that is not a reference get no label and show their bare name,
                // while types in a referenced model or any other package get one.
                if (package != null && !(package.IsModel() && !((IModel)package).IsReference))
                {
                    var profile = package.GetParentProfileOrSelf();
                    // A type within a profile is labelled with the profile's name. Otherwise the
                    // label is its namespace name built with ".", for example "Customer
                    // (Sales.Orders)".
                    nsName = profile == null ? type.GetNamespaceName(".") : profile.Name;
                }
            }

            return new TypeInfo()
            {
                ElementId = type.Id,
                Name = nsName == null ? type.Name : $"{type.Name} ({nsName})",
                PackageName = nsName,
            };
        }
    }
}
