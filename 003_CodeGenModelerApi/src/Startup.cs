using CodeGen.Modeler.Api.Middleware;
using CodeGen.Modeler.Data;
using CodeGen.Modeler.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace CodeGen.Modeler.Api
{
    public class Startup
    {
        private readonly bool _isDevelopment;
        public Startup(IHostingEnvironment env)
        {
            _isDevelopment = true;
        }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            // Endpoint routing must be off for UseMvc to be used in Configure.
            services
                .AddMvc(o => o.EnableEndpointRouting = false)
                .AddNewtonsoftJson(options =>
                {
                    // Camelcase properties (eg. "ElementId" becomes "elementId");
                    options.SerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
                });

            // A single CommandHandler instance is shared by the container registration and both
            // services, so all of them work on the same handler.
            var commandHandler = new CommandHandler();

            // The CommandHandler should be injected as a singleton.
            services.AddSingleton<CommandHandler>(provider =>
            {
                return commandHandler;
            });

            // These services are built here rather than by the container, so they exist before the
            // first request.
            var documentService = CreateDocumentService(commandHandler);
            services.AddSingleton<DocumentService>(documentService);

            var elementService = new ElementService(commandHandler);
            services.AddSingleton<ElementService>(elementService);
        }

        private DocumentService CreateDocumentService(CommandHandler commandHandler)
        {
            var modelStore = new JsonModelStore();
            // The file version string is the app name followed by this assembly's version.
            var version = typeof(Startup).GetTypeInfo().Assembly.GetName().Version;
            string currentFileVersion = $"{AppInfo.APP_NAME} {version}";
            var documentService = new DocumentService(commandHandler, modelStore, currentFileVersion);
            return documentService;
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app)
        {
            // Handles exceptions -> client responses
            app.UseMiddleware<ErrorHandlingMiddleware>();

            // Routes HTTP requests to controllers
            app.UseMvc();
        }
    }
}
