/*
 * Builds the profiles model that the test model applies: a root package holding one WebApi profile
 * with three enumerations and five stereotypes. Each stereotype owns meta-properties typed either
 * by primitive type ids or by enumeration ids. The public constants are the names TestModelBuilder
 * uses to find these elements with First, so an element whose name no longer matches its constant
 * makes that lookup throw. Enumeration ids are generated on every call, so each BuildProfiles
 * result has its own ids, and the test model must be built from the same instance it is stored
 * with.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model.Serializable
{
    public class TestProfileBuilder
    {
        public const string ROOT_ID = "My Test Profiles";

        public const string CSHARP_PROFILE = "CSharp Profile";
        public const string WEB_API_PROFILE = "WebApi";

        public const string WEB_API_HTTP_VERBS_ENUM = "HttpVerbs";
        public const string WEB_API_PARAMETER_BINDING_ENUM = "ParameterBinding";

        /// <summary>
        /// Stereotype names. The base one is abstract and carries AllowAnonymous for the controller
        /// and action stereotypes that generalize it.
        /// </summary>
        public const string WEB_API_BASE_STEREOTYPE = "WebApiBase";
        public const string WEB_API_CONTROLLER_STEREOTYPE = "WebApiController";
        public const string WEB_API_ACTION_STEREOTYPE = "WebApiAction";
        public const string WEB_API_PARAMETER_STEREOTYPE = "WebApiParameter";
        public const string WEB_API_ENUMERATION_LITERAL_STEREOTYPE = "WebApiEnumerationLiteral";

        public const string WEB_API_ALLOW_ANONYMOUS_METAPROPERTY = "AllowAnonymous";
        public const string WEB_API_BASE_URI_METAPROPERTY = "BaseUri";
        public const string WEB_API_URI_METAPROPERTY = "Uri";
        public const string WEB_API_VERB_METAPROPERTY = "Verb";
        public const string WEB_API_PARAMETER_BINDING_METAPROPERTY = "ParameterBinding";
        public const string WEB_API_ENUMERATION_LITERAL_APINAME = "EnumerationLiteralApiName";

        /// <summary>
        /// Returns a root package containing only the WebApi profile. The list is assigned before
        /// Add so there is a list to append to.
        /// </summary>
        public static IModelData BuildProfiles()
        {
            ModelData rootModel = ElementDataFactory.CreatePackagableElement<ModelData>(ROOT_ID, VisibilityKind.Public, "This is the root profiles package.");
            rootModel.PackagedElements = new List<IPackageableElementData>();

            rootModel.PackagedElements.Add(CreateWebApiProfile());

            return rootModel;
        }

        private static IProfileData CreateWebApiProfile()
        {
            ProfileData webApiProfile = ElementDataFactory.CreatePackagableElement<ProfileData>(WEB_API_PROFILE, VisibilityKind.Public, "The profile for Web API modeling.");

            // Verbs enumeration
            IEnumerationData webApiVerbsEnumeration = ElementDataFactory.CreateEnumeration(TestProfileBuilder.WEB_API_HTTP_VERBS_ENUM, VisibilityKind.Public, "Defines the verbs for controller actions", "GET", "PUT", "POST", "DELETE", "HEAD");
            // The generated id replaces the one the factory assigned. It must be in place before
            // the Verb meta-property below copies webApiVerbsEnumeration.Id as its type;
            // reassigning it later would leave that meta-property pointing at the old id.
            webApiVerbsEnumeration.Id = UniqueId.CreateNew();

            // ParameterBinding enumeration
            IEnumerationData webApiParameterBindingEnumeration = ElementDataFactory.CreateEnumeration(TestProfileBuilder.WEB_API_PARAMETER_BINDING_ENUM, VisibilityKind.Public, "Defines from which request part action parameters are bound.", "FromUrl", "FromBody", "FromHeader");
            // Same ordering rule as above: the ParameterBinding meta-property reads this id
            // further down.
            webApiParameterBindingEnumeration.Id = UniqueId.CreateNew();

            // A custom enumeration based on an int.
            IEnumerationData customIntBasedEnumeration = ElementDataFactory.CreateEnumeration("MyIntBasedEnum", VisibilityKind.Public, "Test for generating typings from int based enumerations.", 0, 1, 2);
            // MyIntBasedEnum also gets a fresh id. It has the int literals 0, 1 and 2, and no
            // meta-property here refers to it.
            customIntBasedEnumeration.Id = UniqueId.CreateNew();

            #region Stereotypes and meta-properties

            // Base stereotype with meta-properties
            IStereotypeData baseControllerStereotype = ElementDataFactory.CreateStereotype(TestProfileBuilder.WEB_API_BASE_STEREOTYPE, "Base WebApi stereotype.", ElementType.Class);
            // Abstract, so this stereotype serves only to pass AllowAnonymous, defaulting to
            // false, to the stereotypes that generalize it.
            baseControllerStereotype.IsAbstract = true;
            IPropertyData baseControllerAllowAnonymousMetaProperty = ElementDataFactory.CreateMetaProperty(baseControllerStereotype.Id, TestProfileBuilder.WEB_API_ALLOW_ANONYMOUS_METAPROPERTY, "boolean_id", "Indicates if the action or controller allows anonymous access.");
            baseControllerAllowAnonymousMetaProperty.DefaultValue = ElementDataFactory.CreateLiteralBoolean(false); ;
            baseControllerStereotype.OwnedAttributes = new List<IPropertyData>()
            {
                baseControllerAllowAnonymousMetaProperty
            };

            // Controller with attributes inherited from base.
            IStereotypeData webApiControllerStereotype = ElementDataFactory.CreateStereotype(TestProfileBuilder.WEB_API_CONTROLLER_STEREOTYPE, "Represents a WebApiController.", ElementType.Class, ElementType.Interface, ElementType.Enumeration);
            // The generalization is built from the two ids here, whereas the model builder passes
            // element objects. This stereotype can be applied to classes, interfaces and
            // enumerations.
            webApiControllerStereotype.Generalizations = new List<IGeneralizationData> { ElementDataFactory.CreateGeneralization(webApiControllerStereotype.Id, baseControllerStereotype.Id) };
            // First test case: a primitive meta-property.
            IPropertyData webApiControllerSomeIntMetaProperty = ElementDataFactory.CreateMetaProperty(webApiControllerStereotype.Id, "SomeIntProperty", "integer_id", "Just an integer for testing.");
            //  Second test case
            IPropertyData webApiControllerBaseUriMetaProperty = ElementDataFactory.CreateMetaProperty(webApiControllerStereotype.Id, WEB_API_BASE_URI_METAPROPERTY, "string_id", "The base URL of the controller.");
            // BaseUri is listed before SomeIntProperty even though it was created after it, so
            // list order is not creation order.
            webApiControllerStereotype.OwnedAttributes = new List<IPropertyData>()
            {
                webApiControllerBaseUriMetaProperty,
                webApiControllerSomeIntMetaProperty
            };

            // WebApiAction with attributes inherited from base.
            IStereotypeData webApiActionStereotype = ElementDataFactory.CreateStereotype(TestProfileBuilder.WEB_API_ACTION_STEREOTYPE, "Represents a WebApi action.", ElementType.Operation, ElementType.Property);
            // The action stereotype also generalizes the base, so operations and properties that
            // carry it can set AllowAnonymous too.
            webApiActionStereotype.Generalizations = new List<IGeneralizationData> { ElementDataFactory.CreateGeneralization(webApiActionStereotype.Id, baseControllerStereotype.Id) };
            IPropertyData webApiActionUriMetaProperty = ElementDataFactory.CreateMetaProperty(webApiActionStereotype.Id, WEB_API_URI_METAPROPERTY, "string_id", "The base URL of the operation.");
            // Typed by the HttpVerbs enumeration id rather than a primitive id, so its tagged
            // values are enum literals such as POST.
            IPropertyData webApiActionVerbMetaProperty = ElementDataFactory.CreateMetaProperty(webApiActionStereotype.Id, WEB_API_VERB_METAPROPERTY, webApiVerbsEnumeration.Id, "The verbs supported by the operation.");
            webApiActionStereotype.OwnedAttributes = new List<IPropertyData>()
            {
                webApiActionUriMetaProperty,
                webApiActionVerbMetaProperty
            };

            // Parameter stereotype
            IStereotypeData webApiParameterStereotype = ElementDataFactory.CreateStereotype(TestProfileBuilder.WEB_API_PARAMETER_STEREOTYPE, "Represents a WebApi action parameter.", ElementType.Parameter);
            // This stereotype has no generalization, so it does not get AllowAnonymous from the
            // base. ParameterBinding is typed by the binding enumeration's id.
            IPropertyData webApiParameterBindingMetaProperty = ElementDataFactory.CreateMetaProperty(webApiParameterStereotype.Id, WEB_API_PARAMETER_BINDING_METAPROPERTY, webApiParameterBindingEnumeration.Id, "Indicates from what data the parameter is bound.");
            webApiParameterStereotype.OwnedAttributes = new List<IPropertyData>()
            {
                webApiParameterBindingMetaProperty
            };

            // Enumeration literal stereotype.
            IStereotypeData webApiEnumerationLiteralStereotype = ElementDataFactory.CreateStereotype(TestProfileBuilder.WEB_API_ENUMERATION_LITERAL_STEREOTYPE, "Represents a WebApi enumeration literal.", ElementType.EnumerationLiteral);
            // Meta-property for enumeration literals, typed by the string primitive id.
            IPropertyData webApiEnumerationLiteralApiMetaProperty = ElementDataFactory.CreateMetaProperty(webApiEnumerationLiteralStereotype.Id, WEB_API_ENUMERATION_LITERAL_APINAME, "string_id", "Indicates how the literal is serialized.");
            webApiEnumerationLiteralStereotype.OwnedAttributes = new List<IPropertyData>()
            {
                webApiEnumerationLiteralApiMetaProperty,
            };
            #endregion

            // Enumerations come first, then the base stereotype, followed by the stereotypes that
            // extend it or stand alone.
            webApiProfile.PackagedElements = new List<IPackageableElementData> {
                webApiVerbsEnumeration,
                webApiParameterBindingEnumeration,
                customIntBasedEnumeration,
                baseControllerStereotype,
                webApiControllerStereotype,
                webApiActionStereotype,
                webApiParameterStereotype,
                webApiEnumerationLiteralStereotype
            };

            return webApiProfile;
        }

        private static IProfileData CreateCSharpProfile()
        {
            ProfileData cSharpProfile = ElementDataFactory.CreatePackagableElement<ProfileData>(CSHARP_PROFILE, VisibilityKind.Public, "The profile for C#.");
            cSharpProfile.PackagedElements = new List<IPackageableElementData>();
            // C# specific primitives: http://msdn.microsoft.com/en-us/library/ya5y69ds.aspx.

            PackageData primitivesPackage = ElementDataFactory.CreatePackagableElement<PackageData>("Primitives", VisibilityKind.Public);
            primitivesPackage.PackagedElements = new List<IPackageableElementData>();
            cSharpProfile.PackagedElements.Add(primitivesPackage);

            primitivesPackage.PackagedElements.Add(ElementDataFactory.CreatePackagableElement<PrimitiveTypeData>("double", VisibilityKind.Public));
            primitivesPackage.PackagedElements.Add(ElementDataFactory.CreatePackagableElement<PrimitiveTypeData>("float", VisibilityKind.Public));

            return cSharpProfile;
        }
    }
}
