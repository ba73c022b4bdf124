/*
 * Collects, once in the constructor, a MultiCommand of property resets that detach a set of types
 * from everything under a package. For each membered classifier it clears Type, and any
 * DefaultValue, on attributes and operation parameters whose type is in the set. For enumerations
 * whose BaseType is in the set it clears BaseType and every literal's Specification. With an empty
 * set no steps are added, so Execute returns NoChanges.
 */
using CodeGen.Model.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// Removes usages of certain types from a CML model (e.g. base type references in enumerations, property types, etc.).
    /// </summary>
    public class RemoveTypeUsagesCommand : MultiCommand
    {
        private readonly IDocument _document;
        private readonly ICollection<IType> _types;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveTypeUsagesCommand"/> class.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="targetElement">The package to start looking for type usages.</param>
        /// <param name="types">The types to look for.</param>
        public RemoveTypeUsagesCommand(IDocument document, IPackage targetElement, ICollection<IType> types)
        {
            // The target is checked on its own because it is only walked, never stored.
            if (targetElement == null)
            {
                throw new ArgumentNullException(nameof(targetElement));
            }
            _document = document ?? throw new ArgumentNullException(nameof(document));
            _types = types;
            // An empty type set skips the walk entirely and leaves the command with no children.
            if (types.Count > 0)
            {
                AddDescendentCommands(targetElement);
            }
        }
        // recursively iterates the model tree and adds commands to remove type usages from the specified package
        private void AddDescendentCommands(IPackage package)
        {
            if (package.PackagedElements == null)
            {
                return;
            }
            foreach (IPackageableElement child in package.PackagedElements)
            {
                // Packages are only recursed into; their own properties are not examined.
                if (child.IsPackage())
                {
                    AddDescendentCommands((IPackage)child);
                    continue;
                }
                if (child.IsMemberedClassifier())
                {
                    IMemberedClassifier memberedClassifier = (IMemberedClassifier)child;
                    AddRemoveTypeUsageFromMembersCommand(memberedClassifier);
                }
            }
        }

        private void AddRemoveTypeUsageFromMembersCommand(IMemberedClassifier classifier)
        {
            if (classifier.OwnedAttributes != null)
            {
                AddRemoveTypeUsageFromElementsCommand(classifier.OwnedAttributes);
            }

            if (classifier.OwnedOperations != null)
            {
                // Parameters of all operations are flattened into one sequence, skipping
                // operations whose OwnedParameters is null.
                AddRemoveTypeUsageFromElementsCommand(classifier.OwnedOperations.Where(o => o.OwnedParameters != null).SelectMany(o => o.OwnedParameters));
            }

            if (classifier.IsEnumeration())
            {
                // An enumeration is also a membered classifier, so its attributes and parameters
                // were handled above and only its base type is handled here.
                AddRemoveTypeUsageFromElementCommand((IEnumeration)classifier);
            }
        }

        private void AddRemoveTypeUsageFromElementsCommand<TElement>(IEnumerable<TElement> typedElements) where TElement : ITypedElement
        {
            if (typedElements == null)
            {
                return;
            }

            foreach (TElement each in typedElements)
            {
                AddRemoveTypeUsageFromElementCommand(each);
            }
        }

        private void AddRemoveTypeUsageFromElementCommand(ITypedElement typedElement)
        {
            if (typedElement.Type == null || !_types.Contains(typedElement.Type))
            {
                return;
            }
            
            // The type reset is queued before the default-value reset, so execution clears Type
            // first, and undo, which MultiCommand runs in reverse, restores the default value
            // first.
            SetPropertyCommand<ITypedElement> typeResetCommand = new SetPropertyCommand<ITypedElement>(_document, typedElement, nameof(ITypedElement.Type), null);
            Add(typeResetCommand);

            IHasDefaultValue hasDefaultValue = typedElement as IHasDefaultValue;
            // A default value is cleared only when one is present, so no step is queued that would
            // change nothing.
            if (hasDefaultValue?.DefaultValue != null)
            {
                var resetDefaultValueCommand = new SetPropertyCommand<IHasDefaultValue>(_document, hasDefaultValue, nameof(IHasDefaultValue.DefaultValue), null);
                Add(resetDefaultValueCommand);
            }
           
        }

        private void AddRemoveTypeUsageFromElementCommand(IEnumeration enumeration)
        {
            if (enumeration.BaseType == null || !_types.Contains(enumeration.BaseType))
            {
                return;
            }

            SetPropertyCommand<IEnumeration> baseTypeResetCommand = new SetPropertyCommand<IEnumeration>(_document, enumeration, nameof(IEnumeration.BaseType), null);
            Add(baseTypeResetCommand);

            // clear value of all owned literals            
            if (enumeration.OwnedLiterals == null)
            {
                return;
            }
            // Each literal that still has a specification gets its own reset; for example,
            // literals with values 1, 2 and none produce two reset steps.
            foreach (IEnumerationLiteral eachLiteral in enumeration.OwnedLiterals.Where(l => l.Specification != null))
            {
                SetEnumerationLiteralSpecificationCommand defaultValueResetCommand = new SetEnumerationLiteralSpecificationCommand(_document, eachLiteral, null);
                Add(defaultValueResetCommand);
            }            
        }
    }
}
