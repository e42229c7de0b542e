/*
 * Self-host configuration that switches the Web API HTTP binding to transport security, so a host
 * built from it accepts HTTPS rather than plain HTTP.
 */
using System;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ServiceModel.Channels;
using System.Web.Http.SelfHost;
using System.Web.Http.SelfHost.Channels;

namespace HardwareInterface
{
    internal class HttpsSelfHostConfiguration : HttpSelfHostConfiguration
    {
        internal HttpsSelfHostConfiguration(string baseAddress) : base(baseAddress) { }

        internal HttpsSelfHostConfiguration(Uri baseAddress) : base(baseAddress) { }

        protected override BindingParameterCollection OnConfigureBinding(HttpBinding httpBinding)
        {
            // Setting the mode before calling the base means the base binding parameters are built
            // with transport security in place.
            httpBinding.Security.Mode = HttpBindingSecurityMode.Transport;
            return base.OnConfigureBinding(httpBinding);
        }
    }
}
