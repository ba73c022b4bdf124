/*
 * Builds an in-memory test model for the code generator. The model is a root package holding
 * enumerations, a custom data type, an interface hierarchy, an abstract class with a concrete
 * subclass, nested sub packages, a multiplicity test class, associations and a package that
 * applies WebApi stereotypes. BuildModel is the entry point: it calls the private helpers in turn
 * and collects each result in one list, which becomes the root's packaged elements. Elements refer
 * to each other by id strings, such as owner ids, type ids like "string_id" and association ends,
 * not by object references. The profiles model must be built before BuildModel runs, because the
 * profile application package looks up stereotypes, meta-properties and enumerations in it by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model.Serializable
{
    public class TestModelBuilder
    {
        /// <summary>
        /// These constants are passed to the factory as element names and are also reused as the
        /// ids that other elements point to. For example, CUSTOM_TYPE_ID serves as a property and
        /// parameter type, and the class constants serve as owner ids of members.
        /// </summary>
        private const string ROOT_ID = "My Test Model";
        private const string CUSTOM_TYPE_ID = "MyDataType";
        private const string BASE_INTERFACE1_ID = "BaseInterface1";
        private const string BASE_INTERFACE2_ID = "BaseInterface2";
        private const string DERIVED_INTERFACE_ID = "DerivedInterface";
        private const string ABSTRACT_CLASS1_ID = "AbstractClass1";
        private const string ABSTRACT_CLASS2_ID = "AbstractClass2";
        private const string IMPLEMENTATION_CLASS_ID = "ImplementationClass";
        private const string MULTIPLICITY_CLASS_ID = "MultiplicitiesClass";

        /// <summary>
        /// Class names for the association test package. CUSTOMER_CLASS_ID is also used as a
        /// parameter type in the profile application package.
        /// </summary>
        private const string CUSTOMER_CLASS_ID = "Customer";
        private const string ORDER_CLASS_ID = "Order";
        private const string ADDRESS_CLASS_ID = "Addres";

        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private TestModelBuilder()
        {
        }

        /// <summary>
        /// Pass the same profiles instance that is stored on the document. The WebApi enumeration
        /// ids are created anew on each BuildProfiles call, and the tagged values built here copy
        /// those ids, so a model built from another profiles instance would point at ids that are
        /// not in it.
        /// </summary>
        public static IModelData BuildModel(IModelData profiles)
        {
            ModelData rootModel = ElementDataFactory.CreatePackagableElement<ModelData>(ROOT_ID, VisibilityKind.Public, "This is the root package.");
            List<IPackageableElementData> packagedElements = new List<IPackageableElementData>();
            // Elements are kept in the order they are added. Name sorting is only recorded on the
            // root here; nothing in this method reorders the list.
            rootModel.Sorting = PackageSortingKind.Name;

            // Add enumerations
            packagedElements.Add(ElementDataFactory.CreateEnumeration("MyStringEnumeration", VisibilityKind.Public, "My enumeration with a string base type", new[] { "Value1", "Value2", "Value3" }));
            // The int array makes this the int-based counterpart of the string enumeration above,
            // with the literals 0 through 3.
            packagedElements.Add(ElementDataFactory.CreateEnumeration("MyIntEnumeration", VisibilityKind.Public, "My enumeration with a int base type", new[] { 0, 1, 2, 3 }));

            // Add custom type
            packagedElements.Add(ElementDataFactory.CreatePackagableElement<DataTypeData>(CUSTOM_TYPE_ID, VisibilityKind.Public, "My custom data type."));

            // Add a few interfaces
            IInterfaceData baseInterface1 = CreateInterface(BASE_INTERFACE1_ID, VisibilityKind.Public, true, "Base interface 1");
            packagedElements.Add(baseInterface1);

            // BaseInterface2 extends BaseInterface1, and DerivedInterface below extends both. This
            // forms a diamond: DerivedInterface reaches BaseInterface1 directly and again through
            // BaseInterface2.
            IInterfaceData baseInterface2 = CreateInterface(BASE_INTERFACE2_ID, VisibilityKind.Public, true, "The base interface 2");
            baseInterface2.Generalizations = new List<IGeneralizationData> { ElementDataFactory.CreateGeneralization(baseInterface2, baseInterface1) };
            packagedElements.Add(baseInterface2);

            IInterfaceData derivedInterface = CreateInterface(DERIVED_INTERFACE_ID, VisibilityKind.Public, true, "The derived interface");
            derivedInterface.Generalizations = new List<IGeneralizationData>
            {
                ElementDataFactory.CreateGeneralization(derivedInterface, baseInterface1),
                ElementDataFactory.CreateGeneralization(derivedInterface, baseInterface2)
            };
            packagedElements.Add(derivedInterface);

            // Add an abstract class with an abstract operation
            IClassData abstractClass = ElementDataFactory.CreateClass(ABSTRACT_CLASS1_ID, VisibilityKind.Public, "Abstract class with only abstract operations.", true,
                new List<IPropertyData>() { ElementDataFactory.CreateProperty(ABSTRACT_CLASS1_ID, "AbstractClass1Property", VisibilityKind.Protected, "string_id", "Base class property") },
                new List<IOperationData>() { ElementDataFactory.CreateOperation(ABSTRACT_CLASS1_ID, "AbstractClass1Operation", VisibilityKind.Public, "boolean_id", "Abstract BooleanOperation.", true) });
            // The abstract class has a protected string property and a boolean operation created
            // with a trailing true, both owned through ABSTRACT_CLASS1_ID. The same object is then
            // passed to the implementation class as its base.
            packagedElements.Add(abstractClass);

            // Add an implementation class
            packagedElements.Add(CreateImplementationClass(abstractClass, derivedInterface));

            // Add 2 sub packages
            PackageData subPackage1 = ElementDataFactory.CreatePackagableElement<PackageData>("SubPackage 1", VisibilityKind.Public, "This is sub package 1");
            // Each sub package holds two empty child packages and an int enumeration created with
            // no literals or comment, giving two levels of nesting below the root.
            subPackage1.PackagedElements = new List<IPackageableElementData>
            {
                ElementDataFactory.CreatePackagableElement<PackageData>("SubPackage 1.1", VisibilityKind.Public, "This is sub package 1.1"),
                ElementDataFactory.CreatePackagableElement<PackageData>("SubPackage 1.2", VisibilityKind.Public, "This is sub package 1.2"),
                ElementDataFactory.CreateEnumeration<int>("SubEnumeration 1", VisibilityKind.Public)
            };
            packagedElements.Add(subPackage1);

            PackageData subPackage2 = ElementDataFactory.CreatePackagableElement<PackageData>("SubPackage 2", VisibilityKind.Public, "This is sub package 2");
            subPackage2.PackagedElements = new List<IPackageableElementData>
            {
                ElementDataFactory.CreatePackagableElement<PackageData>("SubPackage 2.1", VisibilityKind.Public, "This is sub package 2.1"),
                ElementDataFactory.CreatePackagableElement<PackageData>("SubPackage 2.2", VisibilityKind.Public, "This is sub package 2.2"),
                ElementDataFactory.CreateEnumeration<int>("SubEnumeration 2", VisibilityKind.Public)
            };
            packagedElements.Add(subPackage2);

            // Add a class with some multiplicity tests
            packagedElements.Add(CreateMultiplicitiesTestClass());

            // Add associations 
            packagedElements.AddRange(CreateAssociations());

            // Add stereotype application
            packagedElements.Add(CreateProfileApplicationPackage(profiles));

            // Assigned only after every helper has run, so the root gets the complete list in the
            // order the elements were added.
            rootModel.PackagedElements = packagedElements;
            return rootModel;
        }

        /// <summary>
        /// Builds a concrete class that extends the abstract class and realizes each interface in
        /// baseInterfaces. It has five properties and three operations. BuildModel passes only
        /// DerivedInterface, so BaseInterface1 and BaseInterface2 are reached through that
        /// interface's generalizations rather than being realized directly.
        /// </summary>
        private static IClassData CreateImplementationClass(IClassData abstractClass, params IInterfaceData[] baseInterfaces)
        {
            // Create a property that starts with an F and make it the first one in the list. The generated interface should still place 'Id' first, because it always does and, but the next name
            // should be this property.
            IPropertyData firstOrderedProperty = ElementDataFactory.CreateProperty(IMPLEMENTATION_CLASS_ID, "FirstOrderedProperty", VisibilityKind.Public, "string_id", "This property should come first, even though it starts with an F. And it is composite.");
            firstOrderedProperty.Order = 1; // Make sure that the 'Id' comes first.
            firstOrderedProperty.Aggregation = AggregationKind.Composite; // Should be ignored by typings.
            // FirstOrderedProperty sits last in this list, so only its Order value can move it
            // forward. OperationWithNoReturnType passes null as its type id.
            IClassData implementationClass = ElementDataFactory.CreateClass(IMPLEMENTATION_CLASS_ID, VisibilityKind.Public, "Implements several properties.", false,
                new List<IPropertyData>()
                {
                    ElementDataFactory.CreateProperty(IMPLEMENTATION_CLASS_ID, "CustomTypeProperty", VisibilityKind.Public, CUSTOM_TYPE_ID, "A property of CustomType."),
                    ElementDataFactory.CreateProperty(IMPLEMENTATION_CLASS_ID, "StringProperty", VisibilityKind.Public, "string_id", "A string property."),
                    ElementDataFactory.CreateProperty(IMPLEMENTATION_CLASS_ID, "StringCollectionProperty", VisibilityKind.Public, "string_id", "A string collection property.", true),
                    ElementDataFactory.CreateProperty(IMPLEMENTATION_CLASS_ID, "PropertyWithAVeryVeryVeryLongName", VisibilityKind.Public, "string_id", "A string property with a long name."),
                    firstOrderedProperty
                },
                new List<IOperationData>()
                {
                    ElementDataFactory.CreateOperation(IMPLEMENTATION_CLASS_ID, "BooleanOperation", VisibilityKind.Public, "boolean_id", "Implementation of BooleanOperation."),
                    ElementDataFactory.CreateOperation(IMPLEMENTATION_CLASS_ID, "OperationWithNoReturnType", VisibilityKind.Public, null)
                });

            var myOperation = CreateOperationWithParameters(IMPLEMENTATION_CLASS_ID);
            // Adds to the operation list the created class already holds instead of replacing it,
            // so the two operations above stay in place ahead of this one.
            implementationClass.OwnedOperations.Add(myOperation);

            // Add generalization.
            implementationClass.Generalizations = new List<IGeneralizationData> { ElementDataFactory.CreateGeneralization(implementationClass, abstractClass) };

            List<IInterfaceRealizationData> interfaceRealizations = new List<IInterfaceRealizationData>();
            foreach (IInterfaceData contract in baseInterfaces)
            {
                // Each realization id is derived from the contract id: an interface with id X
                // gives X_Realization. Contract stores the interface id, not the interface object.
                interfaceRealizations.Add(new InterfaceRealizationData { Id = contract.Id + "_Realization", Contract = contract.Id });
            }
            implementationClass.InterfaceRealizations = interfaceRealizations;

            return implementationClass;
        }

        /// <summary>
        /// Builds OperationWithParameters for the given owner with four in-parameters in a fixed
        /// order: an integer with default 5, a string collection, a string with default
        /// "theDefaultValue", and a parameter of the custom data type. The operation is created
        /// first because each parameter takes the operation's id as its owner. Each parameter is
        /// appended to OwnedParameters in turn, so the list order is the signature order.
        /// </summary>
        private static IOperationData CreateOperationWithParameters(string ownerId)
        {
            var myOperation = ElementDataFactory.CreateOperation(ownerId, "OperationWithParameters", VisibilityKind.Public, null);
            var defaultIntParameter = ElementDataFactory.CreateParameter(myOperation.Id, "parameterWithDefaultInt", ParameterDirectionKind.In, "integer_id", "Parameter with a simple type and a default value.");
            // Defaults are literal value specifications, not plain values: an integer literal here
            // and a string literal for the string parameter below.
            defaultIntParameter.DefaultValue = ElementDataFactory.CreateLiteralInteger(5);
            myOperation.OwnedParameters.Add(defaultIntParameter);

            // The trailing true, as on StringCollectionProperty, is what separates this from a
            // single string parameter.
            var collectionParameter = ElementDataFactory.CreateParameter(myOperation.Id, "collectionParameter", ParameterDirectionKind.In, "string_id", "Parameter with a collection type.", true);
            myOperation.OwnedParameters.Add(collectionParameter);

            var defaultStringParameter = ElementDataFactory.CreateParameter(myOperation.Id, "parameterWithDefaultString", ParameterDirectionKind.In, "string_id", "Parameter with a simple type and a default value.");
            defaultStringParameter.DefaultValue = ElementDataFactory.CreateLiteralString("theDefaultValue");
            myOperation.OwnedParameters.Add(defaultStringParameter);

            var complexTypeParameter = ElementDataFactory.CreateParameter(myOperation.Id, "complexTypeParameter", ParameterDirectionKind.In, CUSTOM_TYPE_ID, "Parameter with a complex type.");
            myOperation.OwnedParameters.Add(complexTypeParameter);
            return myOperation;
        }

        /// <summary>
        /// Builds a class with five integer properties that cover the multiplicity bound cases:
        /// exactly 5, exactly 0, 0 to 5, 0 to unlimited, and 5 to unlimited. Each name spells its
        /// range; for example, Multiplicity_0_to_* has lower bound 0 and upper bound Infinity.
        /// </summary>
        private static IClassData CreateMultiplicitiesTestClass()
        {
            var prop5 = ElementDataFactory.CreateProperty(MULTIPLICITY_CLASS_ID, "Multiplicity_5", VisibilityKind.Public, "integer_id", null);
            // The chained assignment evaluates the factory call once, so the lower and upper
            // bounds share one literal instance of 5.
            prop5.LowerValue = prop5.UpperValue = ElementDataFactory.CreateLiteralInteger(5);

            var prop0 = ElementDataFactory.CreateProperty(MULTIPLICITY_CLASS_ID, "Multiplicity_0", VisibilityKind.Public, "integer_id", null);
            prop0.LowerValue = prop0.UpperValue = ElementDataFactory.CreateLiteralInteger(0);

            var prop0to5 = ElementDataFactory.CreateProperty(MULTIPLICITY_CLASS_ID, "Multiplicity_0_to_5", VisibilityKind.Public, "integer_id", null);
            prop0to5.LowerValue = ElementDataFactory.CreateLiteralInteger(0);
            prop0to5.UpperValue = ElementDataFactory.CreateLiteralInteger(5);

            var prop0toMany = ElementDataFactory.CreateProperty(MULTIPLICITY_CLASS_ID, "Multiplicity_0_to_*", VisibilityKind.Public, "integer_id", null);
            prop0toMany.LowerValue = ElementDataFactory.CreateLiteralInteger(0);
            // An unbounded upper value uses an unlimited natural literal set to Infinity instead
            // of an integer literal.
            prop0toMany.UpperValue = ElementDataFactory.CreateLiteralUnlimitedNaturalData(UnlimitedNatural.Infinity);

            var prop5toMany = ElementDataFactory.CreateProperty(MULTIPLICITY_CLASS_ID, "Multiplicity_5_to_*", VisibilityKind.Public, "integer_id", null);
            prop5toMany.LowerValue = ElementDataFactory.CreateLiteralInteger(5);
            prop5toMany.UpperValue = ElementDataFactory.CreateLiteralUnlimitedNaturalData(UnlimitedNatural.Infinity);

            // Properties are listed as 0, 5, 0..5, 0..*, 5..*, which differs from their creation
            // order. Null is passed for the operations.
            return ElementDataFactory.CreateClass(MULTIPLICITY_CLASS_ID, VisibilityKind.Public, "Implements several properties.", false,
                new List<IPropertyData>() { prop0, prop5, prop0to5, prop0toMany, prop5toMany },
                null);
        }

        /// <summary>
        /// Creates an interface from nameAndId, which is passed to the factory and also used as the
        /// owner id of any members. With addMembers true, it gets two protected string properties
        /// and two public boolean operations named from nameAndId. For example, BaseInterface1
        /// gives BaseInterface1Property1, BaseInterface1Property2, BaseInterface1Operation1 and
        /// BaseInterface1Operation2. With false, the member lists stay as the factory made them.
        /// </summary>
        public static IInterfaceData CreateInterface(string nameAndId, VisibilityKind visibility, bool addMembers, string ownedComments = null)
        {
            InterfaceData myInterface = ElementDataFactory.CreatePackagableElement<InterfaceData>(nameAndId, visibility, ownedComments);
            if (addMembers)
            {
                myInterface.OwnedAttributes = new List<IPropertyData>() {
                        ElementDataFactory.CreateProperty(nameAndId, nameAndId + "Property1", VisibilityKind.Protected, "string_id"),
                        ElementDataFactory.CreateProperty(nameAndId, nameAndId + "Property2", VisibilityKind.Protected, "string_id")};
                myInterface.OwnedOperations = new List<IOperationData>() {
                        ElementDataFactory.CreateOperation(nameAndId, nameAndId + "Operation1", VisibilityKind.Public, "boolean_id"),
                        ElementDataFactory.CreateOperation(nameAndId, nameAndId + "Operation2", VisibilityKind.Public, "boolean_id")
                    };
            }

            return myInterface;
        }

        /// <summary>
        /// Returns three elements that BuildModel adds directly to the root: a package holding the
        /// Customer, Order and Addres classes, plus two associations that sit beside that package
        /// rather than inside it.
        /// </summary>
        private static ICollection<IPackageableElementData> CreateAssociations()
        {
            List<IPackageableElementData> result = new List<IPackageableElementData>();

            PackageData associationPackage = ElementDataFactory.CreatePackagableElement<PackageData>("Associations", VisibilityKind.Public, "This package contains some test associations.");

            // Some classes
            IClassData customerClass = ElementDataFactory.CreateClass(CUSTOMER_CLASS_ID, VisibilityKind.Public, "Customer is the client in a binary Customer -> Orders association.");
            IClassData orderClass = ElementDataFactory.CreateClass(ORDER_CLASS_ID, VisibilityKind.Public, "Order is the supplier in a binary Customer -> Orders association.");
            IClassData addressClass = ElementDataFactory.CreateClass(ADDRESS_CLASS_ID, VisibilityKind.Public, "Customer has a property Address, which is also part of an association");
            associationPackage.PackagedElements = new List<IPackageableElementData>() { customerClass, orderClass, addressClass };
            result.Add(associationPackage);

            // Customer -> Orders
            IAssociationData customerToOrdersAssociation = ElementDataFactory.CreateBinaryAssociation("Customer-Orders", CUSTOMER_CLASS_ID, ORDER_CLASS_ID, true, "Customer has 0 or more orders.");
            result.Add(customerToOrdersAssociation);

            // Customer -> VisitAddress: create the 'Address' property and an association based on it.
            IPropertyData customerVisitAddressPart = ElementDataFactory.CreateProperty(customerClass.Id, "VisitAddress", VisibilityKind.Public, addressClass.Id, "This property is also part of an association.");
            // PostalAddress has the same type as VisitAddress but gets no association, giving a
            // contrast case next to the associated property.
            IPropertyData customerPostalAddressPart = ElementDataFactory.CreateProperty(customerClass.Id, "PostalAddress", VisibilityKind.Public, addressClass.Id, "This property is not yet part of an association.");
            // Set after customerClass was already put in the package list. The list holds the same
            // object, so the package sees these attributes.
            customerClass.OwnedAttributes = new List<IPropertyData>() { customerVisitAddressPart, customerPostalAddressPart };

            // Unlike Customer-Orders, which is built from two class ids, this association uses the
            // existing VisitAddress property as one end. Casting null to string makes overload
            // resolution pick a string-typed comment parameter.
            IAssociationData customerToVisitAddressAssociation = ElementDataFactory.CreateBinaryAssociation("Customer-VisitAddress", CUSTOMER_CLASS_ID, customerVisitAddressPart, false, (string)null);
            result.Add(customerToVisitAddressAssociation);
            return result;
        }

        /// <summary>
        /// Builds a package that applies the WebApi profile. It holds a CustomerController class
        /// with the controller stereotype, an AddCustomer operation with the action stereotype and
        /// a stereotyped parameter, and an UpdateCustomer operation with no stereotype. Every
        /// lookup uses First, so any profile, stereotype, meta-property or enumeration missing from
        /// profiles under its expected constant name throws InvalidOperationException.
        /// </summary>
        private static IPackageData CreateProfileApplicationPackage(IModelData profiles)
        {
            // We need some profiles and stereotypes.
            IProfileData webApiProfile = profiles.PackagedElements.OfType<IProfileData>().First(p => p.Name == TestProfileBuilder.WEB_API_PROFILE);
            // Materialized once with ToList, because four name lookups follow.
            var webApiStereotypes = webApiProfile.PackagedElements.OfType<IStereotypeData>().ToList();
            IStereotypeData webApiBaseControllerStereotype = webApiStereotypes.First(s => s.Name == TestProfileBuilder.WEB_API_BASE_STEREOTYPE);
            IStereotypeData webApiControllerStereotype = webApiStereotypes.First(s => s.Name == TestProfileBuilder.WEB_API_CONTROLLER_STEREOTYPE);
            IStereotypeData webApiActionStereotype = webApiStereotypes.First(s => s.Name == TestProfileBuilder.WEB_API_ACTION_STEREOTYPE);
            IStereotypeData webApiParameterStereotype = webApiStereotypes.First(s => s.Name == TestProfileBuilder.WEB_API_PARAMETER_STEREOTYPE);

            // We need some metaproperties as well.
            IPropertyData baseControllerAllowAnonymousMetaProperty = webApiBaseControllerStereotype.OwnedAttributes.First(p => p.Name == TestProfileBuilder.WEB_API_ALLOW_ANONYMOUS_METAPROPERTY);
            IPropertyData webApiControllerBaseUriMetaProperty = webApiControllerStereotype.OwnedAttributes.First(p => p.Name == TestProfileBuilder.WEB_API_BASE_URI_METAPROPERTY);
            IPropertyData webApiActionUriMetaProperty = webApiActionStereotype.OwnedAttributes.First(p => p.Name == TestProfileBuilder.WEB_API_URI_METAPROPERTY);
            IPropertyData webApiActionVerbMetaProperty = webApiActionStereotype.OwnedAttributes.First(p => p.Name == TestProfileBuilder.WEB_API_VERB_METAPROPERTY);
            IPropertyData webApiParameterBindingMetaProperty = webApiParameterStereotype.OwnedAttributes.First(p => p.Name == TestProfileBuilder.WEB_API_PARAMETER_BINDING_METAPROPERTY);

            // Some values.
            IEnumerationData webApiVerbsEnumeration = webApiProfile.PackagedElements.OfType<IEnumerationData>().First(e => e.Name == TestProfileBuilder.WEB_API_HTTP_VERBS_ENUM);
            IEnumerationData webApiParameterBindingEnumeration = webApiProfile.PackagedElements.OfType<IEnumerationData>().First(e => e.Name == TestProfileBuilder.WEB_API_PARAMETER_BINDING_ENUM);

            PackageData container = ElementDataFactory.CreatePackagableElement<PackageData>("Web API Profile Application", VisibilityKind.Public, "This package tests the application of profiles.");
            // Profiles and stereotypes are applied through arrays of ids, not object references.
            container.AppliedProfiles = new string[] { webApiProfile.Id };

            var customerController = ElementDataFactory.CreateClass("CustomerController", VisibilityKind.Public);
            customerController.AppliedStereotypes = new string[] { webApiControllerStereotype.Id };
            // Each tagged value pairs a meta-property id with a literal. AllowAnonymous is owned
            // by the abstract base stereotype, which the controller stereotype generalizes, so
            // this sets an inherited meta-property. Here it is false, the same as its default.
            customerController.TaggedValues = new List<ITaggedValueSpecificationData>()
            {
                new TaggedValueSpecificationData(webApiControllerBaseUriMetaProperty.Id, ElementDataFactory.CreateLiteralString("customer")),
                new TaggedValueSpecificationData(baseControllerAllowAnonymousMetaProperty.Id, ElementDataFactory.CreateLiteralBoolean(false)),
            };
            IOperationData addCustomerOperation = ElementDataFactory.CreateOperation(customerController.Id, "AddCustomer", VisibilityKind.Public, "integer_id");
            addCustomerOperation.AppliedStereotypes = new string[] { webApiActionStereotype.Id };
            // The action sets AllowAnonymous to true, unlike the controller's false, so the
            // operation-level value differs from the class-level one. The verb is an enum literal:
            // "POST" is one of the HttpVerbs literals and is paired with that enumeration's id.
            addCustomerOperation.TaggedValues = new List<ITaggedValueSpecificationData>()
            {
                new TaggedValueSpecificationData(webApiActionUriMetaProperty.Id, ElementDataFactory.CreateLiteralString("add")),
                new TaggedValueSpecificationData(webApiActionVerbMetaProperty.Id, ElementDataFactory.CreateLiteralEnumString("POST", webApiVerbsEnumeration.Id)),
                new TaggedValueSpecificationData(baseControllerAllowAnonymousMetaProperty.Id, ElementDataFactory.CreateLiteralBoolean(true)),
            };

            // The parameter type is the Customer class id, so it refers to the class in the
            // associations package. "FromBody" is one of the ParameterBinding literals.
            IParameterData customerDataParameter = ElementDataFactory.CreateParameter(addCustomerOperation.Id, "customerData", ParameterDirectionKind.In, TestModelBuilder.CUSTOMER_CLASS_ID);
            customerDataParameter.AppliedStereotypes = new string[] { webApiParameterStereotype.Id };
            customerDataParameter.TaggedValues = new List<ITaggedValueSpecificationData>()
            {
                new TaggedValueSpecificationData(webApiParameterBindingMetaProperty.Id, ElementDataFactory.CreateLiteralEnumString("FromBody", webApiParameterBindingEnumeration.Id))
            };
            addCustomerOperation.OwnedParameters = new List<IParameterData>() { customerDataParameter };

            // UpdateCustomer has no return type id, no stereotype and no tagged values, giving a
            // plain case next to AddCustomer.
            IOperationData updateCustomerOperation = ElementDataFactory.CreateOperation(customerController.Id, "UpdateCustomer", VisibilityKind.Public);
            IParameterData customerIdParameter = ElementDataFactory.CreateParameter(updateCustomerOperation.Id, "customerId", ParameterDirectionKind.In, "integer_id");
            IParameterData customerData2Parameter = ElementDataFactory.CreateParameter(updateCustomerOperation.Id, "customerData", ParameterDirectionKind.In, TestModelBuilder.CUSTOMER_CLASS_ID);
            updateCustomerOperation.OwnedParameters = new List<IParameterData>() { customerIdParameter, customerData2Parameter };

            customerController.OwnedOperations = new List<IOperationData> { addCustomerOperation, updateCustomerOperation };
            // The package holds only the controller; the operations hang off the class.
            container.PackagedElements = new List<IPackageableElementData>() { customerController };
            return container;
        }

        #region UML Primitives

        [Obsolete("Primitives should not be embedded in the model data.", true)]
        private static IEnumerable<IPrimitiveTypeData> GetUmlPrimitiveTypes()
        {
            yield return ElementDataFactory.CreatePackagableElement<PrimitiveTypeData>("boolean_id", VisibilityKind.Public, "Boolean is used for logical expressions, consisting of the predefined values true and false.");
            yield return ElementDataFactory.CreatePackagableElement<PrimitiveTypeData>("integer_id", VisibilityKind.Public, "Integer is a primitive type representing integer values.");
            yield return ElementDataFactory.CreatePackagableElement<PrimitiveTypeData>("real_id", VisibilityKind.Public, "Real is a primitive type representing the mathematical concept of real.");
            yield return ElementDataFactory.CreatePackagableElement<PrimitiveTypeData>("string_id", VisibilityKind.Public, "String is a sequence of characters in some suitable character set used to display information about the model. Character sets may include non-Roman alphabets and characters.");
            yield return ElementDataFactory.CreatePackagableElement<PrimitiveTypeData>("unlimitednatural_id", VisibilityKind.Public, "UnlimitedNatural is a primitive type representing unlimited natural values.");
        }

        #endregion
    }
}
