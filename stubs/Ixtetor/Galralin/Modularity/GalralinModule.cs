// Galralin framework stand-in.
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Galralin.Modularity;

public abstract class GalralinModule
{
    internal IServiceCollection Services { get; set; }

    public virtual void ConfigureServices(ServiceConfigurationContext context)
    {
    }

    protected void Configure<TOptions>(Action<TOptions> configureOptions)
        where TOptions : class
    {
        Services.Configure(configureOptions);
    }
}
