/*
 * Settings for the identity-device middleware: an error-handling callback and the URL prefixes
 * that bypass device resolution.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Ixtetor.Galralin.IdentityDevice;

public class GalralinAspNetCoreIdentityDeviceOptions
{
    public Func<HttpContext, Exception, Task<bool>> IdentityDeviceMiddlewareErrorPageBuilder { get; set; }

    public List<string> IgnoredUrls { get; } = new List<string>();

    public GalralinAspNetCoreIdentityDeviceOptions()
    {
        // The default returns false, so a failed lookup is only logged and the request continues
        // with no device.
        IdentityDeviceMiddlewareErrorPageBuilder = async (httpContext, exception) => false;
    }
}
