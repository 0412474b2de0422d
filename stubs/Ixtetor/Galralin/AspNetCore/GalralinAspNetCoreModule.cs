// Galralin framework stand-in.
using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Galralin.Modularity;

namespace Ixtetor.Galralin.AspNetCore;

public class GalralinAspNetCoreModule : GalralinModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddHttpContextAccessor();
    }
}
