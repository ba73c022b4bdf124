/*
 * Main builds a Kestrel web host configured by Startup and bound to a fixed local port, then
 * blocks serving requests until shutdown.
 */
using Microsoft.AspNetCore.Hosting;

namespace CodeGen.Modeler.Api
{
    public class AppInfo
    {
        public const string APP_NAME = "Mileno Modeler";
    }

    class Program
    {
        static void Main(string[] args)
        {
            var host = new WebHostBuilder()
                .UseKestrel()
                .UseStartup<Startup>()
                .UseUrls("http://localhost:5050")
                .Build();

            host.Run();
        }
    }
}
