/*
 * Checks how JsonModelStore reads and writes .ymn files and resolves their references. Each test
 * writes its JSON files under its own temporary root, and Dispose removes that root. A local
 * reference is resolved relative to the file that holds it. An npm reference is looked up in a
 * node_modules folder, here one that sits in a parent directory of the referring file. The tests
 * cover loaded, failed and duplicate references, the files the store rejects, and how
 * DependencyPathParser turns a dependency path into a package name.
 */
using System;
using System.IO;
using System.Linq;
using CodeGen.Model;
using CodeGen.Modeler.Data;
using CodeGen.Modeler.Npm;
using Xunit;

namespace CodeGen.Modeler.Tests.Data
{
    public class JsonModelStoreTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each test instance keeps tests from sharing files. xUnit creates one
        /// instance per test.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "jsonmodelstore-" + Guid.NewGuid().ToString("N"));
        private readonly JsonModelStore _store = new JsonModelStore();

        public void Dispose()
        {
            // Deletes the whole tree, including subfolders.
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>
        /// Writes text to a path under the root, creating any missing folders first, and returns
        /// the full file name.
        /// </summary>
        private string Write(string relativePath, string text)
        {
            var fileName = Path.Combine(_root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            File.WriteAllText(fileName, text);
            return fileName;
        }

        // A minimal .ymn file without a model; each reference is a JSON object.
        private string WriteYmn(string relativePath, params string[] references)
        {
            // The id is the file name without its extension, so "models/b.ymn" gets the id "b".
            // The Document.Id assertions depend on this.
            return Write(relativePath, "{\"id\":\"" + Path.GetFileNameWithoutExtension(relativePath) + "\",\"modelTypeName\":\"t\",\"modelTypeVersion\":\"1\","
                + "\"references\":[" + string.Join(",", references) + "]}");
        }

        /// <summary>
        /// The path goes into the JSON without escaping, so the tests pass only plain relative
        /// paths.
        /// </summary>
        private static string Local(string path) => "{\"location\":\"local\",\"path\":\"" + path + "\"}";

        [Fact]
        public void SaveDocument_AddsExtensionAndCreatesFolder_ThenOpens()
        {
            var document = DocumentFactory.Create(ElementFactory.CreateModel("M"), "test");
            // The name has no extension and the folder "new" does not exist yet. The test expects
            // the store to add ".ymn" and create the folder.
            _store.SaveDocument(document, Path.Combine(_root, "new", "m"));

            var fileName = Path.Combine(_root, "new", "m.ymn");
            Assert.True(File.Exists(fileName));
            var opened = _store.GetDocument(fileName);
            Assert.Equal(document.Id, opened.Id);
            Assert.Equal("M", opened.Model.Name);
        }

        [Fact]
        public void GetDocument_LoadsLocalAndNpmReferences()
        {
            // b.ymn sits next to main.ymn, so "./b.ymn" resolves beside the file that references
            // it.
            WriteYmn("models/b.ymn");
            // node_modules of a parent directory; one package names its model as 'main', the other has a single .ymn file.
            Write("node_modules/@acme/types/package.json", "{\"name\":\"@acme/types\",\"main\":\"lib/types.ymn\"}");
            WriteYmn("node_modules/@acme/types/lib/types.ymn");
            Write("node_modules/plain/package.json", "{\"name\":\"plain\"}");
            WriteYmn("node_modules/plain/plain.ymn");
            // The first npm reference carries a version range in its path plus a separate name.
            // The second gives a bare package name.
            var main = WriteYmn("models/main.ymn", Local("./b.ymn"),
                "{\"location\":\"npm\",\"path\":\"@acme/types@^1.0.0\",\"name\":\"@acme/types\"}",
                "{\"location\":\"npm\",\"path\":\"plain\"}");

            var references = _store.GetDocument(main).References.ToList();

            Assert.All(references, r => Assert.Equal(DocumentReferenceStatus.Loaded, r.Status));
            // References keep their order from the file. Each loaded document's id comes from its
            // file name.
            Assert.Equal(new[] { "b", "types", "plain" }, references.Select(r => r.Document.Id));
        }

        [Fact]
        public void GetDocument_MarksReferencesThatCannotBeFoundAsFailed()
        {
            // child.ymn references a file that does not exist, so its own failure reaches main as
            // a child reference error.
            WriteYmn("child.ymn", Local("./missing.ymn"));
            var main = WriteYmn("main.ymn", Local("./missing.ymn"), "{\"location\":\"npm\",\"path\":\"absent\"}", Local("./child.ymn"));

            var references = _store.GetDocument(main).References.ToList();

            Assert.All(references, r => Assert.Equal(DocumentReferenceStatus.LoadFailed, r.Status));
            Assert.All(references, r => Assert.Null(r.Document));
            // The messages show three different causes: a local file that is not found, a package
            // that is not installed, and a child that failed to load.
            Assert.Contains("missing.ymn", references[0].StatusMessage);
            Assert.Contains("'absent' is not installed", references[1].StatusMessage);
            Assert.Contains("Child reference error", references[2].StatusMessage);
        }

        [Fact]
        public void GetDocument_MarksDocumentsReferencedTwiceOrInACycleAsDuplicate()
        {
            // b and c reference each other, and main references both.
            WriteYmn("b.ymn", Local("./c.ymn"));
            WriteYmn("c.ymn", Local("./b.ymn"));
            var main = WriteYmn("main.ymn", Local("./b.ymn"), Local("./c.ymn"));

            var references = _store.GetDocument(main).References.ToList();

            // b loads first and brings in c through its own reference. That makes main's second
            // reference, to c, a duplicate with no document. Inside c, the reference back to b
            // closes the cycle and is also a duplicate.
            Assert.Equal(DocumentReferenceStatus.Loaded, references[0].Status);
            Assert.Equal(DocumentReferenceStatus.Duplicate, references[1].Status);
            Assert.Null(references[1].Document);
            var cReference = references[0].Document.References.Single();
            Assert.Equal(DocumentReferenceStatus.Loaded, cReference.Status);
            var cycle = cReference.Document.References.Single();
            Assert.Equal(DocumentReferenceStatus.Duplicate, cycle.Status);
            Assert.Null(cycle.Document);
        }

        [Fact]
        public void GetDocument_RejectsMissingFileInvalidJsonAndIncompleteMetadata()
        {
            // A file that does not exist throws the same DocumentLoadException as a file with bad
            // content.
            Assert.Throws<DocumentLoadException>(() => _store.GetDocument(Path.Combine(_root, "none.ymn")));
            // The texts are, in order: broken JSON, no id, no modelTypeName, and a
            // modelTypeVersion that is only whitespace.
            foreach (var text in new[] {
                "{ not json",
                "{\"modelTypeName\":\"t\",\"modelTypeVersion\":\"1\"}",
                "{\"id\":\"a\",\"modelTypeVersion\":\"1\"}",
                "{\"id\":\"a\",\"modelTypeName\":\"t\",\"modelTypeVersion\":\" \"}" })
            {
                // Every case overwrites the same bad.ymn before it is read.
                var fileName = Write("bad.ymn", text);
                Assert.Throws<DocumentLoadException>(() => _store.GetDocument(fileName));
            }
        }

        [Fact]
        public void ParsePackageName_NamesVersionsScopesAndFolderDependencies()
        {
            // The package.json declares a dependency that points to a folder through "file:".
            Write("package.json", "{\"dependencies\":{\"shared-model\":\"file:../shared\"}}");
            var packageJson = PackageJsonFactory.Create(new DirectoryPackageJsonSource(_root));

            // Without a package.json, a version after "@" is dropped and a leading scope is kept.
            // With one, "../shared" maps to the dependency whose "file:" target is that folder. A
            // folder with no such dependency throws.
            Assert.Equal("name", DependencyPathParser.ParsePackageName("name", null));
            Assert.Equal("name", DependencyPathParser.ParsePackageName("name@1.2.0", null));
            Assert.Equal("@scope/name", DependencyPathParser.ParsePackageName("@scope/name@^1.0.0", null));
            Assert.Equal("shared-model", DependencyPathParser.ParsePackageName("../shared", packageJson));
            Assert.Throws<NpmDocumentReferenceException>(() => DependencyPathParser.ParsePackageName("../other", packageJson));
        }
    }
}
