/*
 * Checks NodeJsPath on paths written with forward slashes in module style. The tests resolve "./",
 * "../" and "/"-rooted paths against a base directory, turn a path back into "./" or "../" form,
 * and take a file name without its extension. Expected values are built with Path.Combine and the
 * platform separator, so the tests hold on either separator.
 */
using System.IO;
using CodeGen;
using Xunit;

namespace CodeGen.Modeler.Tests.CodeTemplates
{
    public class NodeJsPathTests
    {
        /// <summary>
        /// This is temp/nodejspath/models. It is never created, because only strings are compared.
        /// </summary>
        static readonly string BaseDirectory = Path.Combine(Path.GetTempPath(), "nodejspath", "models");

        [Fact]
        public void ResolvePath_RelativeToBaseDirectory()
        {
            Assert.Equal(Path.Combine(BaseDirectory, "sub", "x.ymn"), NodeJsPath.ResolvePath(BaseDirectory, "./sub/x.ymn"));
        }

        [Fact]
        public void ResolvePath_ParentDirectories()
        {
            var root = Path.Combine(Path.GetTempPath(), "nodejspath");
            // One "../" leaves models for nodejspath. Two reach the temp directory itself.
            Assert.Equal(Path.Combine(root, "other", "x.ymn"), NodeJsPath.ResolvePath(BaseDirectory, "../other/x.ymn"));
            Assert.Equal(Path.Combine(Path.GetTempPath(), "x.ymn"), NodeJsPath.ResolvePath(BaseDirectory, "../../x.ymn"));
        }

        [Fact]
        public void ResolvePath_AbsolutePathStartsAtTheRoot()
        {
            // A leading "/" ignores the base directory completely.
            Assert.Equal(Path.Combine("/", "abs", "x.ymn"), NodeJsPath.ResolvePath(BaseDirectory, "/abs/x.ymn"));
        }

        [Fact]
        public void MakeRelative_PointsFromBaseToRelatedDirectory()
        {
            var sep = Path.DirectorySeparatorChar;
            // Equal paths give "./", not an empty string. The result uses forward slashes even
            // when the second argument uses the platform separator.
            Assert.Equal("./", NodeJsPath.MakeRelative("/a/b", "/a/b"));
            Assert.Equal("./c/x.ymn", NodeJsPath.MakeRelative("/a/b", $"{sep}a{sep}b{sep}c{sep}x.ymn"));
            Assert.Equal("../d/x.ymn", NodeJsPath.MakeRelative("/a/b", $"{sep}a{sep}d{sep}x.ymn"));
        }

        [Fact]
        public void GetFileNameWithoutExtension_TakesTheLastPart()
        {
            Assert.Equal("x", NodeJsPath.GetFileNameWithoutExtension("../models/x.ymn"));
        }
    }
}
