/*
 * Exercises the in-memory model built from the test document: lookups by id, deletion and
 * undeletion, which types, primitives and profiles are visible from an element, generalization and
 * realization queries, association ends, and commands run through CommandHandler with undo and
 * redo. Each test loads a new document, so changes made in one test never reach another. Deletion
 * hides elements rather than removing them. GetElement still finds a deleted element, while
 * GetElementIfVisible and the listing methods leave it out, together with the elements it owns or
 * that depend on it.
 */
using System.IO;
using System.Linq;
using CodeGen.Model;
using CodeGen.Model.Command;
using CodeGen.Model.Serializable;
using CodeGen.Modeler.Services;
using Xunit;

namespace CodeGen.Modeler.Tests.Model
{
    public class ElementModelTests
    {
        /// <summary>
        /// Never created on disk. It only decides where reference paths resolve.
        /// </summary>
        static readonly string BaseDirectory = Path.Combine(Path.GetTempPath(), "elementmodel");

        static IDocument Load() => DocumentFactory.Create(TestDocumentBuilder.BuildDocument(), BaseDirectory, "tests");

        /// <summary>
        /// Looks up the element with GetElement, so it also finds elements that are already hidden.
        /// </summary>
        static void Delete(IDocument doc, string id) => doc.DeleteElement(doc.GetElement<IElement>(id));

        /// <summary>
        /// Turns elements into their names, so assertions can compare plain string arrays.
        /// </summary>
        static string[] Names<T>(System.Collections.Generic.IEnumerable<T> elements) where T : INamedElement => elements.Select(e => e.Name).ToArray();

        [Fact]
        public void Create_BuildsTheDocumentAndKeepsAReferenceThatIsNotLoaded()
        {
            var doc = Load();

            // The id comes from the test data built by TestDocumentBuilder.
            Assert.Equal("iYJ55ESABkO1xtmnodGSXw", doc.Id);
            Assert.Equal(ModelKind.Model, doc.Model.ModelKind);
            Assert.Equal(ModelKind.Profiles, doc.Profiles.ModelKind);
            var impl = doc.GetElement<IClass>("ImplementationClass");
            // A top-level class is owned by the model itself.
            Assert.Same(doc.Model, impl.Owner);
            Assert.Same(doc.GetElement<IDataType>("MyDataType"), doc.GetElement<IProperty>("ImplementationClass_CustomTypeProperty").Type);
            Assert.Equal("string", doc.GetElement<IProperty>("ImplementationClass_StringProperty").GetTypeName());
            // Asking for the wrong element type returns null, even though an element with this id
            // exists.
            Assert.Null(doc.GetElement<IInterface>("ImplementationClass"));
            Assert.Equal("Abstract class with only abstract operations.", doc.GetElement<IClass>("AbstractClass1").GetFirstCommentBody());

            // "./csharp profile.ymn" was never loaded: the reference stays, without a document.
            var reference = Assert.Single(doc.References);
            // The reference is built from the file but never opened. It keeps the Initial status,
            // has no document, and holds a full path under the base directory.
            Assert.Equal(DocumentReferenceStatus.Initial, reference.Status);
            Assert.Null(reference.Document);
            Assert.Equal(Path.Combine(BaseDirectory, "csharp profile.ymn"), reference.Path);
            Assert.Empty(doc.GetReferencedDocumentsWithStatus(DocumentReferenceStatus.Loaded));
        }

        [Fact]
        public void DeletedElementHidesItsChildren_UndeleteRestoresThem()
        {
            var doc = Load();
            var sub1 = doc.GetElement<IPackage>("SubPackage 1");

            // DeleteElement returns true on success.
            Assert.True(doc.DeleteElement(sub1));
            // The package's children are hidden but not deleted themselves: GetElement still finds
            // them.
            Assert.Null(doc.GetElementIfVisible<IPackage>("SubPackage 1"));
            Assert.Null(doc.GetElementIfVisible<IPackage>("SubPackage 1.1"));
            Assert.Null(doc.GetElementIfVisible<IEnumeration>("SubEnumeration 1"));
            Assert.NotNull(doc.GetElement<IEnumeration>("SubEnumeration 1"));
            // Listings skip the hidden enumeration but keep the one in the other package.
            Assert.Contains("SubEnumeration 2", Names(doc.Model.GetAllEnumerations()));
            Assert.DoesNotContain("SubEnumeration 1", Names(doc.Model.GetAllEnumerations()));
            Assert.DoesNotContain(sub1, doc.Model.GetNestedPackages());

            // A child deleted on its own stays deleted when its package is undeleted.
            Delete(doc, "SubEnumeration 1");
            // Undeleting the package brings back its nested package SubPackage 1.1.
            Assert.True(doc.UndeleteElement(sub1));
            Assert.NotNull(doc.GetElementIfVisible<IPackage>("SubPackage 1.1"));
            Assert.Null(doc.GetElementIfVisible<IEnumeration>("SubEnumeration 1"));
            // Only undeleting the enumeration directly brings it back into the listing.
            doc.UndeleteElement(doc.GetElement<IEnumeration>("SubEnumeration 1"));
            Assert.Contains("SubEnumeration 1", Names(doc.Model.GetAllEnumerations()));
        }

        [Fact]
        public void VisibleTypesPrimitivesAndProfiles()
        {
            var doc = Load();

            // From the model root, visible types include model types in nested packages as well as
            // primitives.
            var rootTypes = Names(doc.GetTypesVisibleTo<IType>("ImplementationClass"));
            Assert.Contains("MyDataType", rootTypes);
            Assert.Contains("SubEnumeration 2", rootTypes);
            Assert.Contains("Customer", rootTypes);
            Assert.Contains("string", rootTypes);
            Assert.DoesNotContain("HttpVerbs", rootTypes); // the profile is applied to another package only

            // The package "Web API Profile Application" applies the WebApi profile: its exported types, not its stereotypes.
            var controllerTypes = Names(doc.GetTypesVisibleTo<IType>("CustomerController"));
            // Types exported by the applied profile become visible, including enumerations based
            // on a primitive.
            Assert.Contains("HttpVerbs", controllerTypes);
            Assert.Contains("MyIntBasedEnum", controllerTypes);
            Assert.DoesNotContain("WebApiController", controllerTypes);
            // SubPackage 2 moves into the package that applies the profile. The command runs
            // directly, without a handler, so nothing can undo it here.
            new SetOwnerCommand(doc, doc.GetElement<IPackage>("SubPackage 2"), doc.GetElement<IPackage>("Web API Profile Application")).Execute();
            Assert.Contains("HttpVerbs", Names(doc.GetTypesVisibleTo<IType>("SubPackage 2.1"))); // and to the packages nested in it

            // A tag definition in a profile sees the profile's enumerations and the primitives only.
            var tagTypes = Names(doc.GetTypesVisibleTo<IType>("WebApiAction_Verb"));
            Assert.Contains("HttpVerbs", tagTypes);
            Assert.Contains("boolean", tagTypes);
            Assert.DoesNotContain("WebApiBase", tagTypes);
            Assert.DoesNotContain("MyDataType", tagTypes);

            // The type argument filters the result to classes only.
            Assert.All(doc.GetTypesVisibleTo<IClass>("ImplementationClass"), t => Assert.Equal(ElementType.Class, t.ElementType));
            // The primitive list includes UnlimitedNatural and always comes back in this order.
            Assert.Equal(new[] { "boolean", "integer", "real", "string", "object", "UnlimitedNatural" }, Names(doc.GetPrimitivesVisibleTo("ImplementationClass")));

            // Deleted types drop out of the visible types.
            Delete(doc, "MyDataType");
            Assert.DoesNotContain("MyDataType", Names(doc.GetTypesVisibleTo<IType>("ImplementationClass")));

            // SubPackage 2 sees WebApi because it now sits inside the package that applies that
            // profile. A profile package sees no profiles, and once WebApi is deleted the model
            // sees none either.
            Assert.Equal(new[] { "WebApi" }, Names(doc.GetProfilesVisibleTo(doc.GetElement<IPackage>("SubPackage 2"))));
            Assert.Empty(doc.GetProfilesVisibleTo(doc.GetElement<IPackage>("WebApi")));
            Delete(doc, "WebApi");
            Assert.Empty(doc.GetProfilesVisibleTo(doc.Model));
        }

        [Fact]
        public void GeneralizationsAndRealizations()
        {
            var doc = Load();
            var derived = doc.GetElement<IInterface>("DerivedInterface");
            var impl = doc.GetElement<IClass>("ImplementationClass");

            // GetParents lists the direct generals in order, and GetAllParents here also comes to
            // two.
            Assert.Equal(new[] { "BaseInterface1", "BaseInterface2" }, Names(derived.GetParents()));
            Assert.Equal(2, derived.GetAllParents().Count());
            // GetFirstParent gives the class's general.
            Assert.Equal("AbstractClass1", impl.GetFirstParent().Name);
            Assert.Equal(new[] { "AbstractClass1", "DerivedInterface" }, Names(impl.GetSuperTypes()));
            // GetAllAttributes includes attributes inherited from the general class.
            Assert.Contains("AbstractClass1Property", Names(impl.GetAllAttributes()));

            // A deleted generalization hides its parent, unless it is reached through another one.
            doc.DeleteElement(derived.Generalizations.First());
            // The direct list drops BaseInterface1, while the full list still has both.
            Assert.Equal(new[] { "BaseInterface2" }, Names(derived.GetParents()));
            Assert.Equal(new[] { "BaseInterface1", "BaseInterface2" }, Names(derived.GetAllParents()));

            // A deleted contract hides the realization.
            doc.DeleteElement(derived);
            // Only the realization is hidden. The generalization to AbstractClass1 remains.
            Assert.Equal(new[] { "AbstractClass1" }, Names(impl.GetSuperTypes()));
        }

        [Fact]
        public void AssociationEnds()
        {
            var doc = Load();
            var orders = doc.GetElement<IAssociation>("Customer-Orders");
            var visitAddress = doc.GetElement<IProperty>("Customer_VisitAddress");
            var postalAddress = doc.GetElement<IProperty>("Customer_PostalAddress");

            // The client is Customer and the supplier is Order.
            Assert.Equal("Customer", orders.GetClient().Name);
            Assert.Equal("Order", orders.GetSupplier().Name);
            // The supplier end allows more than one value.
            Assert.True(orders.GetSupplierEnd().IsMultivalued());
            Assert.Same(orders, orders.GetClientEnd().GetAssociation());
            Assert.Same(doc.GetElement<IAssociation>("Customer-VisitAddress"), visitAddress.GetAssociation());
            // PostalAddress has an association type but belongs to no association. It can still
            // become an association end, while a string property cannot.
            Assert.Null(postalAddress.GetAssociation());
            Assert.True(doc.Model.HasAssociationEnd(visitAddress));
            Assert.True(postalAddress.CanBeAssociationEnd());
            Assert.False(doc.GetElement<IProperty>("ImplementationClass_StringProperty").CanBeAssociationEnd());

            // An association whose end type is deleted is hidden, and so are its ends; other properties of that type are not.
            Delete(doc, "Order");
            // Deleting Order hides the association and its end.
            Assert.False(orders.IsVisible());
            Assert.Null(doc.GetElementIfVisible<IProperty>("Customer-Orders_client"));
            // Deleting this type hides VisitAddress, which is an association end. PostalAddress
            // stays visible, but its type is reported as null.
            Delete(doc, "Addres");
            Assert.False(visitAddress.IsVisible());
            Assert.True(postalAddress.IsVisible());
            Assert.Null(postalAddress.GetTypeIfVisible());
        }

        [Fact]
        public void AddCommands_UndoAndRedo()
        {
            var doc = Load();
            var handler = new CommandHandler();
            // Created by the factory but not yet part of the document. The commands below add
            // them.
            var newClass = (IClass)ElementFactory.CreatePackageableElement(doc.Model, ElementType.Class, VisibilityKind.Public, "NewClass");
            var attribute = ElementFactory.CreateProperty(newClass, "Name");

            // Each ExecuteCommand returns a result whose IsSuccess reports whether the command
            // worked.
            Assert.True(handler.ExecuteCommand(new AddPackagedElementCommand(doc, doc.Model, newClass)).IsSuccess);
            Assert.True(handler.ExecuteCommand(new AddAttributeCommand(doc, newClass, attribute)).IsSuccess);
            // The new class and attribute are found by id and show up among the visible types.
            Assert.Same(newClass, doc.GetElementIfVisible<IClass>(newClass.Id));
            Assert.Same(attribute, doc.GetElementIfVisible<IProperty>(attribute.Id));
            Assert.Contains("NewClass", Names(doc.GetTypesVisibleTo<IType>("ImplementationClass")));

            // Undo goes in reverse order: first the attribute disappears, then the class.
            handler.Undo();
            Assert.Null(doc.GetElementIfVisible<IProperty>(attribute.Id));
            handler.Undo();
            Assert.Null(doc.GetElementIfVisible<IClass>(newClass.Id));
            Assert.DoesNotContain(newClass, doc.Model.GetClasses());

            // Two Redo calls replay both commands in their original order.
            handler.Redo();
            handler.Redo();
            Assert.Contains(newClass, doc.Model.GetClasses());
            // The redone class has its attribute back.
            Assert.Equal(new[] { "Name" }, Names(newClass.GetAllAttributes()));
        }

        [Fact]
        public void UpdateAndDeleteCommands_UndoAndRedo()
        {
            var doc = Load();
            var handler = new CommandHandler();

            // Multiplicity
            var property = doc.GetElement<IProperty>("ImplementationClass_StringProperty");
            // Sets the multiplicity of the string property to 0..*.
            handler.ExecuteCommand(new SetMultiplicityCommand(doc, property, ElementFactory.CreateLiteralInteger(property, 0), ElementFactory.CreateLiteralUnlimitedNatural(property, UnlimitedNatural.Infinity)));
            Assert.True(property.IsMultivalued());
            Assert.True(property.IsOptional());
            // Infinity is not less than itself but is less than or equal to itself.
            Assert.False(property.GetUpperBound() < UnlimitedNatural.Infinity);
            Assert.True(property.GetUpperBound() <= UnlimitedNatural.Infinity);
            // Undo restores the previous multiplicity of exactly one.
            handler.Undo();
            Assert.False(property.IsMultivalued());
            Assert.True(property.IsRequiredAndSinglevalued());
            handler.Redo();
            Assert.True(property.IsMultivalued());

            // Move
            var moved = doc.GetElement<IClass>("AbstractClass1");
            var sub2 = doc.GetElement<IPackage>("SubPackage 2");
            // The class moves into SubPackage 2, and its qualified name now starts with that
            // package.
            Assert.True(handler.ExecuteCommand(new SetOwnerCommand(doc, moved, sub2)).IsSuccess);
            Assert.Same(sub2, moved.Owner);
            Assert.Contains(moved, sub2.GetClasses());
            Assert.DoesNotContain(moved, doc.Model.GetClasses());
            Assert.Equal("SubPackage 2.AbstractClass1", moved.GetQualifiedName("."));
            // Undo returns the class to the model.
            handler.Undo();
            Assert.Same(doc.Model, moved.Owner);
            Assert.Contains(moved, doc.Model.GetClasses());
            Assert.DoesNotContain(moved, sub2.GetClasses());

            // Reorder: StringProperty first, the others keep their relative order.
            var impl = doc.GetElement<IClass>("ImplementationClass");
            // Sorts with OrderedElementComparer rather than by collection order, because the
            // reorder command changes what this comparer sees.
            string[] Ordered() => impl.OwnedAttributes.OrderBy(p => p, OrderedElementComparer.Instance).Select(p => p.Name).ToArray();
            var before = Ordered();
            // A null second argument moves the property to the first place.
            handler.ExecuteCommand(new SetOrderCommand(doc, property, null));
            Assert.Equal(new[] { "StringProperty" }.Concat(before.Where(n => n != "StringProperty")), Ordered());
            // Undo only reverses the most recent command, the reorder, and restores the earlier
            // order.
            handler.Undo();
            Assert.Equal(before, Ordered());
            handler.Redo();
            Assert.Equal("StringProperty", Ordered()[0]);

            // Delete
            handler.ExecuteCommand(new DeleteElementCommand(doc, impl));
            // Deleting the class hides its property as well.
            Assert.Null(doc.GetElementIfVisible<IProperty>(property.Id));
            handler.Undo();
            // Undo makes the property visible again, and Redo deletes the class once more.
            Assert.NotNull(doc.GetElementIfVisible<IProperty>(property.Id));
            handler.Redo();
            Assert.Null(doc.GetElementIfVisible<IClass>("ImplementationClass"));
        }
    }
}
