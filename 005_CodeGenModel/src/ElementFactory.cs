/*
 * Builds model elements and attaches each one to the owner passed to its constructor. Identified
 * elements get a fresh id from UniqueId. Where the name is blank, a generated name comes from
 * UniqueName. Most creators that take an owner reject a null one with ArgumentNullException before
 * building anything. The Parse methods turn text into typed literals through the matching creator
 * and return null instead of throwing when the text is blank or does not parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace CodeGen.Model
{
    /// <summary>
    /// All members are static and the class keeps no state, so the creators can be called in any
    /// order.
    /// </summary>
    public class ElementFactory
    {

        /// <summary>
        /// The model is the root, so it is built with no owner; the given name is stored unchanged,
        /// even when it is null or blank.
        /// </summary>
        public static IModel CreateModel(string name)
        {
            return new Model(null)
            {
                Id = UniqueId.CreateNew(),
                Name = name
            };
        }

        public static IComment CreateComment(IElement owner, string body)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }

            // A comment gets no id here, only its owner and body, and a null body is stored
            // unchanged.
            return new Comment(owner)
            {
                Body = body
            };
        }

        public static IProperty CreateProperty(IMemberedClassifier owner, string name = null, VisibilityKind? visibility = null)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }

            // A blank or whitespace name is replaced by UniqueName with ElementType.Property,
            // which on a membered classifier gives the first free AttributeN. Aggregation starts
            // at None, and a null visibility stays null instead of getting a default.
            return new Property(owner)
            {
                Id = UniqueId.CreateNew(),
                Aggregation = AggregationKind.None,
                Name = string.IsNullOrWhiteSpace(name) ? UniqueName.CreateNew(owner, ElementType.Property) : name,
                Visibility = visibility
            };
        }

        public static IOperation CreateOperation(IMemberedClassifier owner, string name = null, VisibilityKind? visibility = null)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }

            // A blank name is replaced by the UniqueName result for ElementType.Operation, which
            // on a membered classifier is the first free OperationN among the owner's operations.
            return new Operation(owner)
            {
                Id = UniqueId.CreateNew(),
                Name = string.IsNullOrWhiteSpace(name) ? UniqueName.CreateNew(owner, ElementType.Operation) : name,
                Visibility = visibility
            };
        }

        public static IEnumerationLiteral CreateEnumerationLiteral(IEnumeration owner, string name = null)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }

            // A blank name becomes the first free ValueN among the enumeration's literals, for
            // example Value2 when Value1 is already taken.
            return new EnumerationLiteral(owner)
            {
                Id = UniqueId.CreateNew(),
                Name = string.IsNullOrWhiteSpace(name) ? UniqueName.CreateNew(owner, ElementType.EnumerationLiteral) : name
            };
        }

        public static IParameter CreateParameter(IOperation owner, ParameterDirectionKind direction, string name = null)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }

            var result = new Parameter(owner)
            {
                Id = UniqueId.CreateNew(),                
                Direction = direction
            };
            // A Return-direction parameter never gets a name, even when one is passed. Every other
            // direction keeps the given name or gets the first free ParameterN on the operation.
            if (direction != ParameterDirectionKind.Return)
                result.Name = string.IsNullOrWhiteSpace(name) ? UniqueName.CreateNew(owner, ElementType.Parameter) : name;
            return result;
        }

        public static IGeneralization CreateGeneralization(IClassifier owner, IClassifier general)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (general == null)
            {
                throw new ArgumentNullException(nameof(general));
            }
            // The generalization is owned by owner and only refers to general, so general itself
            // is not changed.
            return new Generalization(owner)
            {
                Id = UniqueId.CreateNew(),
                General = general
            };
        }

        public static IInterfaceRealization CreateInterfaceRealization(IBehavioredClassifier owner, IInterface contract)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (contract == null)
            {
                throw new ArgumentNullException(nameof(contract));
            }
            // The realization is owned by owner and only refers to contract; only these two fields
            // and the id are set.
            return new InterfaceRealization(owner)
            {
                Id = UniqueId.CreateNew(),
                Contract = contract
            };
        }

        /// <summary>
        /// Builds an association that owns both of its ends: two new, unnamed properties typed
        /// clientType and supplierType. Only the two types are checked for null; owner is passed to
        /// the association as given.
        /// </summary>
        public static IAssociation CreateBinaryAssociation(IModel owner, IType clientType, IType supplierType)
        {
            if (clientType == null)
            {
                throw new ArgumentNullException(nameof(clientType));
            }
            if (supplierType == null)
            {
                throw new ArgumentNullException(nameof(supplierType));
            }

            var result = new Association(owner)
            {
                Id = UniqueId.CreateNew()
            };

            IProperty clientProperty = new Property(result)
            {
                Id = UniqueId.CreateNew(),
                Type = clientType,
                Aggregation = AggregationKind.None
            };

            IProperty supplierProperty = new Property(result)
            {
                Id = UniqueId.CreateNew(),
                Type = supplierType,
                Aggregation = AggregationKind.None
            };

            // The same two property instances fill both lists, client first and supplier second,
            // so every member end is also an owned end.
            result.OwnedEnds = new List<IProperty> {
                clientProperty,
                supplierProperty
             };
            result.MemberEnds = new List<IProperty> {
                clientProperty,
                supplierProperty
             };

            return result;
        }

        /// <summary>
        /// Used when the supplier side is an existing property. Only the new client end belongs to
        /// the association, and supplierEnd stays with its current owner and is only listed as a
        /// member end.
        /// </summary>
        public static IAssociation CreateBinaryAssociation(IModel owner, IProperty supplierEnd, IType clientType)
        {
            var result = new Association(owner)
            {
                Id = UniqueId.CreateNew()
            };

            IProperty clientProperty = new Property(result)
            {
                Id = UniqueId.CreateNew(),
                Type = clientType,
                Aggregation = AggregationKind.None
            };

            // An end whose owner is not an association is marked navigable. An end already owned
            // by an association keeps its IsNavigable value.
            if (!supplierEnd.Owner.IsAssociation())
            {
                supplierEnd.IsNavigable = true;
            }

            // OwnedEnds holds only the client end, while MemberEnds lists both ends with the
            // client first, so MemberEnds has one more entry than OwnedEnds.
            result.OwnedEnds = new List<IProperty>
            {
                clientProperty
            };
            result.MemberEnds = new List<IProperty>
            {
                clientProperty,
                supplierEnd
            };

            return result;
        }

        /// <summary>
        /// Creates a new Stereotype for stereotype extension targets.
        /// </summary>
        /// <param name="metaClass">The meta-class for this extension target.</param>
        public static IStereotypeExtension CreateStereotypeExtension(ElementType metaClass)
        {
            // The extension starts as not required, and no id or owner is set.
            return new StereotypeExtension
            {
                IsRequired = false,
                MetaClass = metaClass
            };
        }

        /// <summary>
        /// Creates a new element that is packaged by an owning package.
        /// If the element type equals Model, the owner can be null.
        /// </summary>
        public static IPackageableElement CreatePackageableElement(IElement owner, ElementType elementType, VisibilityKind? visibility, string name = null)
        {
            // Only a Model may be built without an owner; any other type with a null owner throws
            // before a class is chosen.
            if (owner == null && !elementType.IsModel())
            {
                throw new ArgumentNullException(nameof(owner));
            }

            IPackageableElement result;
            // Only the ten packageable kinds below are built; any other ElementType, such as
            // Property or Operation, reaches the default branch and throws
            // ArgumentOutOfRangeException.
            switch (elementType)
            {
                case ElementType.Association:
                    result = new Association(owner);
                    break;
                case ElementType.Class:
                    result = new Class(owner);
                    break;
                case ElementType.DataType:
                    result = new DataType(owner);
                    break;
                case ElementType.Enumeration:
                    result = new Enumeration(owner);
                    break;
                case ElementType.Interface:
                    result = new Interface(owner);
                    break;
                case ElementType.Model:
                    result = new Model(owner);
                    break;
                case ElementType.Package:
                    result = new Package(owner);
                    break;
                case ElementType.PrimitiveType:
                    result = new PrimitiveType(owner);
                    break;
                case ElementType.Profile:
                    result = new Profile(owner);
                    break;
                case ElementType.Stereotype:
                    result = new Stereotype(owner);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(elementType), elementType, null);
            }

            result.Id = UniqueId.CreateNew();
            // The owner is passed to UniqueName, so a Class added to a package that already holds
            // an element named Class1 is named Class2. For a Model the generated name is always
            // Model1.
            result.Name = string.IsNullOrWhiteSpace(name) ? UniqueName.CreateNew(owner, elementType) : name;
            result.Visibility = visibility;
            return result;
        }

        public static ITaggedValueSpecification CreateTaggedValueSpecification(IElement owner, IProperty definition, IValueSpecification specification)
        {
            // The pair gets neither an id nor an owner, and the definition and specification are
            // stored as given, nulls included.
            return new TaggedValueSpecification
            {
                Definition = definition,
                Specification = specification
            };
        }

        /// <summary>
        /// The literal creators all follow the same pattern: reject a null owner, then wrap the
        /// value. Literals get no id.
        /// </summary>
        public static ILiteralInteger CreateLiteralInteger(IElement owner, int value)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }

            return new LiteralInteger(owner)
            {
                Value = value
            };
        }

        public static ILiteralString CreateLiteralString(IElement owner, string value)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }

            return new LiteralString(owner)
            {
                Value = value
            };
        }

        public static ILiteralReal CreateLiteralReal(IElement owner, double value)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }

            return new LiteralReal(owner)
            {
                Value = value
            };
        }

        public static ILiteralBoolean CreateLiteralBoolean(IElement owner, bool value)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }

            return new LiteralBoolean(owner)
            {
                Value = value
            };
        }

        public static ILiteralUnlimitedNatural CreateLiteralUnlimitedNatural(IElement owner, UnlimitedNatural value)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }

            // value may be Infinity, and it is stored as is.
            return new LiteralUnlimitedNatural(owner)
            {
                Value = value
            };
        }

        /// <summary>
        /// Blank or unparsable text returns null before the owner is checked, so a null owner
        /// throws only when the text is a valid integer.
        /// </summary>
        public static ILiteralInteger ParseLiteralInteger(IElement owner, string stringValue)
        {
            if (string.IsNullOrWhiteSpace(stringValue))
            {
                return null;
            }

            // int.TryParse uses the current culture and integer style. Surrounding spaces and a
            // leading sign are accepted, so " -12 " gives -12, while "1.5" or a value outside the
            // Int32 range gives null.
            if (!int.TryParse(stringValue, out int intValue))
            {
                return null;
            }

            return CreateLiteralInteger(owner, intValue);
        }

        public static ILiteralBoolean ParseLiteralBoolean(IElement owner, string stringValue)
        {
            if (string.IsNullOrWhiteSpace(stringValue))
            {
                return null;
            }

            // Trimming and lower-casing make " TRUE " read as true. Only true/1 and false/0 are
            // recognized, so "yes" gives null.
            string lowerString = stringValue.Trim().ToLower();
            switch (lowerString)
            {
                case "true":
                case "1":
                    return CreateLiteralBoolean(owner, true);
                case "false":
                case "0":
                    return CreateLiteralBoolean(owner, false);
                default:
                    return null;
            }
        }

        public static ILiteralReal ParseLiteralReal(IElement owner, string stringValue)
        {
            if (string.IsNullOrWhiteSpace(stringValue))
            {
                return null;
            }

            // Parsing ignores the machine culture and allows thousands separators and a decimal
            // point but no exponent, so "1,234.5" gives 1234.5 while "1e3" gives null.
            if (!double.TryParse(stringValue, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double realValue))
            {
                return null;
            }

            return CreateLiteralReal(owner, realValue);
        }
    }
}
