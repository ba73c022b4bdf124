/*
 * Drives the document endpoints through the in-memory host from ApiHost: creating a named
 * document, saving it to a path, closing and reopening it, adding and removing references to other
 * saved documents, and reading the explorer trees one level at a time. Each test begins with no
 * document, makes one with a POST to api/document/{name}, adds elements with Create, then checks
 * the JSON flags hasDocument, isDirty, isSuccess and message that the document calls return. Files
 * go under the per-test Folder, so no two tests share files or host state.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using CodeGen.Model;
using Xunit;

namespace CodeGen.Modeler.Tests.Api
{
    /// <summary>
    /// Every test here runs against a fresh host with no open document.
    /// </summary>
    public class DocumentApiTests : ApiHost
    {
        [Fact]
        public void Document_CreateSaveCloseOpen_KeepsTheModel()
        {
            // A new document counts as dirty until its first save, even before any element is
            // added.
            Assert.False((bool)Get("api/document")["hasDocument"]);
            var created = Post("api/document/Shop");
            Assert.True((bool)created["hasDocument"]);
            Assert.True((bool)created["isDirty"]);
            Create(ElementType.Class, "Order");
            // modelKind 2 puts the profile in the profile tree, read back near the end of the
            // test; the class takes the default 1 and shows in the model tree.
            Create(ElementType.Profile, "Extras", modelKind: 2);

            // A folder that cannot be made (a file stands at its place) throws an IOException, reported as a failed save.
            File.WriteAllText(Path.Combine(Folder, "blocked"), "");
            // The target folder cannot be created because a file named "blocked" holds its place.
            // Post still asserts 200, so the failure reaches the client in the body, and the
            // document stays dirty.
            var failed = Post("api/document/save", new { path = Path.Combine(Folder, "blocked", "shop.ymn") });
            Assert.False((bool)failed["isSuccess"]);
            Assert.StartsWith("The model could not be saved", (string)failed["message"]);
            Assert.True((bool)failed["isDirty"]);

            // The saved name comes from the file, so documentName is "shop" rather than the "Shop"
            // given at creation, and a shop.ts file is written next to shop.ymn.
            var path = Path.Combine(Folder, "shop.ymn");
            var saved = Post("api/document/save", new { path });
            Assert.Equal("shop", (string)saved["documentName"]);
            Assert.False((bool)saved["isDirty"]);
            Assert.True(File.Exists(path) && File.Exists(Path.Combine(Folder, "shop.ts")));

            // Closing clears the document, and a later GET confirms it stays cleared.
            Assert.False((bool)Post("api/document/close")["hasDocument"]);
            Assert.False((bool)Get("api/document")["hasDocument"]);

            // The front end sends the path URL-encoded.
            var opened = Post("api/document/open", new { path = Uri.EscapeDataString(path) });
            // fileName is the decoded path, equal to the unescaped one, so the open endpoint
            // unescapes what it receives.
            Assert.Equal(path, (string)opened["fileName"]);
            Assert.False((bool)opened["isDirty"]);
            // The model root keeps the name "Shop" given at creation, not the file name, so the
            // name is stored in the file.
            var tree = Get("api/documentexplorer/model/tree");
            Assert.Equal("Shop", (string)tree["name"]);
            Assert.Equal("Order", (string)Assert.Single(tree["children"])["name"]);
            Assert.Equal("Extras", (string)Assert.Single(Get("api/documentexplorer/profile/tree")["children"])["name"]);

            // A failed open names the missing file in its message and keeps the current document:
            // fileName still points at shop.ymn.
            var missing = Post("api/document/open", new { path = Path.Combine(Folder, "none.ymn") });
            Assert.False((bool)missing["isSuccess"]);
            Assert.Contains("none.ymn", (string)missing["message"]);
            Assert.Equal(path, (string)Get("api/document")["fileName"]);
        }

        [Fact]
        public void References_AddListDelete_AndBadOnesAreReportedOnOpen()
        {
            // A holds class Shared inside package Lib; B holds Local and is the document that will
            // reference A.
            string a = Path.Combine(Folder, "a.ymn"), b = Path.Combine(Folder, "b.ymn");
            Post("api/document/A");
            Create(ElementType.Class, "Shared", Create(ElementType.Package, "Lib"));
            Post("api/document/save", new { path = a });
            Post("api/document/B");
            var local = Create(ElementType.Class, "Local");
            Post("api/document/save", new { path = b });

            var reference = new { location = DocumentLocationKind.Local, path = a };
            Assert.True((bool)Post("api/document/reference", reference)["isSuccess"]);
            // The reference is listed under the file's base name "a" with status Loaded, and
            // Local's type choices then include Shared, shown with its package in parentheses.
            var info = Assert.Single(Get("api/referenceinfo"));
            Assert.Equal("a", (string)info["name"]);
            Assert.Equal(a, (string)info["path"]);
            Assert.Equal((int)DocumentReferenceStatus.Loaded, (int)info["status"]);
            Assert.Contains(Get("api/typeinfo/" + local), t => (string)t["name"] == "Shared (Lib)");

            // A duplicate reference and a reference to the open document's own file both come back
            // as messages in a 200 body rather than as HTTP errors.
            Assert.Contains("already has a reference", (string)Post("api/document/reference", reference)["message"]);
            Assert.Contains("cannot reference itself", (string)Post("api/document/reference", new { location = 1, path = b })["message"]);

            // The DELETE body is the same one used to add, so it names the reference by location
            // and path.
            Assert.True((bool)Ok(HttpMethod.Delete, "api/document/reference", reference)["isSuccess"]);
            Assert.Empty(Get("api/referenceinfo"));

            // Added again, saved, and the referenced file gone: opening reports the reference as bad and lists no loaded ones.
            Assert.True((bool)Post("api/document/reference", reference)["isSuccess"]);
            // Saving B stores the reference; with a.ymn deleted, the open still succeeds but lists
            // the reference in badReferences and leaves it out of referenceinfo.
            Post("api/document/save", new { path = b });
            File.Delete(a);
            var opened = Post("api/document/open", new { path = b });
            Assert.True((bool)opened["isSuccess"]);
            var bad = Assert.Single(opened["badReferences"]);
            Assert.Equal("a", (string)bad["name"]);
            Assert.Equal((int)DocumentReferenceStatus.LoadFailed, (int)bad["status"]);
            Assert.Contains("a.ymn", (string)bad["statusMessage"]);
            Assert.Empty(Get("api/referenceinfo"));
        }

        [Fact]
        public void ExplorerTrees_LoadOnePackageLevelAtATime()
        {
            Post("api/document/M");
            var pkg = Create(ElementType.Package, "Pkg");
            var inner = Create(ElementType.Package, "Inner", pkg);
            Create(ElementType.Class, "Cls", inner);
            Create(ElementType.Enumeration, "Colors", pkg);
            var prof = Create(ElementType.Profile, "Prof", modelKind: 2);
            Create(ElementType.Stereotype, "St", prof, 2);

            // The root lists only top-level Pkg; its children stay empty while hasChildren is
            // true, so the client must ask api/documentexplorer/model/tree/{id} for each next
            // level.
            var root = Get("api/documentexplorer/model/tree");
            var pkgNode = Assert.Single(root["children"]);
            Assert.True((bool)pkgNode["hasChildren"]);
            Assert.False(pkgNode["children"].HasValues); // the next level is loaded on request

            var pkgTree = Get("api/documentexplorer/model/tree/" + pkg);
            Assert.Equal(new[] { "Inner", "Colors" }, pkgTree["children"].Select(n => (string)n["name"])); // packages first
            Assert.True((bool)pkgTree["children"][0]["hasChildren"]);

            // The profile tree follows the same rule, and a node's id is the element id that its
            // own subtree request takes.
            var profNode = Assert.Single(Get("api/documentexplorer/profile/tree")["children"]);
            Assert.Equal(prof, (string)profNode["id"]);
            Assert.Equal("St", (string)Assert.Single(Get("api/documentexplorer/profile/tree/" + prof)["children"])["name"]);
            // An unknown id gives 404 rather than a body, so Send is used here because Get would
            // assert 200.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "api/documentexplorer/model/tree/unknown").Status);
        }
    }
}
