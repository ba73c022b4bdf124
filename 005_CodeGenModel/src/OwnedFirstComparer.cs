/*
 * Places elements whose Owner is the given owner ahead of all others, comparing owners by
 * reference. Every tie, whether both are owned or neither is, goes to the supplied comparer. A
 * null element counts as not owned, and both constructor arguments are required.
 */
using System;
using System.Collections.Generic;

namespace CodeGen.Model
{
    public class OwnedFirstComparer<TElement> : IComparer<TElement> 
        where TElement:IElement
    {
        private readonly IElement _owner;
        private readonly IComparer<TElement> _thenComparer;

        public OwnedFirstComparer(IElement owner, IComparer<TElement> thenComparer)
        {
            _thenComparer = thenComparer ?? throw new ArgumentNullException(nameof(thenComparer));
            _owner = owner ?? throw new ArgumentNullException(nameof(owner));
        }

        public int Compare(TElement x, TElement y)
        {
            IElement xOwner = x?.Owner;
            IElement yOwner = y?.Owner;
            if(xOwner == _owner)
            {
                if (yOwner != _owner)
                {
                    // Elements owned by the owner come first
                    return -1;
                }
                return _thenComparer.Compare(x, y);
            }

            if (yOwner == _owner)
            {
                // Elements owned by the owner come first
                return 1;
            }
            // Neither element is owned by _owner.
            return _thenComparer.Compare(x, y);
        }
    }
}
