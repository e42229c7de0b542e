// Stand-in for WebApiContrib.Formatting.Jsonp (not served): writes a response as JSONP, "callback(json);" as
// application/javascript, when the request's query names a callback in the given parameter, and as plain JSON otherwise.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace WebApiContrib.Formatting.Jsonp
{
    public class JsonpMediaTypeFormatter : MediaTypeFormatter
    {
        private readonly MediaTypeFormatter _jsonFormatter;
        private readonly string _callbackQueryParameter;
        private readonly string _callback;

        public JsonpMediaTypeFormatter(MediaTypeFormatter jsonFormatter, string callbackQueryParameter, string callback = null)
        {
            _jsonFormatter = jsonFormatter;
            _callbackQueryParameter = callbackQueryParameter;
            _callback = callback;
            foreach (var mediaType in jsonFormatter.SupportedMediaTypes)
                SupportedMediaTypes.Add(mediaType);
            SupportedMediaTypes.Add(new MediaTypeHeaderValue("application/javascript"));
        }

        public override bool CanReadType(Type type)
        {
            return _jsonFormatter.CanReadType(type);
        }

        public override bool CanWriteType(Type type)
        {
            return _jsonFormatter.CanWriteType(type);
        }

        public override MediaTypeFormatter GetPerRequestFormatterInstance(Type type, HttpRequestMessage request, MediaTypeHeaderValue mediaType)
        {
            string callback = request.RequestUri.ParseQueryString()[_callbackQueryParameter];
            if (string.IsNullOrEmpty(callback))
                return _jsonFormatter;
            return new JsonpMediaTypeFormatter(_jsonFormatter, _callbackQueryParameter, callback);
        }

        public override void SetDefaultContentHeaders(Type type, HttpContentHeaders headers, MediaTypeHeaderValue mediaType)
        {
            base.SetDefaultContentHeaders(type, headers, new MediaTypeHeaderValue("application/javascript"));
        }

        public override async Task WriteToStreamAsync(Type type, object value, Stream writeStream, HttpContent content, TransportContext transportContext)
        {
            byte[] start = Encoding.UTF8.GetBytes(_callback + "(");
            await writeStream.WriteAsync(start, 0, start.Length);
            await _jsonFormatter.WriteToStreamAsync(type, value, writeStream, content, transportContext);
            byte[] end = Encoding.UTF8.GetBytes(");");
            await writeStream.WriteAsync(end, 0, end.Length);
        }
    }
}
