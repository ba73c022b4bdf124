/*
 * Generates default names of the form KindN, such as Class1. It picks the smallest N whose name is
 * not yet used, compared case-insensitively, in the owner collection that holds elements of that
 * kind. CreateNew checks the owner's kind: packages check packaged elements, membered classifiers
 * check operations or attributes, enumerations check literals and operations check parameters. Any
 * other combination, a null owner or a Model gets the first name without any check. The scan sees
 * only elements already in the collection, so two names requested before either element is added
 * can be equal.
 */
using System;
using System.Linq;

namespace CodeGen.Model
{
    public class UniqueName
    {
        /// <summary>
        /// Creates a unique name for an element
        /// </summary>
        public static string CreateNew(IElement owner, ElementType elementType)
        {
            // The fallback is the enum name plus 1, for example Parameter1 for a parameter whose
            // owner is not an operation.
            string result = $"{elementType}1";
            if (owner == null || elementType == ElementType.Model)
            {
                return result;
            }

            if (owner.IsPackage())
            {
                return CreateUniquePackagedElementName((IPackage) owner, elementType);
            }

            // Only Operation and Property are handled for a membered classifier; other kinds fall
            // through to the enumeration and operation checks below.
            if (owner.IsMemberedClassifier())
            {
                switch (elementType)
                {
                    case ElementType.Operation:
                        return CreateUniqueOperationName((IMemberedClassifier)owner);
                    case ElementType.Property:
                        return CreateUniqueAttributeName((IMemberedClassifier)owner);
                }
            }

            if (owner.IsEnumeration())
            {
                if (elementType == ElementType.EnumerationLiteral)
                    return CreateUniqueEnumerationLiteralName((IEnumeration)owner);
            }
            else if (owner.IsOperation())
            {
                if (elementType == ElementType.Parameter)
                    return CreateUniqueParameterName((IOperation)owner);
            }
            return result;
        }

        private static string CreateUniquePackagedElementName(IPackage owner, ElementType elementType)
        {
            // Make sure the name is unique within the owner
            int i = 1;
            // The counter starts at 1 and goes up. With Class1 and class2 already present, the
            // result is Class3.
            string name = $"{elementType}{i++}";
            bool found;
            do
            {
                // A null collection counts as empty, so the first name is returned.
                found = owner.PackagedElements != null && owner.PackagedElements.Any(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
                if (found)
                {
                    name = $"{elementType}{i++}";
                }
            } while (found);
            return name;
        }

        private static string CreateUniqueOperationName(IMemberedClassifier owner)
        {
            // Make sure the name is unique within the owner
            int i = 1;
            string name = $"Operation{i++}";
            bool found;
            do
            {
                found = owner.OwnedOperations != null && owner.OwnedOperations.Any(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
                if (found)
                {
                    name = $"Operation{i++}";
                }
            } while (found);
            return name;
        }

        /// <summary>
        /// Properties are named AttributeN, not PropertyN.
        /// </summary>
        private static string CreateUniqueAttributeName(IMemberedClassifier owner)
        {
            // Make sure the name is unique within the owner
            int i = 1;
            string name = $"Attribute{i++}";
            bool found;
            do
            {
                found = owner.OwnedAttributes != null && owner.OwnedAttributes.Any(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
                if (found)
                {
                    name = $"Attribute{i++}";
                }
            } while (found);
            return name;
        }

        private static string CreateUniqueEnumerationLiteralName(IEnumeration owner)
        {
            // Make sure the name is unique within the owner
            int i = 1;
            // Enumeration literals are named ValueN.
            string name = $"Value{i++}";
            bool found;
            do
            {
                found = owner.OwnedLiterals != null && owner.OwnedLiterals.Any(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
                if (found)
                {
                    name = $"Value{i++}";
                }
            } while (found);
            return name;
        }

        private static string CreateUniqueParameterName(IOperation owner)
        {
            // Make sure the name is unique within the owner
            int i = 1;
            // Names are checked only against the operation's own parameters.
            string name = $"Parameter{i++}";
            bool found;
            do
            {
                found = owner.OwnedParameters != null && owner.OwnedParameters.Any(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
                if (found)
                {
                    name = $"Parameter{i++}";
                }
            } while (found);
            return name;
        }
    }
}
