using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model
{
    /// <summary>
    /// Extension helpers for walking a classifier's generalizations and interface realizations.
    /// Every query skips generalizations that are not visible, and a null Generalizations
    /// collection is treated as having none.
    /// </summary>
    public static class ClassifierExtensions
    {
        #region GetFirstGeneralization

        /// <summary>
        /// Returns the first generalization of this classifier. This is usually not
        /// an interface, since the general classifier needs to be a class as well. 
        /// This method will consider only visible elements.
        /// </summary>
        public static IGeneralization GetFirstGeneralization(this IClassifier classifier) => GetFirstVisibleGeneralization(classifier);
        /// <summary>
        /// Returns the first visible generalization of this classifier. This is usually not
        /// an interface, since the general classifier needs to be a class as well.
        /// </summary>
        public static IGeneralization GetFirstVisibleGeneralization(this IClassifier classifier)
        {
            // A null collection is allowed here and means the classifier has no generalizations.
            var generalizations = classifier.Generalizations;
            if (generalizations == null)
                return null;

            // The result depends on the order of the collection. The first visible entry wins,
            // even if earlier entries are hidden.
            return generalizations.WhereIsVisible().FirstOrDefault();
        }

        #endregion

        #region GetFirstParent

        /// <summary>
        /// Returns the first parent of the specified classifier. This is usually not
        /// an interface, since the general classifier needs to be an interface as well.
        /// This method will consider only visible elements.
        /// </summary>
        public static IClassifier GetFirstParent(this IClassifier classifier) => GetFirstVisibleParent(classifier);

        /// <summary>
        /// Returns the first visible parent of the specified classifier. This is usually not
        /// an interface, since the general classifier needs to be an interface as well.
        /// </summary>
        public static IClassifier GetFirstVisibleParent(this IClassifier classifier)
        {
            // This line will also protect us from collections with hidden elements for now
            var firstGeneralization = GetFirstVisibleGeneralization(classifier);
            // This returns null both when there is no visible generalization and when the first
            // one has no General.
            return firstGeneralization?.General;
        }

        #endregion


        #region GetParents
        /// <summary>
        /// Returns the parents of the specified classifier. It will only return visible elements.
        /// </summary>
        public static IEnumerable<IClassifier> GetParents(this IClassifier classifier) => GetVisibleParents(classifier);

        /// <summary>
        /// Returns the visible parents of the specified classifier.
        /// </summary>
        public static IEnumerable<IClassifier> GetVisibleParents(this IClassifier classifier)
        {
            // This is an iterator, so the null check and the visibility filtering run only when
            // the caller enumerates, not when the method is called.
            if (classifier.Generalizations == null)
                yield break;

            // There is one result per visible generalization, with no de-duplication, so the same
            // parent appears twice if two generalizations point to it.
            foreach (IGeneralization generalization in classifier.Generalizations.WhereIsVisible())
            {
                yield return generalization.General;
            }
        }
        #endregion

        #region GetAllParents
        /// <summary>
        /// Returns all parents of the specified classifier, both direct and indirect ones (i.e: direct parents as well as parents of parents). It will only return visible elements.
        /// </summary>
        public static ICollection<IClassifier> GetAllParents(this IClassifier classifier)
        {
            // The result is in post-order, deepest ancestors first. For C : B : A,
            // C.GetAllParents() gives [A, B].
            ICollection<IClassifier> parents = new List<IClassifier>();
            GetAllVisibleParentsRecursive(classifier, parents);
            return parents;
        }

        /// <summary>
        /// Enumerates all visible parents of the specified classifier, both direct and indirect ones.
        /// </summary>
        public static IEnumerable<TClassifier> EnumerateAllVisibleParents<TClassifier>(this TClassifier classifier) where TClassifier : class, IClassifier
        {
            // Distinct uses the default equality comparer. It removes ancestors reached through
            // more than one path (diamonds) and keeps the first position at which each one is met.
            return classifier.EnumerateAllVisibleParentsInternal().Distinct();
        }

        /// <summary>
        /// Pre-order: each direct parent is yielded before its own ancestors. For C : B : A the
        /// sequence is [B, A].
        /// </summary>
        private static IEnumerable<TClassifier> EnumerateAllVisibleParentsInternal<TClassifier>(this TClassifier classifier) where TClassifier : class, IClassifier
        {
            if (classifier.Generalizations == null)
                yield break;

            // The visibility test applies at each level, so ancestors reached only through a
            // hidden generalization are left out.
            foreach (IGeneralization generalization in classifier.Generalizations.Where(g => g.IsVisible()))
            {
                // A General that is not a TClassifier is skipped together with its whole ancestor
                // chain. An interface-typed walk from a class therefore stops at the first class
                // in between.
                if (generalization.General is TClassifier typedGeneral)
                {
                    // Only return a parent if it's castable to TClassifier; do the same for any parent parents
                    yield return typedGeneral;
                    // This recurses through the public method, so each nested level is already
                    // de-duplicated before it is merged here.
                    foreach (TClassifier parent in typedGeneral.EnumerateAllVisibleParents())
                    {
                        yield return parent;
                    }
                }

            }
        }


        /// <summary>
        /// Post-order collector. Ancestors are added before the direct parent, and entries already
        /// in result are never added again.
        /// </summary>
        [Obsolete("Please use EnumerateAllVisibleParents instead.")]
        private static void GetAllVisibleParentsRecursive(IClassifier classifier, ICollection<IClassifier> result)
        {

            if (classifier.Generalizations == null)
                return;

            foreach (IGeneralization g in classifier.Generalizations.Where(g => g.IsVisible()))
            {
                // Contains on the shared list uses the classifier's default equality. A parent
                // already collected through another branch is not walked a second time.
                if (!result.Contains(g.General))
                {
                    // Recursion is needed only when the parent has generalizations of its own. A
                    // null collection ends this branch.
                    if (g.General.Generalizations != null)
                    {
                        GetAllVisibleParentsRecursive(g.General, result);
                    }

                    // This is checked again because the recursive call may have added this
                    // classifier to result.
                    if (!result.Contains(g.General))
                        result.Add(g.General);
                }
            }
        }
        #endregion

        public static ICollection<IClassifier> GetSpecializations(this IClassifier classifier)
        {
            throw new NotSupportedException();
        }
        public static ICollection<IClassifier> GetAllSpecializations(this IClassifier classifier)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the direct supertypes of the specified classifier: its visible parents and, for a behaviored classifier,
        /// the visible interfaces that it realizes.
        /// </summary>
        public static IEnumerable<IClassifier> GetSuperTypes(this IClassifier classifier)
        {
            // This is deferred. Parents come first, followed by realized interfaces, and both are
            // read when the caller enumerates.
            var superTypes = GetVisibleParents(classifier);
            // Only behaviored classifiers carry interface realizations. For other classifiers the
            // result is the visible parents alone.
            if (classifier is IBehavioredClassifier behavioredClassifier && behavioredClassifier.InterfaceRealizations != null)
            {
                // Only visible realizations contribute their Contract.
                var contracts = behavioredClassifier.InterfaceRealizations.WhereIsVisible().Select(r => (IClassifier)r.Contract);
                superTypes = superTypes.Concat(contracts);
            }
            return superTypes;
        }

        /// <summary>
        /// This checks only direct generalizations. An indirect ancestor returns false.
        /// </summary>
        public static bool HasVisibleGeneral(this IClassifier classifier, IClassifier general)
        {
            if (classifier.Generalizations == null)
                return false;

            foreach (IGeneralization generalization in classifier.Generalizations.WhereIsVisible())
            {
                // Both sides are interface-typed, so == compares references, not names or ids.
                if (generalization.General == general)
                    return true;
            }
            return false;
        }

    }
}
