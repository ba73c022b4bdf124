/*
 * Helpers that read an association's member ends as an ordered pair. Client and supplier are the
 * first and second ends that are visible and have a visible type, as found by GetMemberEndAt, and
 * the IsClientEnd, IsSupplierEnd, GetClient and GetSupplier helpers all go through that pair. The
 * opposite-end lookups and AnyVisibleEndHasType consider every visible end instead, while
 * ContainsEnd and IsBinary look at all ends, hidden ones included. A null MemberEnds collection
 * gives null or false rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model
{
    public static class AssociationExtensions
    {
        public static IProperty GetClientEnd(this IAssociation association)
        {
            if (association == null)
                throw new ArgumentNullException(nameof(association));
            return GetMemberEndAt(association, 0);
        }
        public static IProperty GetSupplierEnd(this IAssociation association)
        {
            if (association == null)
                throw new ArgumentNullException(nameof(association));
            return GetMemberEndAt(association, 1);
        }
        /// <summary>
        /// Counts only ends that are visible and have a visible type, so hidden ends don't shift
        /// positions: with ends [hidden A, B, C], index 0 gives B and index 1 gives C, and with
        /// fewer qualifying ends than index + 1 the result is null.
        /// </summary>
        private static IProperty GetMemberEndAt(this IAssociation association, int index)
        {
            if (association.MemberEnds == null)
                return null;
            int i = 0;
            foreach (IProperty end in association.MemberEnds)
            {
                if (end.IsVisible() && end.HasVisibleType())
                {
                    if (i == index)
                        return end;

                    i++;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first visible end that is not the same reference as end; if end is not among
        /// the member ends, that is simply the first visible end.
        /// </summary>
        public static IProperty GetOppositeEnd(this IAssociation association, IProperty end)
        {
            if (end == null)
                throw new ArgumentNullException(nameof(end));
            if (association.MemberEnds == null)
                return null;

            foreach (IProperty e in association.MemberEnds.WhereIsVisible())
            {
                if (e != end)
                    return e;
            }
            return null;
        }

        /// <summary>
        /// Matches on type rather than on the end itself: returns the first visible end whose Type
        /// is set and differs from endType, so an association whose ends both have endType yields
        /// null.
        /// </summary>
        public static IProperty GetOppositeEnd(this IAssociation association, IClassifier endType)
        {
            if (endType == null)
                throw new ArgumentNullException(nameof(endType));

            if (association.MemberEnds == null)
                return null;

            foreach (IProperty end in association.MemberEnds?.WhereIsVisible())
            {
                if (end.Type != null && end.Type != endType)
                    return end;
            }
            return null;
        }

        public static IType GetOppositeType(this IAssociation association, IProperty end)
        {
            var oppositeEnd = GetOppositeEnd(association, end);
            return oppositeEnd?.GetTypeIfVisible();
        }

        /// <summary>
        /// False when there is no qualifying client end, even if end is null.
        /// </summary>
        public static bool IsClientEnd(this IAssociation association, IProperty end)
        {
            var clientEnd = GetClientEnd(association);
            return clientEnd != null && end == clientEnd;
        }

        public static bool IsSupplierEnd(this IAssociation association, IProperty end)
        {
            var supplierEnd = GetSupplierEnd(association);
            return supplierEnd != null && end == supplierEnd;
        }

        /// <summary>
        /// Counts all member ends, hidden ones included, unlike the client and supplier lookups.
        /// </summary>
        public static bool IsBinary(this IAssociation association)
        {
            if (association == null)
                throw new ArgumentNullException(nameof(association));
            return association.MemberEnds != null && association.MemberEnds.Count == 2;
        }

        public static IAssociation FirstOrDefaultContainingEnd(this IEnumerable<IAssociation> associations, IProperty property)
            => associations.FirstOrDefault(a => a.ContainsEnd(property));

        public static bool ContainsEnd(this IEnumerable<IAssociation> associations, IProperty property)
            => associations.Any(a => a.ContainsEnd(property));

        /// <summary>
        /// Checks reference identity against every member end, regardless of visibility.
        /// </summary>
        public static bool ContainsEnd(this IAssociation association, IProperty property)
        {
            if (association.MemberEnds == null)
                return false;

            return association.MemberEnds.Any(end => end == property);
        }

        /// <summary>
        /// Returns null, not an empty sequence, when either argument is null; the filter itself
        /// runs lazily on enumeration.
        /// </summary>
        public static IEnumerable<IAssociation> WhereAnyVisibleEndHasType(this IEnumerable<IAssociation> associations, IType type)
        {
            if (type == null)
                return null;
            if (associations == null)
                return null;

            return associations.Where(a => a.AnyVisibleEndHasType(type));
        }

        public static bool AnyVisibleEndHasType(this IAssociation association, IType type)
        {
            if (association.MemberEnds == null)
                return false;

            return association.MemberEnds.WhereIsVisible().Any(end => type == end.Type);
        }

        public static IType GetClient(this IAssociation association)
        {
            if (association == null)
                throw new ArgumentNullException(nameof(association));

            var clientEnd = GetClientEnd(association);
            return clientEnd?.GetTypeIfVisible();
        }
        public static IType GetSupplier(this IAssociation association)
        {
            if (association == null)
                throw new ArgumentNullException(nameof(association));

            var supplierEnd = GetSupplierEnd(association);
            return supplierEnd?.GetTypeIfVisible();
        }

    }
}
