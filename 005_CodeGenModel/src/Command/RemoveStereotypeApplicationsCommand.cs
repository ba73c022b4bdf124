/*
 * Builds, once in the constructor, a MultiCommand of SetAppliedStereotypesCommand steps that strip
 * a given set of stereotypes from a package and everything under it. The walk recurses into
 * packages. For membered classifiers it visits attributes, operations, operation parameters and,
 * for enumerations, literals. Each element carrying at least one listed stereotype gets one step
 * that sets its stereotypes to the remainder. The tree is not walked again, so model changes made
 * after construction are not picked up.
 */
using CodeGen.Model.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// Recursively removes stereotypes from elements and their members (i.e. properties, operations etc.).
    /// </summary>
    public class RemoveStereotypeApplicationsCommand : MultiCommand
    {
        private readonly IDocument _document;
        private readonly ICollection<IStereotype> _stereotypesToRemove;

        /// <param name="targetElement">The element and its descendents whose stereotype applications should be removed.</param>
        public RemoveStereotypeApplicationsCommand(IDocument document, IPackage targetElement, ICollection<IStereotype> stereotypesToRemove)
        {
            _document = document;
            _stereotypesToRemove = stereotypesToRemove;
            // The root package itself is checked first, then its descendants.
            AddRemoveStereotypesFromElementCommand(targetElement);
            AddDescendentCommands(targetElement);
        }

        // recursively iterates the model tree and adds command to remove any invalid stereotype applications from the specified package
        private void AddDescendentCommands(IPackage package)
        {
            if (package.PackagedElements == null)
            {
                return;
            }
            foreach (IPackageableElement child in package.PackagedElements)
            {
                // Stereotypes are only considered on children that can take them, but packages and
                // membered classifiers are still descended into regardless.
                if (child.IsExtendableWithStereotypes())
                {
                    AddRemoveStereotypesFromElementCommand(child);
                }

                if (child.IsPackage())
                {
                    AddDescendentCommands((IPackage)child);
                    // A package is not also treated as a membered classifier.
                    continue;
                }
                if (child.IsMemberedClassifier())
                {
                    IMemberedClassifier memberedClassifier = (IMemberedClassifier)child;
                    AddRemoveStereotypesFromMembersCommand(memberedClassifier);
                }
            }
        }

        private void AddRemoveStereotypesFromMembersCommand(IMemberedClassifier classifier)
        {
            AddRemoveStereotypesFromElementsCommand(classifier.OwnedAttributes);
            AddRemoveStereotypesFromElementsCommand(classifier.OwnedOperations);
            if (classifier.IsEnumeration())
            {
                AddRemoveStereotypesFromElementsCommand(((IEnumeration)classifier).OwnedLiterals);
            }
            // Parameters are reached only through operations, so a null OwnedOperations also skips
            // every parameter.
            if (classifier.OwnedOperations != null)
            {
                foreach (IOperation operation in classifier.OwnedOperations)
                {
                    AddRemoveStereotypesFromElementsCommand(operation.OwnedParameters);
                }
            }
        }

        private void AddRemoveStereotypesFromElementsCommand<TElement>(ICollection<TElement> elements) where TElement : IElement
        {
            if (elements == null)
            {
                return;
            }
            foreach (TElement element in elements)
            {
                AddRemoveStereotypesFromElementCommand(element);
            }
        }

        private void AddRemoveStereotypesFromElementCommand(IElement element)
        {
            // Skipping unaffected elements keeps the compound command free of steps that would
            // change nothing.
            if (!ElementHasAnyStereotype(element, _stereotypesToRemove))
            {
                return;
            }
            // Except keeps the remaining stereotypes in their order and drops duplicates; for
            // example, applied A, B, C with A removed gives B, C.
            List<IStereotype> reducedStereotypes = element.AppliedStereotypes.Except(_stereotypesToRemove).ToList();
            SetAppliedStereotypesCommand command = new SetAppliedStereotypesCommand(_document, element, reducedStereotypes);
            Add(command);
        }

        private static bool ElementHasAnyStereotype(IElement element, ICollection<IStereotype> stereotypes)
        {
            foreach (IStereotype eachStereotype in element.GetAppliedStereotypes())
            {
                if (stereotypes.Contains(eachStereotype))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
