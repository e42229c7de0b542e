/*
 * Builds the OWIN pipeline shared by both web hosts: CORS for all origins, Web API with a
 * LocalInfo route, static files from Assets/content, and hand-written handlers for the index, the
 * log files and a few fixed pages. Middleware runs in registration order, so a request reaches the
 * next component only when the previous one does not handle it. The final Run catches everything
 * left.
 */
using HardwareInterface.Pages;
using Microsoft.Owin.Cors;
using Microsoft.Owin.StaticFiles;
using Owin;
using System;
using System.Net.Http.Formatting;
using System.Web.Http;
using WebApiContrib.Formatting.Jsonp;
using Microsoft.Owin.FileSystems;
using System.IO;

namespace HardwareInterface {
    public class OwinSelfHostConfig
    {
        public void Configuration(IAppBuilder app)
        {
			// Setting CORS
			app.UseCors(CorsOptions.AllowAll);            

			// Configure Web API for self-host. 
			HttpConfiguration config = new HttpConfiguration();
            // A request such as LocalInfo/SomeAction/5 goes to the LocalInfo controller's
            // SomeAction, and the id may be left out.
            config.Routes.MapHttpRoute(
                name: "Api_LocalInfo",
                routeTemplate: "LocalInfo/{action}/{id}",
                defaults: new { controller = "LocalInfo", id = RouteParameter.Optional }
            );
            // Exception details are always included in error responses, including for remote
            // callers.
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;

            // Remove default media type formatters
            config.Formatters.Clear();

            // Add JSONP media type formatter.
            config.Formatters.Add(new JsonpMediaTypeFormatter(new JsonMediaTypeFormatter(), "callback"));

            // Map Web API requests
            app.UseWebApi(config);

            // Map files
            FileServerOptions fileServerOptions = new FileServerOptions {
                EnableDirectoryBrowsing = false,
                FileSystem = new PhysicalFileSystem(@"Assets/content")
            };
            // Files whose extensions are not in the known content-type map are still served
            // instead of returning 404.
            fileServerOptions.StaticFileOptions.ServeUnknownFileTypes = true;
            app.UseFileServer(fileServerOptions);

            // Index map
            app.Map("/index", appMap =>
            {
                // Run ends the branch, so every path under /index returns the same page.
                appMap.Run(async context =>
                {
                    context.Response.ContentType = "text/html";
                    await context.Response.WriteAsync(new Index(true, true).ToHTML());
                });
            });

            // Logs map
            app.Map("/logs", appMap =>
            {
                appMap.Run(async context =>
                {
                    // Inside a Map branch the /logs prefix is already stripped, so a request for
                    // /logs/app.txt gives /app.txt here.
                    var file = context.Request.Path.Value;
                    // Get file at format on full path: "{BASEDIR}/logs/{FILE.txt}"
                    var logsDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs"));
                    // Substring drops the leading slash so Combine treats the name as relative.
                    // GetFullPath then resolves any .. segments before the check below.
                    var path = Path.GetFullPath(Path.Combine(logsDir, file.Substring(1)));
                    var logsDirPrefix = logsDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (!path.StartsWith(logsDirPrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        context.Response.StatusCode = 404;
                        return;
                    }
                    context.Response.ContentType = "text/html";
                    // The whole file is sent as bytes and labelled text/html whatever its type.
                    await context.Response.WriteAsync(File.ReadAllBytes(path));
                });
            });

            // Default page map
            app.Run(async (context) =>
            {
                // Paths are compared exactly: /, /simple and /status each render a page, and
                // anything else, for example /Simple, falls through to the text reply.
                if (context.Request.Path.Value == "/")
                {
                    context.Response.ContentType = "text/html";
                    await context.Response.WriteAsync(new Index(true, true).ToHTML());
                }
                else if (context.Request.Path.Value == "/simple")
                {
                    context.Response.ContentType = "text/html";
                    await context.Response.WriteAsync(new Index(false, false).ToHTML());
                }
                else if (context.Request.Path.Value == "/status")
                {
                    context.Response.ContentType = "text/html";
                    await context.Response.WriteAsync(new IndexStatus(false, false).ToHTML());
                }
                else
                {
                    // The fallback reply keeps the default status code.
                    await context.Response.WriteAsync("URL invalido");
                }
            });
        }
    }
}
