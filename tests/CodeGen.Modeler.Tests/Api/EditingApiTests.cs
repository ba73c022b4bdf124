/*
 * Drives the editing endpoints: property updates through api/element/{id}/property, retargeting a
 * generalization, the command CommandFactory picks for each kind of update, profile application,
 * and undo and redo. An update body names the property and its value, and optionally parentName
 * for a nested editor object (defaultValue, specification or taggedValues) and arrayMemberId for
 * the tag inside taggedValues. These are the same four fields the factory test sets on
 * PropertyUpdate. The response carries action, the changed property or element, and isSuccess or
 * isCancelled, and most tests read the editor back to check that the model really changed. The
 * factory test calls CommandFactory directly on the host's document instead of going through HTTP.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using CodeGen.Model;
using CodeGen.Model.Command;
using CodeGen.Modeler.Api.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CodeGen.Modeler.Tests.Api
{
    public class EditingApiTests : ApiHost
    {
        [Fact]
        public void PropertyUpdates_ChangeTheModelAndReturnTheEditorProperty()
        {
            Post("api/document/M");
            var cls = Create(ElementType.Class, "Cls");
            var lit = Create(ElementType.EnumerationLiteral, "Lit", Create(ElementType.Enumeration, "En"));
            var prop = Create(ElementType.Property, "prop", cls);
            var op = Create(ElementType.Operation, "op", cls);

            // Surrounding spaces are trimmed: " Customer " is stored and returned as "Customer".
            var renamed = Update(cls, new { name = "name", value = " Customer " });
            Assert.Equal(2, (int)renamed["action"]); // Updated
            Assert.Equal("name", (string)renamed["property"]["name"]);
            Assert.Equal("Customer", (string)renamed["property"]["value"]);
            Assert.Equal("Customer", (string)Editor(cls)["name"]);

            // A type id is stored as given and read back unchanged from the editor.
            Update(prop, new { name = "typeId", value = "string_id" });
            // A bare multiplicity is normalised: "1" comes back as "1..1".
            Assert.Equal("1..1", (string)Update(prop, new { name = "multiplicity", value = "1" })["property"]["value"]);
            // The response echoes parentName, so the client can tell which nested object changed.
            Assert.Equal("defaultValue", (string)Update(prop, new { name = "stringValue", parentName = "defaultValue", value = "n/a" })["property"]["parentName"]);
            var propEditor = Editor(prop);
            Assert.Equal("string_id", (string)propEditor["typeId"]);
            Assert.Equal("1..1", (string)propEditor["multiplicity"]);
            Assert.Equal("n/a", (string)propEditor["defaultValue"]["stringValue"]);
            // A second property typed with real_id shows that default values are trimmed too: "
            // -1.5 " is stored as "-1.5".
            var real = Create(ElementType.Property, "real", cls);
            Update(real, new { name = "typeId", value = "real_id" });
            Update(real, new { name = "stringValue", parentName = "defaultValue", value = " -1.5 " });
            Assert.Equal("-1.5", (string)Editor(real)["defaultValue"]["stringValue"]);

            // An enumeration literal keeps its value under specification rather than defaultValue.
            var spec = Update(lit, new { name = "stringValue", parentName = "specification", value = "7" });
            Assert.Equal("specification", (string)spec["property"]["parentName"]);
            Assert.Equal("7", (string)Editor(lit)["specification"]["stringValue"]);

            // An operation's type and multiplicity are those of its return parameter, created by the first such update.
            var created = Update(op, new { name = "typeId", value = "integer_id" });
            // Action 1 means an element was created rather than updated, and the element in the
            // response is the new return Parameter.
            Assert.Equal(1, (int)created["action"]);
            Assert.Equal((int)ElementType.Parameter, (int)created["element"]["elementType"]);
            Update(op, new { name = "multiplicity", value = "0..*" });
            // The class editor formats the return type as type name plus multiplicity: integer_id
            // with 0..* gives "integer [0..*]".
            Assert.Equal("integer [0..*]", (string)Editor(cls)["operations"][0]["returnType"]);

            // A value of "__ignore__" cancels the update, and the name stays "Customer".
            Assert.True((bool)Update(cls, new { name = "name", value = "__ignore__" })["isCancelled"]);
            Assert.Equal("Customer", (string)Editor(cls)["name"]);
        }

        [Fact]
        public void GeneralUpdate_RefusesAnInheritanceCycleOnly()
        {
            Post("api/document/M");
            var a = Create(ElementType.Class, "A");
            var b = Create(ElementType.Class, "B");
            var c = Create(ElementType.Class, "C");
            var d = Create(ElementType.Class, "D");
            // The route takes the specific class first and the general one second, so gen is B's
            // generalization to A.
            var gen = (string)Post($"api/element/generalization/{b}/{a}")["element"]["elementId"];
            Post($"api/element/generalization/{c}/{b}");
            Post($"api/element/generalization/{d}/{a}");

            Assert.True((bool)Update(gen, new { name = "generalId", value = d })["isSuccess"]); // D derives from the old general A
            Assert.False((bool)Update(gen, new { name = "generalId", value = c })["isSuccess"]); // C derives from B: a cycle
            // The refused update leaves the general at D, as set by the first update.
            Assert.Equal(d, (string)Editor(gen)["generalId"]);
        }

        [Fact]
        public void CommandFactory_PicksTheCommandForEachKindOfUpdate()
        {
            Post("api/document/M");
            var pkg = Create(ElementType.Package, "Pkg");
            var cls = Create(ElementType.Class, "Cls", pkg);
            var sub = Create(ElementType.Class, "Sub", pkg);
            var other = Create(ElementType.Class, "Other", pkg);
            var itf = Create(ElementType.Interface, "Itf", pkg);
            var itf2 = Create(ElementType.Interface, "Itf2", pkg);
            var lit = Create(ElementType.EnumerationLiteral, "Lit", Create(ElementType.Enumeration, "En", pkg));
            var prop = Create(ElementType.Property, "prop", cls);
            Update(prop, new { name = "typeId", value = "string_id" });
            var op = Create(ElementType.Operation, "op", cls);
            var par = Create(ElementType.Parameter, "par", op);
            var gen = (string)Post($"api/element/generalization/{sub}/{cls}")["element"]["elementId"];
            var ir = (string)Post($"api/element/interface-realization/{cls}/{itf}")["element"]["elementId"];
            // The association route returns the association, and its editor is that of an end, so
            // end holds an association end's id.
            var end = (string)Editor((string)Post($"api/element/association/{cls}/{sub}")["element"]["elementId"])["elementId"];
            var prof = Create(ElementType.Profile, "Prof", null, 2);
            var st = Create(ElementType.Stereotype, "St", prof, 2);
            var tag = Create(ElementType.Property, "tag", st, 2);
            Update(tag, new { name = "typeId", value = "string_id" });

            // Document is read once; E looks up each id through GetElementIfVisible on that
            // document.
            var document = Document;
            IElement E(string id) => document.GetElementIfVisible<IElement>(id);
            ICommand For(string id, string name, object value, string parentName = null, string arrayMemberId = null) =>
                CommandFactory.CreateUpdateElementCommand(document, E(id), new PropertyUpdate { Name = name, Value = value, ParentName = parentName, ArrayMemberId = arrayMemberId });

            // Chosen from parentName taggedValues with the tag as arrayMemberId, even though no
            // stereotype is applied to cls in this test.
            Assert.IsType<SetTaggedValueCommand>(For(cls, "stringValue", "x", "taggedValues", tag));
            Assert.IsType<SetEnumerationLiteralSpecificationCommand>(For(lit, "stringValue", "1", "specification"));
            Assert.IsType<SetDefaultValueCommand<IProperty>>(For(prop, "stringValue", "x", "defaultValue"));
            Assert.IsType<SetDefaultValueCommand<IParameter>>(For(par, "stringValue", "x", "defaultValue"));
            Assert.IsType<EmptyCommand>(For(op, "typeId", "")); // no return parameter and nothing to set
            Assert.IsType<MultiCommand>(For(op, "typeId", "integer_id")); // adds the return parameter, then sets it
            Assert.IsType<SetMultiplicityCommand>(For(prop, "multiplicity", "0..*"));
            // Setting associationName on an end yields a command typed for IAssociation, so the
            // change is aimed at the association, not the end.
            Assert.IsType<SetPropertyCommand<IAssociation>>(For(end, "associationName", "links"));
            // A new general gives SetGeneralCommand, while the current general (cls) gives
            // EmptyCommand; the contract pair below follows the same rule.
            Assert.IsType<SetGeneralCommand>(For(gen, "generalId", other));
            Assert.IsType<EmptyCommand>(For(gen, "generalId", cls));
            Assert.IsType<SetContractCommand>(For(ir, "contractId", itf2));
            Assert.IsType<EmptyCommand>(For(ir, "contractId", itf));
            // The applied stereotypes arrive as a JArray, the shape a JSON body takes after
            // deserialisation.
            Assert.IsType<SetAppliedStereotypesCommand>(For(cls, "appliedStereotypes", new JArray(st)));
            // A plain property with no special case falls back to SetPropertyCommand<IElement>.
            Assert.IsType<SetPropertyCommand<IElement>>(For(cls, "isAbstract", true));
            Assert.IsType<SetOwnerCommand>(CommandFactory.CreateUpdateOwnerCommand(document, E(cls), E(other)));
            // Applying profiles to a package yields a MultiCommand.
            Assert.IsType<MultiCommand>(CommandFactory.CreateApplyProfilesCommand(document, (IPackage)E(pkg), new[] { prof }));
        }

        [Fact]
        public void ProfileApplication_GivesStereotypesAndTypes_AndRemovingItTakesThemBack()
        {
            Post("api/document/M");
            var prof = Create(ElementType.Profile, "Prof", null, 2);
            var st = Create(ElementType.Stereotype, "St", prof, 2);
            var tag = Create(ElementType.Property, "tag", st, 2);
            var kinds = Create(ElementType.Enumeration, "Kinds", prof, 2);
            // Extending Class and Package lets St be applied to both cls and pkg later on.
            Update(st, new { name = "extends", value = new[] { ElementType.Class, ElementType.Package } });
            Update(tag, new { name = "typeId", value = "string_id" });
            var pkg = Create(ElementType.Package, "Pkg");
            var inner = Create(ElementType.Package, "Inner", pkg);
            var cls = Create(ElementType.Class, "Cls", pkg);
            var prop = Create(ElementType.Property, "prop", cls);
            // OffersKinds tells whether prop's type choices include the profile's enumeration
            // Kinds, which holds only while the profile is applied.
            bool OffersKinds() => Get("api/typeinfo/" + prop).Any(t => (string)t["elementId"] == kinds);

            var before = Get("api/profile-application/" + pkg);
            Assert.Equal(prof, (string)Assert.Single(before["applicableProfiles"])["elementId"]);
            Assert.Empty(before["appliedProfiles"]);
            Assert.False(OffersKinds());

            // The POST body replaces the full set of applied profiles, and the response echoes the
            // new ids.
            Assert.Equal(new[] { prof }, Post("api/profile-application/" + pkg, new[] { prof })["property"]["value"].Values<string>());
            Assert.Equal(new[] { prof }, Get("api/profile-application/" + pkg)["appliedProfiles"].Values<string>());
            // Inner sees the profile through parentAppliedProfiles, inherited from pkg, without
            // having it applied itself.
            Assert.Equal(new[] { prof }, Get("api/profile-application/" + inner)["parentAppliedProfiles"].Values<string>());
            Assert.True(OffersKinds());

            // Once the profile is applied, the class editor offers St as its only applicable
            // stereotype.
            Assert.Equal(st, (string)Assert.Single(Editor(cls)["applicableStereotypes"])["elementId"]);
            Update(cls, new { name = "appliedStereotypes", value = new[] { st } });
            Update(pkg, new { name = "appliedStereotypes", value = new[] { st } });
            // arrayMemberId picks the tag definition whose value is set, and the response echoes
            // it.
            var tagged = Update(cls, new { name = "stringValue", parentName = "taggedValues", arrayMemberId = tag, value = "hello" });
            Assert.Equal(tag, (string)tagged["property"]["arrayMemberId"]);
            Assert.Equal("hello", (string)Assert.Single(Editor(cls)["taggedValues"])["stringValue"]);
            Assert.Equal(kinds, (string)Update(prop, new { name = "typeId", value = kinds })["property"]["value"]);

            // Removing the profile removes its stereotype applications and the usages of its types in the package.
            Post("api/profile-application/" + pkg, new string[0]);
            Assert.Empty(Get("api/profile-application/" + pkg)["appliedProfiles"]);
            // prop typed with Kinds loses its type, which the editor reports as a JSON null.
            Assert.Equal(JTokenType.Null, Editor(prop)["typeId"].Type);
            // Applying the profile again does not bring back the stereotype applications on cls or
            // pkg.
            Post("api/profile-application/" + pkg, new[] { prof });
            Assert.Empty(Editor(cls)["appliedStereotypes"]);
            Assert.Empty(Editor(pkg)["appliedStereotypes"]);
        }

        [Fact]
        public void History_UndoAndRedo_TrackTheModelAndTheDirtyState()
        {
            Post("api/document/M");
            // Saving before the create makes the empty model the saved state, so undoing the
            // create returns to it with isDirty false.
            Post("api/document/save", new { path = Path.Combine(Folder, "m.ymn") });
            var cls = Create(ElementType.Class, "Cls");

            var undone = Post("api/history/undo");
            Assert.Equal(3, (int)undone["action"]); // Deleted
            Assert.Equal(cls, (string)undone["element"]["elementId"]);
            Assert.True((bool)undone["isHistory"]);
            Assert.False((bool)undone["isDirty"]); // back at the saved state
            // After the undo the class no longer exists, so its info request gives 404.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "api/elementinfo/" + cls).Status);

            var redone = Post("api/history/redo");
            // Redo reports the create again (action 1) and the document is dirty once more.
            Assert.Equal(1, (int)redone["action"]);
            Assert.True((bool)redone["isDirty"]);
            Assert.Equal("Cls", (string)Get("api/elementinfo/" + cls)["name"]);

            // With nothing left to redo, the call still succeeds and reports action 0 instead of
            // an error.
            var nothing = Post("api/history/redo");
            Assert.True((bool)nothing["isSuccess"]);
            Assert.Equal(0, (int)nothing["action"]);
        }
    }
}
