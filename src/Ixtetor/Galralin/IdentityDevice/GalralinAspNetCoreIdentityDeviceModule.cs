/*
 * Configures the identity-device layer for ASP.NET Core. It depends on the abstractions and
 * ASP.NET Core modules, so those are set up first, and it hides the IDeviceCheckEnabled interface
 * from generated API description models.
 */
using System.Security.Claims;
using Microsoft.Extensions.Options;
using Ixtetor.Galralin.AspNetCore;
using Ixtetor.Galralin.Collections;
using Ixtetor.Galralin.Http.Modeling;
using Ixtetor.Galralin.Modularity;

namespace Ixtetor.Galralin.IdentityDevice;

[DependsOn(
    typeof(IdentityDeviceAbstractionsModule),
    typeof(GalralinAspNetCoreModule)
)]
public class GalralinAspNetCoreIdentityDeviceModule : GalralinModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<GalralinApiDescriptionModelOptions>(options =>
        {
            // AddIfNotContains keeps the entry from appearing twice if it is configured again.
            options.IgnoredInterfaces.AddIfNotContains(typeof(IDeviceCheckEnabled));
        });
    }
}
