/*
 * Keeps one document's map from element id to element. Elements are added one at a time through
 * thin Add wrappers, or as a whole subtree through AddPackageableElementTree, which walks
 * attributes, operations with their parameters, interface realizations, enumeration literals,
 * generalizations and association owned ends. Adds never overwrite, so the first element stored
 * under an id wins, and the generic add also skips blank and primitive ids. Comments and literal
 * value specifications are accepted but not stored. Removal deletes by id and also takes an
 * operation's parameters along.
 */
using System;
using System.Collections.Generic;

namespace CodeGen.Model
{
    internal class DocumentElementIndex
    {

        /// <summary>
        /// Keys use the default ordinal string comparer, so ids are case-sensitive.
        /// </summary>
        private readonly IDictionary<string, IElement> _elementsById = new Dictionary<string, IElement>();

        public DocumentElementIndex()
        {
        }

        /// <summary>
        /// Seeds the map with primitives under their own ids using Add, so duplicate primitive ids
        /// throw ArgumentException, unlike the other add paths.
        /// </summary>
        public DocumentElementIndex(IEnumerable<IPrimitiveType> primitives)
        {
            foreach (IPrimitiveType primitive in primitives)
            {
                _elementsById.Add(primitive.Id, primitive);
            }
        }
        /// <summary>
        /// Returns the dictionary's live value collection, which reflects later adds and removes.
        /// </summary>
        public IEnumerable<IElement> GetAll() => _elementsById.Values;

        /// <summary>Creates a unique internal ID for the specified (data) ID.</summary>
        public string CreateElementId(string dataId) => dataId;

        /// <summary>Adds an element with the specified id.</summary>
        public void AddToIndex(string elementId, IElement value)
        {
            // Unlike the generic overload, this one rejects null and blank input with exceptions
            // and does not skip primitive ids; an id already present is silently ignored, keeping
            // the first element.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            if (string.IsNullOrWhiteSpace(elementId))
                throw new ArgumentException($"Value cannot be null or whitespace.", nameof(elementId));

            if (!_elementsById.ContainsKey(elementId))
                _elementsById.Add(elementId, value);
        }

        /// <summary>Adds an element to the index, using element.Id as the identifier.</summary>
        public void AddToIndex<TElement>(TElement element) where TElement : IElement
        {
            // Blank ids, ids already present and primitive ids are silently skipped, so this never
            // throws for duplicates and primitive ids are never stored through this path.
            if (!string.IsNullOrWhiteSpace(element.Id) && !_elementsById.ContainsKey(element.Id) &&
                !Primitives.IsPrimitiveId(element.Id))
                _elementsById.Add(element.Id, element);
        }

        /// <summary>
        /// Removes whatever entry has the element's current Id, which may be a different element if
        /// another one was stored first under that id; blank ids are ignored.
        /// </summary>
        private void RemoveFromIndex<TElement>(TElement element) where TElement : IElement
        {
            if (!string.IsNullOrWhiteSpace(element.Id))
            {
                _elementsById.Remove(element.Id);
            }
        }

        /// <summary>
        /// Indexes the operation before its parameters; parameters go through the generic add, so
        /// their blank or duplicate ids are skipped.
        /// </summary>
        public void AddOperationWithParameters(IOperation operation)
        {
            AddToIndex(operation);
            if (operation.OwnedParameters == null)
                return;
            foreach (IParameter parameter in operation.OwnedParameters)
            {
                AddParameter(parameter);
            }
        }

        /// <summary>
        /// Mirrors AddOperationWithParameters; a null parameter collection removes only the
        /// operation.
        /// </summary>
        public void RemoveOperationWithParameters(IOperation operation)
        {
            RemoveFromIndex(operation);
            if (operation.OwnedParameters == null)
                return;
            foreach (IParameter parameter in operation.OwnedParameters)
            {
                RemoveParameter(parameter);
            }
        }

        public void RemoveProperty(IProperty property) => RemoveFromIndex(property);
        public void RemoveParameter(IParameter parameter) => RemoveFromIndex(parameter);

        public void AddGeneralization(IGeneralization generalization) => AddToIndex(generalization);
        public void RemoveGeneralization(IGeneralization generalization) => RemoveFromIndex(generalization);

        public void RemoveInterfaceRealization(IInterfaceRealization interfaceRealization) =>
            RemoveFromIndex(interfaceRealization);

        public void RemoveEnumerationLiteral(IEnumerationLiteral enumerationLiteral) => RemoveFromIndex(enumerationLiteral);

        public void RemovePackageableElement(IPackageableElement packageableElement) => RemoveFromIndex(packageableElement);

        public bool ContainsKey(string key) => _elementsById.ContainsKey(key);

        /// <summary>
        /// False both when the id is missing and when the stored element is not a TElement, and in
        /// the latter case element is set to null.
        /// </summary>
        public bool TryGetValue<TElement>(string elementId, out TElement element) where TElement : class, IElement
        {
            if (!_elementsById.TryGetValue(elementId, out IElement value))
            {
                element = default(TElement);
                return false;
            }

            element = value as TElement;
            return element != null;
        }

        /// <summary>
        /// Non-generic lookup with no type filtering.
        /// </summary>
        public bool TryGetValue(string elementId, out IElement element) => _elementsById.TryGetValue(elementId, out element);

        public void AddModel(IModel element) => AddToIndex(element);

        public void AddPackage(IPackage element) => AddToIndex(element);

        public void AddProfile(IProfile element) => AddToIndex(element);


        public void AddProperty(IProperty element) => AddToIndex(element);

        public void AddOperation(IOperation element) => AddToIndex(element);

        public void AddParameter(IParameter element) => AddToIndex(element);


        /// <summary>
        /// Accepts any IElement, not only classes.
        /// </summary>
        public void AddClass(IElement element) => AddToIndex(element);

        public void AddInterface(IInterface element) => AddToIndex(element);

        public void AddEnumeration(IEnumeration element) => AddToIndex(element);

        public void AddEnumerationLiteral(IEnumerationLiteral enumerationLiteral) => AddToIndex(enumerationLiteral);

        public void AddComment(IComment element)
        {
            // We don't have to store comments, they're not referenceable and we can get them through the owner's visitor methods.
        }

        public void AddStereotype(IStereotype element) => AddToIndex(element);

        public void AddDataType(IDataType element) => AddToIndex(element);

        public void AddPrimitiveType(IPrimitiveType element) => AddToIndex(element);

        public void AddInterfaceRealization(IInterfaceRealization interfaceRealization) => AddToIndex(interfaceRealization);

        public void AddAssociation(IAssociation element) => AddToIndex(element);


        // Literal
        public void AddLiteralUnlimitedNatural(ILiteralUnlimitedNatural element)
        {
        }

        /// <summary>
        /// Like the other literal adders, this stores nothing.
        /// </summary>
        public void AddLiteralString(ILiteralString element)
        {
        }

        public void AddLiteralReal(ILiteralReal element)
        {
        }

        public void AddLiteralNull(ILiteralNull element)
        {
        }

        public void AddLiteralInteger(ILiteralInteger element)
        {
        }

        public void AddLiteralBoolean(ILiteralBoolean element)
        {
        }

        /// <summary>
        /// Each kind check is independent and none excludes another, so an element matching several
        /// checks has each matching part indexed.
        /// </summary>
        public void AddPackageableElementTree(IPackageableElement packageableElement)
        {
            AddToIndex(packageableElement);

            if (packageableElement.IsMemberedClassifier())
            {
                var memberedClassifier = (IMemberedClassifier)packageableElement;
                // Null member collections are skipped, not treated as errors; the same holds for
                // each collection below.
                if (memberedClassifier.OwnedAttributes != null)
                {
                    foreach (IProperty property in memberedClassifier.OwnedAttributes)
                    {
                        AddProperty(property);
                    }
                }

                if (memberedClassifier.OwnedOperations != null)
                {
                    foreach (IOperation operation in memberedClassifier.OwnedOperations)
                    {
                        AddOperationWithParameters(operation);
                    }
                }
            }

            if (packageableElement.IsBehavioredClassifier())
            {
                var behavioredClassifier = (IBehavioredClassifier)packageableElement;
                if (behavioredClassifier.InterfaceRealizations != null)
                {
                    foreach (IInterfaceRealization interfaceRealization in behavioredClassifier.InterfaceRealizations)
                    {
                        AddInterfaceRealization(interfaceRealization);
                    }
                }
            }

            if (packageableElement.IsEnumeration())
            {
                var enumeration = (IEnumeration)packageableElement;
                if (enumeration.OwnedLiterals != null)
                {
                    foreach (IEnumerationLiteral enumerationLiteral in enumeration.OwnedLiterals)
                    {
                        AddEnumerationLiteral(enumerationLiteral);
                    }
                }
            }

            if (packageableElement.IsClassifier())
            {
                var classifier = (IClassifier)packageableElement;
                if (classifier.Generalizations != null)
                {
                    foreach (IGeneralization generalization in classifier.Generalizations)
                    {
                        AddGeneralization(generalization);
                    }
                }
            }

            // Only the association's OwnedEnds are indexed here, not all of its MemberEnds.
            if (packageableElement.IsAssociation())
            {
                var association = (IAssociation)packageableElement;
                if (association.OwnedEnds != null)
                {
                    foreach (IProperty end in association.OwnedEnds)
                    {
                        AddProperty(end);
                    }
                }
            }
        }
    }
}
