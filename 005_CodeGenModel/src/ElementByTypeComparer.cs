using System;
using System.Collections.Generic;

namespace CodeGen.Model
{
    /// <summary>
    /// Compares IElements by ElementType. Use this comparer for example when ordering a list of elements. 
    /// For instance, to list all interfaces before classes.
    /// </summary>
    public class ElementByTypeComparer : IComparer<IElement>
    {
        public int Compare(IElement x, IElement y)
        {
            // Nulls sort before any element, and two nulls compare equal.
            if (x == null && y == null)
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            return ElementTypeComparer.Instance.Compare(x.ElementType, y.ElementType);
        }
    }

    /// <summary>
    /// Compares element types based on relative 'ranking'. For instance, ElementType.Model 
    /// is 'smaller' than ElementType.Profile, because it's defined before it in the _ranking array.
    /// </summary>
    public class ElementTypeComparer : IComparer<ElementType>
    {
        /// <summary>
        /// The constructor is private, so callers go through this shared instance.
        /// </summary>
        public static ElementTypeComparer Instance = new ElementTypeComparer();

        private readonly ElementType[] _ranking;
        private ElementTypeComparer()
        {
            _ranking = new[]
            {
                ElementType.Model,
                ElementType.Package,
                ElementType.Profile,
                ElementType.PrimitiveType,
                ElementType.DataType,
                ElementType.Enumeration,
                ElementType.Interface,
                ElementType.Class,
                ElementType.Stereotype,
                ElementType.Generalization,
                ElementType.InterfaceRealization,
                ElementType.Association
            };
        }
        public int Compare(ElementType x, ElementType y)
        {
            int indexX = Array.IndexOf(_ranking, x);
            int indexY = Array.IndexOf(_ranking, y);
            // Types absent from the ranking fall back to numeric enum order among themselves.
            if (indexX == -1 && indexY == -1)
                return x.CompareTo(y); // Use regular numeric ranking
            // An unranked type sorts before every ranked one, even before ElementType.Model.
            if (indexX == -1)
                return -1;
            if (indexY == -1)
                return 1;
            // Both types are ranked, so array position decides. For example, Interface (index 6)
            // comes before Class (index 7).
            return indexX.CompareTo(indexY);

        }
    }
}
