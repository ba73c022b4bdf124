/*
 * Checks that the HTTP API answers 404 when a request names a document or element that does not
 * exist, and answers 500 with the exception's message when an operation throws. The first test
 * sends each request twice: once before any document is opened, and once after a document and a
 * class exist, using the id "x" for the missing element. The second test asks to create an
 * operation at the top level of the model and reads the "error" field of the JSON reply.
 */
using System.Net;
using System.Net.Http;
using CodeGen.Model;
using Xunit;

namespace CodeGen.Modeler.Tests.Api
{
    public class ErrorApiTests : ApiHost
    {
        [Fact]
        public void MissingDocumentOrElement_Answers404()
        {
            // No document has been posted yet, so each of these read endpoints should answer
            // NotFound. The url is the assertion message, so a failure names the endpoint that
            // failed.
            foreach (var url in new[] { "api/documentexplorer/model/tree", "api/documentexplorer/profile/tree", "api/elementeditor/x",
                "api/elementinfo/x", "api/typeinfo/x", "api/typeinfo/general-options/x/y", "api/profile-application", "api/referenceinfo" })
                Assert.True(Send(HttpMethod.Get, url).Status == HttpStatusCode.NotFound, url);

            // Now a document "M" and a class exist, and "x" is an element id that is not in the
            // document. Pairs that combine the real class id with "x" check that a missing second
            // id is also reported as NotFound.
            Post("api/document/M");
            var cls = Create(ElementType.Class, "Cls");
            foreach (var (method, url) in new[] {
                (HttpMethod.Get, "api/elementeditor/x"), (HttpMethod.Get, "api/elementinfo/x"), (HttpMethod.Get, "api/profile-application/x"),
                (HttpMethod.Get, "api/typeinfo/contract-options/x/y"), (HttpMethod.Delete, "api/element/x"), (HttpMethod.Post, "api/element/x/owner"),
                (HttpMethod.Post, "api/element/x/order"), (HttpMethod.Post, $"api/element/{cls}/order/x"),
                (HttpMethod.Post, $"api/element/generalization/{cls}/x"), (HttpMethod.Post, $"api/element/interface-realization/{cls}/x"),
                (HttpMethod.Post, $"api/element/association/{cls}/x"), (HttpMethod.Post, "api/element/association/property/x") })
                Assert.True(Send(method, url).Status == HttpStatusCode.NotFound, url);
            // Setting a property needs a request body, so this call is made on its own, outside
            // the loop.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Post, "api/element/x/property", new { name = "name", value = "y" }).Status);
        }

        [Fact]
        public void Exception_Answers500WithTheMessage()
        {
            Post("api/document/M");
            // An operation needs a classifier as its owner.
            var (status, json) = Send(HttpMethod.Post, "api/element", new { elementType = ElementType.Operation, elementName = "op", modelKind = 1 });
            // A request that throws answers InternalServerError, not NotFound, and the message
            // text is compared in full.
            Assert.Equal(HttpStatusCode.InternalServerError, status);
            Assert.Equal("Cannot create element of type 'Operation'. The type is not supported.", (string)json["error"]);
        }
    }
}
