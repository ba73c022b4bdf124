using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using CodeGen.Model;
using CodeGen.Modeler.Api;
using CodeGen.Modeler.Services;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CodeGen.Modeler.Tests.Api
{
    /// <summary>
    /// The API's own Startup in an in-memory TestServer, built as Program builds the host. xunit makes one instance
    /// per test, so each test has a fresh host (Startup registers singletons per host) and its own temp folder.
    /// </summary>
    public abstract class ApiHost : IDisposable
    {
        private readonly TestServer _server;
        private readonly HttpClient _client;
        /// <summary>
        /// A unique folder per instance, so tests running at the same time never share saved models
        /// or generated files.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "apitests-" + Guid.NewGuid().ToString("N"));

        protected ApiHost()
        {
            Directory.CreateDirectory(Folder);
#pragma warning disable CS0618, ASPDEPR004, ASPDEPR008 // WebHostBuilder and TestServer(IWebHostBuilder), as Program uses them.
            _server = new TestServer(new WebHostBuilder().UseStartup<Startup>());
#pragma warning restore CS0618, ASPDEPR004, ASPDEPR008
            _client = _server.CreateClient();
        }

        /// <summary>The current document of the host's DocumentService.</summary>
        protected IDocument Document => _server.Services.GetRequiredService<DocumentService>().GetCurrentDocument();

        /// <summary>Returns the status and the body (JSON, a string for text, or null).</summary>
        protected (HttpStatusCode Status, JToken Json) Send(HttpMethod method, string url, object body = null)
        {
            var request = new HttpRequestMessage(method, url);
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            // The tests are synchronous, so the call is blocked on; GetResult rethrows the
            // original exception rather than an AggregateException.
            var response = _client.SendAsync(request).GetAwaiter().GetResult();
            var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            // ContentType can be absent, for example on an empty body. MediaType leaves out the
            // charset, so "application/json; charset=utf-8" still counts as JSON.
            var isJson = response.Content.Headers.ContentType?.MediaType == "application/json";
            // An empty body gives null instead of a parse error, and a text body is wrapped so
            // callers can still cast it to string.
            return (response.StatusCode, text.Length == 0 ? null : isJson ? JToken.Parse(text) : new JValue(text));
        }

        /// <summary>Sends the request, asserts 200 OK and returns the JSON body.</summary>
        protected JToken Ok(HttpMethod method, string url, object body = null)
        {
            var (status, json) = Send(method, url, body);
            // The message carries the method, url, status and body, so a failing call shows the
            // server's answer.
            Assert.True(status == HttpStatusCode.OK, $"{method} {url}: {status} {json}");
            return json;
        }

        protected JToken Get(string url) => Ok(HttpMethod.Get, url);
        protected JToken Post(string url, object body = null) => Ok(HttpMethod.Post, url, body);
        protected JToken Editor(string elementId) => Get("api/elementeditor/" + elementId);

        /// <summary>Creates an element through api/element and returns its id.</summary>
        protected string Create(ElementType type, string name, string ownerId = null, int modelKind = 1)
        {
            var result = Post("api/element", new { elementType = type, elementName = name, ownerId, modelKind });
            // Create asserts success, so a test expecting a failed create must call Send.
            Assert.True((bool)result["isSuccess"], result.ToString());
            return (string)result["element"]["elementId"];
        }

        protected JToken Update(string elementId, object update) => Post($"api/element/{elementId}/property", update);

        public void Dispose()
        {
            _client.Dispose();
            _server.Dispose();
            // Recursive, because saves leave model files and generated files in the folder. The
            // server is disposed first.
            Directory.Delete(Folder, true);
        }
    }
}
