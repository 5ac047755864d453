// Host shim for Mono (the stand-in host of this site): Mono's default HttpCapabilitiesProvider keeps
// only the capabilities of App_Browsers/*.browser and drops their control adapters, so
// FormRewriterControlAdapter would never run. This module, registered in web.config, makes
// Request.Browser the full result of the browser files, as ASP.NET on Windows does.
using System.Web;
using System.Web.Configuration;

namespace Stubs.Host
{
    public class BrowserAdaptersModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            HttpCapabilitiesBase.BrowserCapabilitiesProvider = new BrowserFilesProvider();
        }

        public void Dispose()
        {
        }

        private class BrowserFilesProvider : HttpCapabilitiesProvider
        {
            public override HttpBrowserCapabilities GetBrowserCapabilities(HttpRequest request)
            {
                return (HttpBrowserCapabilities)HttpCapabilitiesBase.GetConfigCapabilities(null, request);
            }
        }
    }
}
