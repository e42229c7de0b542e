// Stand-in for Microsoft.Owin.StaticFiles (not served): GET of a file of the options' file system answers with the
// file, in the content type of its extension (application/octet-stream for others when ServeUnknownFileTypes); every
// other request goes on to the next middleware.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.FileSystems;
using Microsoft.Owin.StaticFiles;

namespace Microsoft.Owin.StaticFiles
{
    public class StaticFileOptions
    {
        public bool ServeUnknownFileTypes { get; set; }
    }

    public class FileServerOptions
    {
        public bool EnableDirectoryBrowsing { get; set; }
        public PhysicalFileSystem FileSystem { get; set; }
        public StaticFileOptions StaticFileOptions { get; } = new StaticFileOptions();
    }

    internal class StaticFileMiddleware : OwinMiddleware
    {
        private static readonly Dictionary<string, string> ContentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".html", "text/html" }, { ".htm", "text/html" }, { ".css", "text/css" }, { ".js", "application/javascript" },
            { ".json", "application/json" }, { ".txt", "text/plain" }, { ".svg", "image/svg+xml" }, { ".png", "image/png" },
            { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".gif", "image/gif" }, { ".ico", "image/x-icon" },
            { ".woff", "font/woff" }, { ".woff2", "font/woff2" }, { ".ttf", "font/ttf" }
        };

        private readonly FileServerOptions _options;

        public StaticFileMiddleware(OwinMiddleware next, FileServerOptions options) : base(next)
        {
            _options = options;
        }

        public override Task Invoke(IOwinContext context)
        {
            FileInfo file;
            string contentType;
            if (context.Request.Method != "GET" || !_options.FileSystem.TryGetFile(context.Request.Path.Value, out file))
                return Next.Invoke(context);
            if (!ContentTypes.TryGetValue(file.Extension, out contentType))
            {
                if (!_options.StaticFileOptions.ServeUnknownFileTypes)
                    return Next.Invoke(context);
                contentType = "application/octet-stream";
            }
            context.Response.ContentType = contentType;
            return context.Response.WriteAsync(File.ReadAllBytes(file.FullName));
        }
    }
}

namespace Owin
{
    public static class FileServerExtensions
    {
        public static IAppBuilder UseFileServer(this IAppBuilder app, FileServerOptions options)
        {
            return app.Use(typeof(StaticFileMiddleware), options);
        }
    }
}
