/*
 * Orders named elements by Name with an ordinal, case-insensitive comparison, so "alpha" sorts
 * before "Beta". The two comparers differ only for null elements: the shared non-generic instance
 * puts nulls first, and the generic one puts them last.
 */
using System;
using System.Collections.Generic;

namespace CodeGen.Model
{
    public class NamedElementComparer : IComparer<INamedElement>
    {
        /// <summary>
        /// The constructor is private, so this shared instance is the only one.
        /// </summary>
        public static NamedElementComparer Instance = new NamedElementComparer();

        private NamedElementComparer()
        {
        }

        public int Compare(INamedElement x, INamedElement y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            return StringComparer.OrdinalIgnoreCase.Compare(x.Name, y.Name);
        }
    }

    public class NamedElementComparer<TElement> : IComparer<TElement>
        where TElement : INamedElement
    {
        public int Compare(TElement x, TElement y)
        {
            if (x == null)
            {
                if (y != null)
                {
                    return 1;
                }
                return 0;
            }

            if (y == null)
            {
                return -1;
            }

            return StringComparer.OrdinalIgnoreCase.Compare(x.Name, y.Name);
        }
    }
}
