/*
 * Generates TypeScript typings for one profile: the enumerations it owns, interfaces for each
 * named stereotype, and type-guard helper functions. The constructor captures the profile, its
 * non-blank-named stereotypes and two derived names. WriteTypingsForProfile then runs, over the
 * same writer and in this order, PackagedElementsWriter, WriteTypingsForStereotype for each
 * stereotype, and the stereotype and type utility writers. The generated code refers to the
 * '@yellicode/elements' module through the `elements` alias, so the output needs the import line
 * written by WriteElementsImportStatement.
 */
using CodeGen.Model;
using CodeGen.Model.Extensions;
using Yellicode.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CodeGen.Modeler.Services.Typings
{
    class ProfileTypingsWriter : TypingsWriterBase
    {
        private static readonly ElementType[] _memberedClassifierSubElementTypes = new ElementType[] { ElementType.Property, ElementType.Operation };
        private readonly IProfile _profile;
        /// <summary>
        /// Holds only stereotypes with non-blank names. It is never null, so later loops need no
        /// null checks.
        /// </summary>
        private readonly List<IStereotype> _stereotypes;
        private readonly string _safeProfileName;
        /// <summary>
        /// Safe profile name guaranteed to end in "Profile". It is used to name the generated
        /// `has...` function.
        /// </summary>
        private readonly string _safeProfileNameWithProfile;

        public ProfileTypingsWriter(IProfile profile)
        {
            _profile = profile ?? throw new ArgumentNullException(nameof(profile));
            // A null result from GetStereotypes becomes an empty list, so a profile without
            // stereotypes still writes its enums and type helpers.
            _stereotypes = profile.GetStereotypes()?.Where(s => !string.IsNullOrWhiteSpace(s.Name))?.ToList() ?? new List<IStereotype>();
            _safeProfileName = profile.GetSafeName();
            // Example: "Domain" becomes "DomainProfile". "DomainProfile" and "domainprofile" are
            // kept as they are, because the suffix test ignores case.
            _safeProfileNameWithProfile = _safeProfileName.EndsWith("Profile", StringComparison.OrdinalIgnoreCase) ? _safeProfileName : _safeProfileName + "Profile";
        }
        public static void WriteElementsImportStatement(TextWriter writer)
        {
            // Binds the `elements` alias (MODEL_ALIAS) that every generated signature in this
            // class refers to.
            writer.WriteLine($"import * as elements from '@yellicode/elements';"); // elements reference
        }
        public void WriteTypingsForProfile(TextWriter writer)
        {
            // Enumerations are written before the stereotype interfaces, which may use them as
            // property types.
            PackagedElementsWriter.WritePackagedElementsRecursive(writer, _profile); // The classes used by the stereotypes

            writer.WriteLine();
            foreach (var stereotype in _stereotypes)
                WriteTypingsForStereotype(writer, stereotype);

            writer.WriteLine();
            WriteUtilityFunctionsForStereoTypes(writer);
            WriteUtilityFunctionsForTypes(writer);
        }

        private void WriteUtilityFunctionsForStereoTypes(TextWriter writer)
        {
            // write a function to get a boolean value from the profile indicating if the profile is applied
            WriteJsDocComments(writer, 0, $"Gets a boolean value indicating if the package has the '{_profile.Name}' profile applied to it.");
            // Example for profile "Domain": `export function hasDomainProfile(element:
            // elements.Package | null): boolean`. Its body tests the profile by Id, not by name.
            writer.WriteLine($"export function has{ _safeProfileNameWithProfile }(element: elements.Package | null): boolean {{");
            writer.WriteLine($"    return elements.ProfileUtility.hasProfileId(element, '{_profile.Id}');");
            writer.WriteLine("}");

            // write a method for each stereotype to check if it is applied
            foreach (var stereotype in _stereotypes)
            {
                var safeStereotypeName = stereotype.GetSafeName();
                // A stereotype with null or empty Extends gets no `is` function, because there is
                // no metaclass to type its parameter.
                var stereoTypeExtensions = stereotype.Extends?.Select(e => e.MetaClass)?.ToList();
                if (stereoTypeExtensions != null && stereoTypeExtensions.Count > 0)
                {
                    WriteJsDocComments(writer, 0, $"Asserts that the element has the '{stereotype.Name}' stereotype applied to it.");
                    // One metaclass gives a single function with a type-predicate return. Several
                    // metaclasses give TypeScript overload signatures, one per metaclass, followed
                    // by one implementation signature taking `any` and returning boolean, which
                    // owns the shared body. Example: stereotype Entity extending Class and
                    // Interface writes `isEntity(element: elements.Class | null): element is
                    // EntityClass;`, the same line for Interface, then `isEntity(element: any |
                    // null): boolean {`.
                    if (stereoTypeExtensions.Count == 1)
                    {
                        var metaClass = stereoTypeExtensions[0];
                        writer.WriteLine($"export function is{safeStereotypeName}(element: {MODEL_ALIAS}.{metaClass}): element is {safeStereotypeName}{metaClass} {{");
                    }
                    else
                    {
                        foreach (var metaClass in stereoTypeExtensions)
                        {
                            writer.WriteLine($"export function is{safeStereotypeName}(element: {MODEL_ALIAS}.{metaClass} | null): element is {safeStereotypeName}{metaClass};");
                        }
                        writer.WriteLine($"export function is{safeStereotypeName}(element: any | null): boolean {{");
                    }
                    // Both branches share this body. The check matches the stereotype by Id, so
                    // renaming a stereotype does not change the generated check.
                    writer.WriteLine($"    return elements.ProfileUtility.hasStereotypeId(element, '{stereotype.Id}');");
                    writer.WriteLine("}");
                }
            }
        }

        private void WriteUtilityFunctionsForTypes(TextWriter writer)
        {
            // write a method to check if an element is a certain type
            foreach (var modelType in _profile.GetAllTypes().Where(t => !t.IsStereotype()))
            {
                // Capitalizing gives camel-cased TypeScript names; a type named "money" yields
                // `isMoney`.
                var typeNameCapitalized = NameUtility.Capitalize(modelType.GetSafeName());
                writer.WriteLine();
                WriteJsDocComments(writer, 0, $"Gets a boolean value indicating if the element is a {modelType.Name} from the '{_profile.Name}' profile.");
                writer.WriteLine($"export function is{typeNameCapitalized}(element: elements.Element | null): boolean {{");
                // The generated guard returns false for null or undefined before reading `id`.
                writer.WriteLine(@"    if (!element) return false;");
                // The element is matched by comparing its id to the model type's Id.
                writer.WriteLine($"    return element.id === '{modelType.Id}';");
                writer.WriteLine("}");
            }
        }
        private void ExtendModelInterfacesForProfile(TextWriter writer)
        {
            WriteJsDocComments(writer, 0, $"Extends the standard profile with helper properties for the '{_profile.Name}' profile."); // header
            writer.WriteLine("declare module '@yellicode/elements' {");
            writer.WriteLine("    interface Package {");
            WriteJsDocComments(writer, 2, $"Gets a boolean value indicating if the package has the '{_profile.Name}' profile applied to it.");
            writer.WriteLine($"        hasProfile_{_safeProfileName}?: boolean;");
            writer.WriteLine("    }");
            // group all stereotypes for Class, Enumeration
            // That is: put all stereotypes with a meta class of Class (regardless of the actual stereotype extension) in an array
            foreach (var stereotypesForElementType in StereotypeUtility.GetStereotypesByMetaClass(_stereotypes, includeParentStereotypes: false))
            {
                // Write an extension interface for all stereotypes for this element type. E.g.
                /* 
                interface Class {
                    is_AggregateEntity?: boolean;
                    as_AggregateEntity?: AggregateEntityClass;
                    
                    is_Entity?: boolean;
                    as_Entity?: EntityClass;
                }
                */
                var elementToExtend = stereotypesForElementType.Key;
                writer.WriteLine($"{INDENT_STRING}interface {elementToExtend} {{");
                foreach (var stereotypeForElementType in stereotypesForElementType.Value)
                {
                    var stereotypeName = stereotypeForElementType.GetSafeName();
                    WriteJsDocComments(writer, 2, $"Gets a boolean value indicating if the {elementToExtend} has the '{stereotypeForElementType.Name}' stereotype applied to it.");
                    writer.WriteLine($"        is_{stereotypeName}?: boolean;");
                    WriteJsDocComments(writer, 2, $"Casts the {elementToExtend} to the {stereotypeName} stereotype {elementToExtend}.",
                        $"This property merely provides a shortcut for a TypeScript cast such as '(myInstance as any as {stereotypeName}{elementToExtend})'.",
                        $"Use is_{stereotypeName} to check if the cast is safe.");
                    writer.WriteLine($"{INDENT_STRING_DOUBLE}as_{stereotypeName}?: {stereotypeName}{elementToExtend};");
                }
                writer.WriteLine("    }");
            }
            writer.WriteLine("}");
        }
        private void WritePackageableElementAccessorsForProfile(TextWriter writer)
        {
            foreach (var stereotype in _stereotypes)
            {
                var stereotypeName = stereotype.GetSafeName();
                var metaclasses = stereotype.Extends.Select(ext => ext.MetaClass).Where(elementType => elementType.IsPackageableElement()).ToList();
                if (metaclasses.Count > 0)
                {
                    WriteSubElementAccessorsForElementTypes(writer, metaclasses);

                    // PackageableElement accessors
                    WriteJsDocComments(writer, 1, $"Gets all packaged elements to which the '{stereotype.Name}' stereotype is applied.");
                    writer.WriteLine($"    getPackagedElementsOf{stereotypeName}(): elements.PackageableElement[];");
                }
            }

            // Package accessors
            WriteJsDocComments(writer, 1, $"Gets all owned packages to which the '{_profile.Name}' profile is applied.");
            writer.WriteLine($"    getPackagesOf{_safeProfileName}(): {_safeProfileName}Package[];");
        }

        /// <summary>
        /// Writes one `{Stereotype}{MetaClass}` interface per extended metaclass. For a metaclass
        /// that passes IsMemberedClassifier, the interface body is empty and it extends
        /// `{Stereotype}Classifier`. That classifier interface is written once afterwards and
        /// carries the stereotypeName and meta properties. Other metaclasses carry those members
        /// directly. Example: Entity extends classifier metaclass X and non-classifier Y. The
        /// output is `EntityX extends elements.X, EntityClassifier {}`, then `EntityY extends
        /// elements.Y { stereotypeName…; props }`, then `EntityClassifier { stereotypeName…; props
        /// }`.
        /// </summary>
        private void WriteTypingsForStereotype(TextWriter writer, IStereotype stereotype)
        {
            if (stereotype == null) throw new ArgumentNullException(nameof(stereotype));
            // A null Extends is reported as a TypeScript comment line. A non-null but empty
            // Extends writes nothing at all, because the loop never runs and the flag stays false.
            if (stereotype.Extends == null)
            {
                writer.WriteLine("// Stereotype '" + stereotype.Name + "' is omitted because it does not extend any meta classes");
                return;
            }
            // Write an interface for the stereotype. This can be a 'Class' interface, and/or a generic interface for Packages, Classes, Enumerations etc.

            var metaProperties = stereotype.OwnedAttributes?.WhereIsVisible(true).ToList() ?? new List<IProperty>();
            // The sorted list is shared by every interface written for this stereotype, so all of
            // them list properties in the same order.
            metaProperties.Sort(OrderedElementComparer.Instance);
            var safeStereotypeName = stereotype.GetSafeName();

            // Write an interface for each meta class that the stereotype extends
            bool hasClassifierInterface = false;
            foreach (var elementType in stereotype.Extends.Select(e => e.MetaClass))
            {
                writer.WriteLine();
                // Is the stereotype applied to a ClassifierElementType? Than add a specialized element type to the interface
                if (elementType.IsMemberedClassifier())
                {
                    // The flag ensures the shared Classifier interface is written at most once,
                    // even when several classifier metaclasses are extended.
                    hasClassifierInterface = true;
                    WriteJsDocComments(writer, stereotype, elementType);
                    writer.Write($"export declare interface {safeStereotypeName}{elementType}");
                    WriteStereotypeExtends(writer, stereotype, safeStereotypeName, elementType);
                    writer.WriteLine(" {");
                    writer.WriteLine("}");
                }
                else
                {
                    WriteNonClassifierInterface(writer, safeStereotypeName, stereotype, metaProperties, elementType);
                }
            }
            if (hasClassifierInterface)
            {
                // Write a separate interface with common properties for classifier-based elements
                writer.WriteLine();
                WriteBaseClassifierInterface(writer, stereotype, safeStereotypeName, metaProperties);
            }
        }

        /// <summary>
        /// Writes the interface for a metaclass that is not a membered classifier, with the
        /// stereotype members placed directly in the body.
        /// </summary>
        private void WriteNonClassifierInterface(TextWriter writer, string safeStereotypeName, IStereotype stereotype, ICollection<IProperty> metaProperties, ElementType elementType)
        {
            WriteJsDocComments(writer, stereotype, elementType);
            writer.Write($"export declare interface {safeStereotypeName}{elementType}");
            WriteStereotypeExtends(writer, stereotype, safeStereotypeName, elementType);
            writer.WriteLine(" {");
            WriteStereotypeNameProperty(writer, stereotype);
            foreach (var metaProperty in metaProperties)
            {
                WriteMetaProperty(writer, metaProperty);
            }
            writer.WriteLine("}");
        }
        /// <summary>
        /// Has no extends clause. Classifier interfaces inherit its members through the
        /// `{Stereotype}Classifier` entry added by WriteStereotypeExtends.
        /// </summary>
        private void WriteBaseClassifierInterface(TextWriter writer, IStereotype stereotype, string safeStereotypeName, ICollection<IProperty> metaProperties)
        {
            writer.Write($"export declare interface {safeStereotypeName}Classifier");
            writer.WriteLine(" {");
            WriteStereotypeNameProperty(writer, stereotype);
            foreach (var metaProperty in metaProperties)
            {
                WriteMetaProperty(writer, metaProperty);
            }
            writer.WriteLine("}");
        }
        /// <summary>
        /// Builds the extends list in this order: `elements.{MetaClass}`, then
        /// `{Stereotype}Classifier` for membered classifiers, then `{Parent}{MetaClass}` for each
        /// direct parent stereotype. Example: metaclass Y fails IsMemberedClassifier, and
        /// stereotype Aggregate has parent Entity, which also extends Y. The result is ` extends
        /// elements.Y, EntityY`.
        /// </summary>
        private void WriteStereotypeExtends(TextWriter writer, IStereotype stereotype, string safeStereotypeName, ElementType elementType)
        {
            var extendsCollection = new List<string>();
            extendsCollection.Add($"{MODEL_ALIAS}.{elementType}");
            if (elementType.IsMemberedClassifier())
                extendsCollection.Add(safeStereotypeName + "Classifier");

            // A null parent collection skips the parent step. OfType drops parents that are not
            // stereotypes.
            var parents = stereotype.GetParents()?.OfType<IStereotype>();
            if (parents != null)
            {
                foreach (var parent in parents)
                {
                    // Only add parent interfaces if they extend the specified type, e.g. 'elements.Package'
                    // otherwise we would end up with parent interfaces multiple times
                    if (parent.ExtendsElementType(elementType))
                    {
                        var typingsInterfaceName = $"{parent.GetSafeName()}{elementType}";
                        extendsCollection.Add(typingsInterfaceName);
                    }
                }
            }
            if (extendsCollection.Count > 0)
            {
                writer.Write(" extends ");
                writer.Write(string.Join(", ", extendsCollection));
            }
        }

        [Obsolete("Writing accessors is currently disabled", true)]
        private void WriteSubElementAccessors(TextWriter writer, ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Enumeration:
                    WriteSubElementAccessorsForElementTypes(writer, new ElementType[] { ElementType.EnumerationLiteral });
                    break;
                case ElementType.Operation:
                    WriteSubElementAccessorsForElementTypes(writer, new ElementType[] { ElementType.Parameter });
                    break;
            }
        }

        private void WriteSubElementAccessorsForElementTypes(TextWriter writer, IEnumerable<ElementType> subElementTypes)
        {
            // Generate a method for each stereotype to get all elements to the sub element type to which the stereotype is applied
            foreach (var subElementType in subElementTypes)
            {
                var isPackageableElement = subElementType.IsPackageableElement();
                foreach (var stereotype in _stereotypes.Where(s => s.Extends.Any(e => e.MetaClass == subElementType)))
                {
                    var stereotypeName = stereotype.GetSafeName();
                    if (isPackageableElement)
                    {
                        WriteJsDocComments(writer, 1, $"Gets all {subElementType} elements to which the '{stereotype.Name}' stereotype is applied.");
                        writer.WriteLine($"{INDENT_STRING}get{GetPluralElementTypeName(subElementType)}Of{stereotypeName}(): {stereotypeName}{subElementType}[];");
                    }
                    else
                    {
                        WriteJsDocComments(writer, 1, $"Gets all owned {subElementType} elements to which the '{stereotype.Name}' stereotype is applied.");
                        writer.WriteLine($"{INDENT_STRING}getOwned{GetPluralElementTypeName(subElementType)}Of{stereotypeName}(): {stereotypeName}{subElementType}[];");
                    }
                }
            }
        }
        private static void WriteStereotypeNameProperty(TextWriter writer, IStereotype stereotype)
        {
            WriteJsDocComments(writer, 1, $"Gets the name of the '{stereotype.Name}' stereotype.");
            // The property is typed as a string literal, so TypeScript can narrow on
            // stereotypeName.
            writer.WriteLine($"     stereotypeName: '{stereotype.Name}';");
        }
        private static void WriteMetaProperty(TextWriter writer, IProperty metaProperty)
        {
            WriteJsDocComments(writer, metaProperty);
            // Only optional single-valued properties get `?`; multi-valued ones stay required.
            // Example: an optional single-valued Integer property named size writes `    size?:
            // number;`. When GetTypeName returns null, the type falls back to `any`.
            var optional = metaProperty.IsOptionalAndSinglevalued() ? "?" : "";
            // IndentBy 1, because we are in an interface
            writer.WriteLine(INDENT_STRING + metaProperty.Name + optional + ": " + (GetTypeName(metaProperty) ?? "any") + ";");
        }
        private static void WriteJsDocComments(TextWriter writer, IStereotype stereotype, ElementType elementType)
        {
            string description = stereotype.GetFirstCommentBody();
            if (!string.IsNullOrWhiteSpace(description))
            {
                // The stereotype name is prefixed only when there is a description. A blank
                // description is later dropped by the base writer, leaving only the "Represents
                // a…" line.
                description = stereotype.Name + ": " + description;
            }
            WriteJsDocComments(writer, 0, $"Represents a {elementType} to which the '{stereotype.Name}' stereotype has been applied.", description);
        }
    }
}
