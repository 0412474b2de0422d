// Galralin framework stand-in.
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Galralin.Modularity;

public class ServiceConfigurationContext
{
    public IServiceCollection Services { get; }

    public ServiceConfigurationContext(IServiceCollection services)
    {
        Services = services;
    }
}
