/*
 * Sorts elements by ascending Order and treats an order of 0, or a null element, as unordered,
 * placing it after every ordered element. For orders 2, 0, 1 the result is 1, 2, 0.
 */
using System;
using System.Collections.Generic;

namespace CodeGen.Model
{
    public class OrderedElementComparer : IComparer<IOrderedElement>
    {
        public const int NO_ORDER = 0;
        public const int BASE_ORDER = 1;

        public static readonly OrderedElementComparer Instance = new OrderedElementComparer();

        private OrderedElementComparer()
        {
        }

        public int Compare(IOrderedElement x, IOrderedElement y)
        {
            int xOrder = x?.Order ?? NO_ORDER;
            int yOrder = y?.Order ?? NO_ORDER;

            // No order is the same as last order
            if (xOrder == NO_ORDER && yOrder != NO_ORDER)
                return 1;

            if (yOrder == NO_ORDER && xOrder != NO_ORDER)
                return -1;

            // Reached when both elements are ordered or both are unordered; two unordered elements
            // compare equal.
            return xOrder.CompareTo(yOrder);            
        }        
    }

    public class OrderedElementComparer<TElement> : IComparer<TElement>
        where TElement : IOrderedElement
    {
        private readonly IComparer<TElement> _thenComparer;

        public OrderedElementComparer(IComparer<TElement> thenComparer)
        {            
            _thenComparer = thenComparer;
        }

        public int Compare(TElement x, TElement y)
        {            
            int order = OrderedElementComparer.Instance.Compare(x, y);
            if (order != 0)
            {
                return order;
            }
            // Ties, including two unordered elements, are settled by the comparer given at
            // construction.
            return _thenComparer.Compare(x, y);
        }
    }
}
