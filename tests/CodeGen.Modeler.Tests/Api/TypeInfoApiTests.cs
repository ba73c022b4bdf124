/*
 * Checks the type choices that the type-info API offers: property types for a class, association
 * ends, the general of a generalization, the contract of a realization, and the base type of an
 * enumeration. The test builds one package with three classes, two interfaces and an enumeration.
 * It makes Sub a specialization of Cls and makes Cls realize Itf. It then compares the element ids
 * that each endpoint returns, including their order.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using CodeGen.Model;
using Xunit;

namespace CodeGen.Modeler.Tests.Api
{
    public class TypeInfoApiTests : ApiHost
    {
        /// <summary>
        /// Reads a list endpoint under api/typeinfo and keeps only each entry's elementId, in the
        /// order the endpoint returned them.
        /// </summary>
        private string[] Ids(string url) => Get("api/typeinfo/" + url).Select(t => (string)t["elementId"]).ToArray();

        [Fact]
        public void TypeOptions_ListTheTypesEachChoiceAllows()
        {
            Post("api/document/M");
            var pkg = Create(ElementType.Package, "Pkg");
            var cls = Create(ElementType.Class, "Cls", pkg);
            var sub = Create(ElementType.Class, "Sub", pkg);
            var other = Create(ElementType.Class, "Other", pkg);
            var itf = Create(ElementType.Interface, "Itf", pkg);
            var itf2 = Create(ElementType.Interface, "Itf2", pkg);
            var en = Create(ElementType.Enumeration, "En", pkg);
            // These two links decide what general-options and contract-options leave out further
            // down.
            Post($"api/element/generalization/{sub}/{cls}");
            Post($"api/element/interface-realization/{cls}/{itf}");

            // Primitives first (no unlimited natural), a divider, then the model's types with their package.
            var all = Get("api/typeinfo/" + cls);
            // Only the first seven entries are compared: five primitive ids, the "__ignore__"
            // divider, and Cls as the first model type.
            Assert.Equal(new[] { "boolean_id", "integer_id", "object_id", "real_id", "string_id", "__ignore__", cls },
                all.Take(7).Select(t => (string)t["elementId"]));
            Assert.Equal("Cls (Pkg)", (string)all[6]["name"]);
            // Association end options hold the class itself and every classifier in the package,
            // in name order, with no primitives.
            Assert.Equal(new[] { cls, en, itf, itf2, other, sub }, Ids("association-end-options/" + cls));
            Assert.Equal(new[] { other }, Ids($"general-options/{cls}/none")); // no self, no specializations, no interfaces
            Assert.Equal(new[] { cls, other }, Ids($"general-options/{sub}/{cls}")); // the current general stays
            // With "none" as the current contract, Itf is left out because Cls already realizes
            // it. With Itf as the current contract, Itf is kept.
            Assert.Equal(new[] { itf2 }, Ids($"contract-options/{cls}/none"));
            Assert.Equal(new[] { itf, itf2 }, Ids($"contract-options/{cls}/{itf}"));
            // An enumeration can take every listed primitive as its base type except boolean.
            Assert.Equal(new[] { "integer_id", "object_id", "real_id", "string_id" }, Ids("enum-basetype-options/" + en));
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "api/typeinfo/unknown").Status);
        }
    }
}
