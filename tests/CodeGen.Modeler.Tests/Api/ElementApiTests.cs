/*
 * Covers element creation and the editor of each element kind, default names, ordering within an
 * owner, moving to another owner, and deletion. Relate posts a relationship route under
 * api/element, checks that an element was created and returns its id. Names turns a JSON array
 * into its name values so that order can be compared. The editor fields are read by name straight
 * from the JSON, so any change to an editor model's field names or shapes breaks these tests.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using CodeGen.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CodeGen.Modeler.Tests.Api
{
    public class ElementApiTests : ApiHost
    {
        /// <summary>
        /// route is the path after api/element/, such as "generalization/{specific}/{general}" or
        /// "association/property/{id}".
        /// </summary>
        private string Relate(string route)
        {
            var result = Post("api/element/" + route);
            Assert.Equal(1, (int)result["action"]); // Created
            return (string)result["element"]["elementId"];
        }

        private static string[] Names(JToken items) => items.Select(i => (string)i["name"]).ToArray();

        [Fact]
        public void EveryElementKind_IsCreatedAndHasItsEditor()
        {
            Post("api/document/M");
            var pkg = Create(ElementType.Package, "Pkg");
            var cls = Create(ElementType.Class, "Cls", pkg);
            var sub = Create(ElementType.Class, "Sub", pkg);
            var itf = Create(ElementType.Interface, "Itf", pkg);
            var en = Create(ElementType.Enumeration, "En", pkg);
            var dt = Create(ElementType.DataType, "Dt", pkg);
            var pt = Create(ElementType.PrimitiveType, "Pt", pkg);
            var prop = Create(ElementType.Property, "prop", cls);
            var op = Create(ElementType.Operation, "op", cls);
            var par = Create(ElementType.Parameter, "par", op);
            var lit = Create(ElementType.EnumerationLiteral, "Lit", en);
            var prof = Create(ElementType.Profile, "Prof", null, 2);
            var st = Create(ElementType.Stereotype, "St", prof, 2);
            var tag = Create(ElementType.Property, "tag", st, 2);
            var gen = Relate($"generalization/{sub}/{cls}");
            var ir = Relate($"interface-realization/{cls}/{itf}");
            var assoc = Relate($"association/{cls}/{sub}");
            Update(prop, new { name = "typeId", value = sub });
            // Typing prop with Sub first gives this route the other end of the association it
            // builds from prop.
            Relate($"association/property/{prop}");
            // "__ignore__" as the target cancels each of the three relationship routes.
            foreach (var route in new[] { "generalization", "interface-realization", "association" })
                Assert.True((bool)Post($"api/element/{route}/{cls}/__ignore__")["isCancelled"]);

            // Each of these kinds is otherwise unchecked here, so the test at least confirms that
            // each editor reports the right elementType.
            foreach (var (id, type) in new[] { (pkg, ElementType.Package), (itf, ElementType.Interface), (dt, ElementType.DataType),
                (pt, ElementType.PrimitiveType), (par, ElementType.Parameter), (prof, ElementType.Profile) })
                Assert.Equal((int)type, (int)Editor(id)["elementType"]);
            // A package created without ownerId is owned by the model.
            Assert.Equal(Document.Model.Id, (string)Editor(pkg)["ownerId"]);
            var clsEditor = Editor(cls);
            Assert.Equal(new[] { "op" }, Names(clsEditor["operations"]));
            // The only attribute is prop, which the association/property route turned into an
            // association end.
            Assert.True((bool)Assert.Single(clsEditor["attributes"])["isAssociationEnd"]);
            // Cls lists its interface realization and both associations; the generalization shows
            // only on Sub's list, with Cls as the supplier.
            Assert.Equal(new[] { ElementType.InterfaceRealization, ElementType.Association, ElementType.Association },
                clsEditor["relationships"].Select(r => (ElementType)(int)r["elementType"]));
            var subGeneral = Editor(sub)["relationships"].Single(r => (int)r["elementType"] == (int)ElementType.Generalization);
            Assert.Equal("Cls", (string)subGeneral["supplierElementName"]);
            var enEditor = Editor(en);
            // A new enumeration has base type integer_id, which sets the value type of its
            // literals' specification.
            Assert.Equal("integer_id", (string)enEditor["baseTypeId"]);
            Assert.Equal(new[] { "Lit" }, Names(enEditor["enumLiterals"]));
            var propEditor = Editor(prop);
            // A property that is an association end gets the editor title "Association".
            Assert.Equal("Association", (string)propEditor["title"]);
            Assert.Equal(sub, (string)propEditor["typeId"]);
            // The one parameter, par, created under op, reports direction "Out".
            Assert.Equal("Out", (string)Assert.Single(Editor(op)["parameters"])["direction"]);
            var litEditor = Editor(lit);
            Assert.Equal(en, (string)litEditor["enumerationId"]);
            Assert.Equal(1, (int)litEditor["specification"]["valueType"]); // Integer: the enumeration's base type
            Assert.Equal(2, (int)Editor(prof)["modelKind"]); // Profiles
            var stEditor = Editor(st);
            // A stereotype can extend Class among other options, and its properties are its
            // attributes.
            Assert.Contains((int)ElementType.Class, stEditor["extendsOptions"].Select(e => (int)e));
            Assert.Equal(new[] { "tag" }, Names(stEditor["attributes"]));
            // A property owned by a stereotype is a tag definition.
            Assert.True((bool)Editor(tag)["isTagDefinition"]);
            Assert.Equal(cls, (string)Editor(gen)["generalId"]);
            Assert.Equal(itf, (string)Editor(ir)["contractId"]);
            var assocEditor = Editor(assoc); // the editor of an association is that of its first end
            Assert.Equal(assoc, (string)assocEditor["ownerId"]);
            // The ends are listed as Cls then Sub, the order of the route's arguments.
            Assert.Equal(new[] { "Cls", "Sub" }, Names(assocEditor["associationEnds"]));

            var info = Get("api/elementinfo/" + cls);
            Assert.Equal("Cls", (string)info["name"]);
            Assert.Equal((int)ElementType.Class, (int)info["elementType"]);
        }

        [Fact]
        public void ElementName_Order_Owner_Delete()
        {
            Post("api/document/M");
            var pkg = Create(ElementType.Package, "Pkg");
            var pkg2 = Create(ElementType.Package, "Pkg2");
            var cls = Create(ElementType.Class, "Class1", pkg);
            Create(ElementType.Package, "Package1", pkg);
            // NewName asks for the next free default name in the owner: with Class1 in pkg a class
            // gets "Class2", and cls has no attributes yet so a property gets "Attribute1", even
            // though Package1 already sits in pkg.
            string NewName(ElementType type, string ownerId) => (string)Post("api/element/elementname", new { elementType = type, ownerId })["value"];
            Assert.Equal("Class2", NewName(ElementType.Class, pkg));
            Assert.Equal("Package1", NewName(ElementType.Package, pkg)); // a package name ignores the owner
            Assert.Equal("Attribute1", NewName(ElementType.Property, cls));

            var a = Create(ElementType.Property, "a", cls);
            Create(ElementType.Property, "b", cls);
            var c = Create(ElementType.Property, "c", cls);
            // With a, b, c in order, the result b, c, a shows that a is moved to just after c.
            Post($"api/element/{a}/order/{c}");
            Assert.Equal(new[] { "b", "c", "a" }, Names(Editor(cls)["attributes"]));
            // With no target, c moves to the front: b, c, a becomes c, b, a.
            Post($"api/element/{c}/order");
            Assert.Equal(new[] { "c", "b", "a" }, Names(Editor(cls)["attributes"]));

            // The response includes the new owner, and pkg2's tree now holds Class1.
            var moved = Post($"api/element/{cls}/owner/{pkg2}");
            Assert.Equal(pkg2, (string)moved["owner"]["elementId"]);
            Assert.Equal(new[] { "Class1" }, Names(Get("api/documentexplorer/model/tree/" + pkg2)["children"]));
            Post($"api/element/{cls}/owner"); // no owner: the model
            Assert.Contains("Class1", Names(Get("api/documentexplorer/model/tree")["children"]));
            // Once Class1 has left, pkg2 reports no children.
            Assert.False((bool)Get("api/documentexplorer/model/tree/" + pkg2)["hasChildren"]);
            // An unknown owner id gives 400, unlike an unknown element id in the GET routes, which
            // gives 404.
            var badOwner = Send(HttpMethod.Post, $"api/element/{cls}/owner/unknown");
            Assert.Equal(HttpStatusCode.BadRequest, badOwner.Status);

            // Deleting an association end deletes the association.
            var other = Create(ElementType.Class, "Other", pkg);
            var assoc = (string)Post($"api/element/association/{cls}/{other}")["element"]["elementId"];
            // The editor of the association is that of its first end, so end is an end's id.
            var end = (string)Editor(assoc)["elementId"];
            // Deleting the end reports the association's id as the deleted element, and the
            // association's editor then gives 404.
            var deleted = Ok(HttpMethod.Delete, "api/element/" + end);
            Assert.Equal(3, (int)deleted["action"]); // Deleted
            Assert.Equal(assoc, (string)deleted["element"]["elementId"]);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "api/elementeditor/" + assoc).Status);
            // Deleting the class itself removes it as well, so its info request gives 404.
            Ok(HttpMethod.Delete, "api/element/" + cls);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "api/elementinfo/" + cls).Status);
        }
    }
}
