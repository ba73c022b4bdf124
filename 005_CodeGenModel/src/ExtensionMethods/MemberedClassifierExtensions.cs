using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IMemberedClassifier"/> interface.
    /// </summary>
    public static class MemberedClassifierExtensions
    {        
        /// <summary>
        /// Gets all attributes of the specified <see cref="IMemberedClassifier"/> including all inherited attributes.
        /// </summary>
        public static ICollection<IProperty> GetAllAttributes(this IMemberedClassifier element)
        {
            // Same result as GetAllVisibleAttributes, so hidden attributes are never included.
            return GetAllVisibleAttributes(element);
        }

        /// <summary>
        /// Gets all the visible attributes of the specified <see cref="IMemberedClassifier"/> including all visible inherited attributes.
        /// </summary>
        public static ICollection<IProperty> GetAllVisibleAttributes(this IMemberedClassifier element)
        {
            // Each call fills a new list. Attributes of the generals are added before the
            // element's own, so inherited attributes come first.
            var attributes = new List<IProperty>();
            GetAllAttributesRecursive(element, attributes);
            return attributes;
        }

        /// <summary>
        /// Gets all the operations of the specified <see cref="IMemberedClassifier"/> including all inherited operations.
        /// </summary>
        public static ICollection<IOperation> GetAllOperations(this IMemberedClassifier element)
        {
            // Same result as GetAllVisibleOperations, so hidden operations are never included.
            return GetAllVisibleOperations(element);
        }

        /// <summary>
        /// Gets all the visible operations of the specified <see cref="IMemberedClassifier"/> including all visible inherited operations.
        /// </summary>
        public static ICollection<IOperation> GetAllVisibleOperations(this IMemberedClassifier element)
        {
            var operations = new List<IOperation>();
            GetAllOperationsRecursive(element, operations);            
            return operations;
        }

        /// <summary>
        /// Gets the first visible <see cref="IProperty"/> that is owned by or is inherited by the specified <see cref="IMemberedClassifier"/> and that has the given id.
        /// </summary>
        public static IProperty FirstOrDefaultVisibleAttribute(this IMemberedClassifier element, string propertyId)
        {
            // Owned attributes are searched before those of parents. The first id match wins, and
            // the enumeration stops there.
            return EnumerateAllVisibleAttributes(element).FirstOrDefault(att => att.Id == propertyId);
        }

        /// <summary>
        /// Returns the owned attributes of the given element followed by the visible attributes of its visible parents.
        /// </summary>
        private static IEnumerable<IProperty> EnumerateAllVisibleAttributes(this IMemberedClassifier element)
        {
            // A null OwnedAttributes, on the element or on a parent, counts as empty.
            return (element.OwnedAttributes ?? Enumerable.Empty<IProperty>()).Concat(
                    element.EnumerateAllVisibleParents<IMemberedClassifier>().Where(p => p.OwnedAttributes != null).SelectMany(p => p.OwnedAttributes.WhereIsVisible(false)));
        }

        [Obsolete("Use EnumerateAllVisibleAttributes instead")]
        private static void GetAllAttributesRecursive(this IMemberedClassifier element, List<IProperty> result)
        {
            // Get all General's visible attributes that we don't already have
            if (element.Generalizations != null)
            {
                // Hidden generalizations are skipped, so nothing is inherited through them.
                foreach (var gen in element.Generalizations.Where(g => g.IsVisible()))
                {
                    var generalCl = gen.General;
                    // NOTE: don't take visible attributes from general classifiers that are generalizations themselves (have a visible parent)
                    if (!generalCl.HasVisibleGeneral(element) && generalCl.IsMemberedClassifier())
                        GetAllAttributesRecursive((IMemberedClassifier)generalCl, result);
                }
            }


            // Now add our own attributes
            if (element.OwnedAttributes != null)
            {
                // The Contains check keeps an attribute reached through two generals from being
                // added twice. Each check scans the whole list, so cost grows with the list's
                // size.
                result.AddRange(element.OwnedAttributes.Where(att => !result.Contains(att) && att.IsVisible()));
            }
        }

        private static void GetAllOperationsRecursive(this IMemberedClassifier element, List<IOperation> result)
        {
            // Get all General's visible operations that we don't already have
            if (element.Generalizations != null)
            {
                // Hidden generalizations are skipped, so no operations are inherited through them.
                foreach (var gen in element.Generalizations.Where(g => g.IsVisible()))
                {
                    var generalCl = gen.General;
                    // NOTE: don't take visible operations from general classifiers that are generalizations themselves (have a visible parent)
                    if (!generalCl.HasVisibleGeneral(element) && generalCl.IsMemberedClassifier())
                        GetAllOperationsRecursive((IMemberedClassifier)gen.General, result);
                }
            }

            // Now add our own operations (If they aren't already there)
            if (element.OwnedOperations != null)
            {
                // Generals were added first, so this Contains check also drops an owned operation
                // already taken from a general.
                result.AddRange(element.OwnedOperations.Where(op => !result.Contains(op) && op.IsVisible()));
            }
        }
    }
}
