/*
 * Exercises the document and element services end to end, with a real JSON store writing into a
 * temporary directory made for each test. Every test first creates a document through
 * DocumentService and then builds elements through helpers that fail the test on any unsuccessful
 * result. Both services share one CommandHandler, so Undo and Redo called on it directly act on
 * commands run through either service. The tests check saved files by closing and reopening them,
 * follow the dirty flag through undo and redo relative to the last save, and drive reference
 * changes including their failure messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeGen.Model;
using CodeGen.Model.Command;
using CodeGen.Modeler.Data;
using CodeGen.Modeler.Services;
using Xunit;

namespace CodeGen.Modeler.Tests.Services
{
    /// <summary>
    /// The services joined as the web API's Startup joins them: one CommandHandler shared by both services, a real JsonModelStore.
    /// </summary>
    public class ServicesTests : IDisposable
    {
        /// <summary>
        /// A Guid in "N" format (32 hex digits, no hyphens) makes the folder name unique, so files
        /// left by another run cannot collide with this one; xUnit builds a new instance for each
        /// test, so each test gets its own folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept as a field so tests can call Undo and Redo on the same history the services write
        /// to.
        /// </summary>
        private readonly CommandHandler _commands = new CommandHandler();
        private readonly DocumentService _documents;
        private readonly ElementService _elements;

        public ServicesTests()
        {
            // Created before any save, because saves into this folder rely on it existing.
            Directory.CreateDirectory(_dir);
            _documents = new DocumentService(_commands, new JsonModelStore(), "Tests 1.0");
            _elements = new ElementService(_commands);
        }

        /// <summary>
        /// The delete is recursive, so it also removes saved models, generated typings and the
        /// package tree built by the references test.
        /// </summary>
        public void Dispose() => Directory.Delete(_dir, true);

        private string FileIn(string name) => Path.Combine(_dir, name);

        /// <summary>
        /// Read on every use rather than cached, because CreateDocument, OpenDocument and
        /// CloseCurrentDocument replace the current document; after a close it is null.
        /// </summary>
        private IDocument Doc => _documents.GetCurrentDocument();

        /// <summary>
        /// Returns the new element by casting the result to CmlCommandResult and reading
        /// OwnedElement. On failure the service's message becomes the assertion text. Profiles and
        /// stereotypes must pass ModelKind.Profiles; everything else uses the default.
        /// </summary>
        private TElement Create<TElement>(IElement owner, ElementType type, string name, ModelKind kind = ModelKind.Model) where TElement : class, IElement
        {
            var result = _elements.CreateElement(Doc, owner, type, kind, name, VisibilityKind.Public);
            Assert.True(result.IsSuccess, result.Message);
            return (TElement)((CmlCommandResult)result).OwnedElement;
        }

        /// <summary>
        /// Setting a property goes through a SetPropertyCommand run by the service, so the change
        /// enters the shared undo history like any other edit.
        /// </summary>
        private void SetProperty(IElement element, string propertyName, object value) =>
            Assert.True(_elements.ExecuteCommand(new SetPropertyCommand<IElement>(Doc, element, propertyName, value)).IsSuccess);

        [Fact]
        public void CreateEveryElementKind_SaveAndOpenAgain()
        {
            _documents.CreateDocument("Shop");
            var package = Create<IPackage>(null, ElementType.Package, "Sales");
            var order = Create<IClass>(package, ElementType.Class, "Order");
            var special = Create<IClass>(package, ElementType.Class, "SpecialOrder");
            var contract = Create<IInterface>(null, ElementType.Interface, "IOrder");
            var status = Create<IEnumeration>(package, ElementType.Enumeration, "Status");
            Create<IEnumerationLiteral>(status, ElementType.EnumerationLiteral, "Open");
            Create<IEnumerationLiteral>(status, ElementType.EnumerationLiteral, "Closed");
            var total = Create<IProperty>(order, ElementType.Property, "Total");
            var submit = Create<IOperation>(order, ElementType.Operation, "Submit");
            var when = Create<IParameter>(submit, ElementType.Parameter, "when");
            var profile = Create<IProfile>(null, ElementType.Profile, "Shop Profile", ModelKind.Profiles);
            var entity = Create<IStereotype>(profile, ElementType.Stereotype, "Entity", ModelKind.Profiles);
            Assert.True(_elements.CreateGeneralization(Doc, special, order).IsSuccess);
            Assert.True(_elements.CreateInterfaceRealization(Doc, order, contract).IsSuccess);
            var association = (IAssociation)((CmlCommandResult)_elements.CreateAssociation(Doc, order, status)).OwnedElement;
            var lines = Create<IProperty>(order, ElementType.Property, "Lines");
            // Lines needs a type before an association can be made from it; the next test shows
            // the refusal when it has none.
            SetProperty(lines, nameof(IProperty.Type), special);
            Assert.True(_elements.CreateAssociationFromProperty(Doc, lines).IsSuccess);

            // Packaged elements without an owner go into the model, or into the profiles model that is created for them.
            Assert.Same(Doc.Model, package.Owner);
            // Elements created with a null owner land in Doc.Model, except profiles, which go into
            // Doc.Profiles.
            Assert.Same(Doc.Model, contract.Owner);
            Assert.Same(Doc.Profiles, profile.Owner);
            Assert.Equal(ModelKind.Profiles, Doc.Profiles.ModelKind);
            Assert.Same(Doc.Profiles, Doc.GetElement<IModel>(Doc.Profiles.Id));
            Assert.Same(total, order.OwnedAttributes.First());
            // A new enumeration gets a default base type, checked here by its id.
            Assert.Equal("integer_id", status.BaseType.Id);

            var fileName = FileIn("shop.ymn");
            // The save result already reports the document as clean.
            var saved = _documents.SaveCurrentDocument(fileName);
            Assert.True(saved.IsSuccess);
            Assert.False(saved.DocumentInfo.IsDirty);
            Assert.True(File.Exists(fileName));
            _documents.CloseCurrentDocument();
            Assert.Null(Doc);

            // Reopening builds new element objects, so the checks below compare ids, except where
            // both sides come from the reopened document.
            var opened = _documents.OpenDocument(fileName);
            Assert.True(opened.IsSuccess, opened.Message);
            Assert.Empty(opened.BadReferences);
            var doc = Doc;
            Assert.Equal("Shop", doc.Model.Name);
            var order2 = doc.GetElement<IClass>(order.Id);
            Assert.Equal(package.Id, order2.Owner.Id);
            Assert.Equal("Total", doc.GetElement<IProperty>(total.Id).Name);
            Assert.Equal(when.Id, doc.GetElement<IOperation>(submit.Id).OwnedParameters.Single().Id);
            Assert.Equal(new[] { "Open", "Closed" }, doc.GetElement<IEnumeration>(status.Id).OwnedLiterals.Select(l => l.Name));
            Assert.Same(order2, doc.GetElement<IClass>(special.Id).GetFirstParent());
            Assert.Equal(contract.Id, order2.InterfaceRealizations.Single().Contract.Id);
            // Member ends keep the order of the arguments given to CreateAssociation: Order first,
            // then Status.
            Assert.Equal(new[] { order.Id, status.Id }, doc.GetElement<IAssociation>(association.Id).MemberEnds.Select(e => e.Type.Id));
            // Lines is typed SpecialOrder, so the opposite end of its association points back to
            // Order, the class that owns Lines.
            Assert.Equal(order.Id, doc.GetElement<IProperty>(lines.Id).GetAssociation().GetOppositeType(doc.GetElement<IProperty>(lines.Id)).Id);
            Assert.Equal(entity.Id, doc.GetElement<IProfile>(profile.Id).GetStereotypes().Single().Id);
        }

        [Fact]
        public void AssociationFromProperty_RefusedWithoutValidType_AndDeletedWithItsEnd()
        {
            _documents.CreateDocument("Shop");
            var order = Create<IClass>(null, ElementType.Class, "Order");
            var customer = Create<IClass>(null, ElementType.Class, "Customer");
            var buyer = Create<IProperty>(order, ElementType.Property, "Buyer");

            // Refused because Buyer has no type yet.
            var refused = _elements.CreateAssociationFromProperty(Doc, buyer);
            Assert.False(refused.IsSuccess);
            Assert.Equal("Property 'Buyer' cannot be used as an association end. Please ensure that the property has a valid type.", refused.Message);

            SetProperty(buyer, nameof(IProperty.Type), customer);
            var created = (CmlCommandResult)_elements.CreateAssociationFromProperty(Doc, buyer);
            Assert.True(created.IsSuccess, created.Message);
            var association = (IAssociation)created.OwnedElement;
            Assert.Same(association, buyer.GetAssociation());
            Assert.True(buyer.IsNavigable);
            // A property that is already an end of one association cannot start a second one.
            Assert.Contains("already part of another association", _elements.CreateAssociationFromProperty(Doc, buyer).Message);

            // Deleting the end deletes the association; undo brings both back.
            Assert.True(_elements.DeleteElement(Doc, buyer).IsSuccess);
            // Deletion hides the objects rather than dropping them, so the same instances become
            // visible again after undo.
            Assert.False(association.IsVisible());
            Assert.False(buyer.IsVisible());
            Assert.True(_commands.Undo().IsSuccess);
            Assert.True(association.IsVisible());
            Assert.True(buyer.IsVisible());
        }

        [Fact]
        public void UndoRedoAndReorder_TrackTheDirtyFlagFromTheLastSave()
        {
            _documents.CreateDocument("Shop");
            var status = Create<IEnumeration>(null, ElementType.Enumeration, "Status");
            var open = Create<IEnumerationLiteral>(status, ElementType.EnumerationLiteral, "Open");
            var closed = Create<IEnumerationLiteral>(status, ElementType.EnumerationLiteral, "Closed");
            // This save sets the baseline: an enumeration holding the two literals, each in its
            // original order.
            Assert.False(_documents.SaveCurrentDocument(FileIn("shop.ymn")).DocumentInfo.IsDirty);

            // Move 'Closed' before 'Open'.
            var moved = _elements.UpdateOrder(Doc, closed, null);
            Assert.True(moved.IsSuccess);
            Assert.True(moved.IsDirty);
            Assert.Equal(new[] { closed, open }, status.OwnedLiterals.OrderBy(l => l, OrderedElementComparer.Instance));
            Assert.Equal(new[] { 1, 2 }, new[] { closed.Order, open.Order });

            // Undo back to the saved state: clean; redo: dirty again.
            var undone = _commands.Undo();
            Assert.True(undone.IsHistory);
            Assert.False(undone.IsDirty);
            // Undo restores the earlier Order values, both 0 here.
            Assert.Equal(new[] { 0, 0 }, new[] { closed.Order, open.Order });
            Assert.True(_commands.Redo().IsDirty);
            Assert.Equal(1, closed.Order);
            Assert.False(_commands.Undo().IsDirty);

            // Undo past the saved state: the literal is gone and the document is dirty; redo restores it and the clean state.
            Assert.True(_commands.Undo().IsDirty);
            Assert.False(closed.IsVisible());
            Assert.False(_commands.Redo().IsDirty);
            Assert.True(closed.IsVisible());

            // A new command clears the redo stack.
            _commands.Undo();
            Create<IEnumerationLiteral>(status, ElementType.EnumerationLiteral, "Paid");
            Assert.Equal(ActionKind.None, _commands.Redo().Action);
            Assert.False(closed.IsVisible());

            // A reorder across collections fails and leaves the dirty state alone.
            _documents.SaveCurrentDocument(FileIn("shop.ymn"));
            var attribute = Create<IProperty>(status, ElementType.Property, "Code");
            _commands.Undo();
            // 'Open' is a literal and 'Code' is an attribute, so they belong to different
            // collections. The failed reorder touches neither the history nor the dirty flag, so
            // the later Redo still re-creates 'Code' and makes the document dirty.
            var failed = _elements.UpdateOrder(Doc, open, attribute);
            Assert.False(failed.IsSuccess);
            Assert.Contains("not part of the same collection", failed.Message);
            Assert.False(failed.IsDirty);
            Assert.True(_commands.Redo().IsDirty);
            Assert.False(_commands.Undo().IsDirty);
        }

        [Fact]
        public void References_AddDeleteRestoreAndFailures()
        {
            _documents.CreateDocument("Lib");
            // Npm references are refused before the document has a file name, since they are
            // looked up relative to it.
            Assert.Equal("Cannot install NPM reference to 'no-such-package'. The current document does not have a file name.", _documents.AddReference(DocumentLocationKind.Npm, "no-such-package").Message);
            var money = Create<IClass>(null, ElementType.Class, "Money");
            var libFile = FileIn("lib.ymn");
            // Saves the library file holding Money; the next CreateDocument replaces it as the
            // current document.
            _documents.SaveCurrentDocument(libFile);

            _documents.CreateDocument("Shop");
            var shopFile = FileIn("shop.ymn");
            _documents.SaveCurrentDocument(shopFile);

            // The reference name comes from the file name without its extension, and Money becomes
            // a type visible to Shop's model.
            Assert.True(_documents.AddReference(DocumentLocationKind.Local, libFile).IsSuccess);
            var reference = Doc.References.Single();
            Assert.Equal(DocumentReferenceStatus.Loaded, reference.Status);
            Assert.Equal("lib", reference.Name);
            Assert.Contains(Doc.GetTypesVisibleTo<IType>(Doc.Model), t => t.Id == money.Id);

            // Each of these failures returns only a message; the Single check below confirms none
            // of them added a reference.
            Assert.Equal($"The current document already has a reference to '{libFile}'.", _documents.AddReference(DocumentLocationKind.Local, libFile).Message);
            Assert.Equal($"Document '{shopFile}' cannot reference itself.", _documents.AddReference(DocumentLocationKind.Local, shopFile).Message);
            var missing = FileIn("missing.ymn");
            Assert.Equal($"Could not open file '{missing}'. Make sure that the file exists.", _documents.AddReference(DocumentLocationKind.Local, missing).Message);
            Assert.Equal("Package 'no-such-package' is not installed. Install it using 'npm install no-such-package'.", _documents.AddReference(DocumentLocationKind.Npm, "no-such-package").Message);
            Assert.Single(Doc.References);

            // Deleting hides the referenced elements; adding it again (the undo of an add) restores the same reference.
            Assert.True(_documents.DeleteDocumentReference(DocumentLocationKind.Local, libFile).IsSuccess);
            Assert.Equal(DocumentReferenceStatus.Deleted, reference.Status);
            Assert.Null(Doc.GetElementIfVisible<IClass>(money.Id));
            Assert.DoesNotContain(Doc.GetTypesVisibleTo<IType>(Doc.Model), t => t.Id == money.Id);
            // Deleting a reference the document does not have fails.
            Assert.False(_documents.DeleteDocumentReference(DocumentLocationKind.Local, missing).IsSuccess);
            // Adding the same path again revives the existing reference object rather than
            // creating a new one.
            Assert.True(_documents.AddReference(DocumentLocationKind.Local, libFile).IsSuccess);
            Assert.Same(reference, Doc.References.Single());
            Assert.Equal(DocumentReferenceStatus.Loaded, reference.Status);
            Assert.NotNull(Doc.GetElementIfVisible<IClass>(money.Id));

            // An npm package installed under node_modules, and both references kept by save and open.
            var packageDir = Path.Combine(_dir, "node_modules", "@acme", "types");
            Directory.CreateDirectory(packageDir);
            File.Copy(libFile, Path.Combine(packageDir, "types.ymn"));
            File.WriteAllText(Path.Combine(packageDir, "package.json"), "{ \"name\": \"@acme/types\" }");
            // The version range after the second '@' is left out of the reference name, as the
            // name check after reopening shows.
            Assert.True(_documents.AddReference(DocumentLocationKind.Npm, "@acme/types@^1.0.0").IsSuccess);
            _documents.SaveCurrentDocument(shopFile);
            var opened = _documents.OpenDocument(shopFile);
            Assert.Empty(opened.BadReferences);
            Assert.Equal(new[] { "lib", "@acme/types" }, Doc.References.Select(r => r.Name));
            Assert.All(Doc.References, r => Assert.Equal(DocumentReferenceStatus.Loaded, r.Status));
            // The local reference keeps the full path it was added with.
            Assert.Equal(libFile, Doc.References.First().Path);
            Assert.Equal("Money", Doc.GetElementIfVisible<IClass>(money.Id).Name);
        }

        [Fact]
        public void Save_WritesTypingsOfVisibleProfilesBesideTheModel()
        {
            _documents.CreateDocument("Shop");
            Create<IClass>(null, ElementType.Class, "Order");
            _documents.SaveCurrentDocument(FileIn("shop.ymn"));
            // With no profiles in the document, saving writes no typings file.
            Assert.False(File.Exists(FileIn("shop.ts")));

            var profile = Create<IProfile>(null, ElementType.Profile, "Shop", ModelKind.Profiles);
            var entity = Create<IStereotype>(profile, ElementType.Stereotype, "Entity", ModelKind.Profiles);
            // Extending both Class and Property yields one interface per extended kind and one
            // isEntity overload for each.
            SetProperty(entity, nameof(IStereotype.Extends), new List<IStereotypeExtension> { ElementFactory.CreateStereotypeExtension(ElementType.Class), ElementFactory.CreateStereotypeExtension(ElementType.Property) });
            var table = Create<IProperty>(entity, ElementType.Property, "Table");
            // The Table attribute uses the built-in type looked up by its id, and it is emitted as
            // string in the typings.
            SetProperty(table, nameof(IProperty.Type), Doc.GetElement<IType>("string_id"));
            var kind = Create<IEnumeration>(profile, ElementType.Enumeration, "Kind");
            Create<IEnumerationLiteral>(kind, ElementType.EnumerationLiteral, "Plain");
            var hidden = Create<IProfile>(null, ElementType.Profile, "Hidden", ModelKind.Profiles);
            // The deleted profile is hidden, so nothing from it should reach the typings.
            _elements.DeleteElement(Doc, hidden);

            // Saving into a folder that does not exist yet; the save creates it.
            _documents.SaveCurrentDocument(FileIn(Path.Combine("new", "shop.ymn")));
            Assert.True(File.Exists(FileIn(Path.Combine("new", "shop.ymn"))));
            // The typings file takes the model file's name with a .ts extension, written beside
            // it.
            var typings = File.ReadAllText(FileIn(Path.Combine("new", "shop.ts")));
            Assert.Contains("import * as elements from '@yellicode/elements';", typings);
            Assert.Contains("export declare interface EntityClass extends elements.Class, EntityClassifier {", typings);
            Assert.Contains("export declare interface EntityProperty extends elements.Property {", typings);
            Assert.Contains("stereotypeName: 'Entity';", typings);
            Assert.Contains("    Table: string;", typings);
            Assert.Contains("export enum Kind {", typings);
            Assert.Contains("export function hasShopProfile(element: elements.Package | null): boolean {", typings);
            Assert.Contains($"    return elements.ProfileUtility.hasProfileId(element, '{profile.Id}');", typings);
            Assert.Contains("export function isEntity(element: elements.Class | null): element is EntityClass;", typings);
            Assert.Contains("export function isEntity(element: elements.Property | null): element is EntityProperty;", typings);
            Assert.Contains($"    return elements.ProfileUtility.hasStereotypeId(element, '{entity.Id}');", typings);
            Assert.Contains("export function isKind(element: elements.Element | null): boolean {", typings);
            Assert.DoesNotContain("Hidden", typings);
        }
    }
}
