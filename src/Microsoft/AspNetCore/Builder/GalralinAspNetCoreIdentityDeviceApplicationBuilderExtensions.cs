/*
 * Adds the identity-device middleware to the pipeline. It reads context.User, so it belongs after
 * authentication.
 */
using Ixtetor.Galralin.IdentityDevice;

namespace Microsoft.AspNetCore.Builder;

public static class GalralinAspNetCoreIdentityDeviceApplicationBuilderExtensions
{
    public static IApplicationBuilder UseIdentityDevice(this IApplicationBuilder app)
    {
        return app.UseMiddleware<GalralinIdentityDeviceMiddleware>();
    }
}
