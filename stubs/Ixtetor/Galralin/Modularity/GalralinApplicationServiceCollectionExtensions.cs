// Galralin framework stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Ixtetor.Galralin.DependencyInjection;

namespace Ixtetor.Galralin.Modularity;

public static class GalralinApplicationServiceCollectionExtensions
{
    public static IServiceCollection AddApplication<TStartupModule>(this IServiceCollection services)
        where TStartupModule : GalralinModule
    {
        services.AddLogging();
        var moduleTypes = new List<Type>();
        AddModuleType(moduleTypes, typeof(TStartupModule));
        var types = moduleTypes.Select(x => x.Assembly).Distinct().SelectMany(x => x.GetTypes());
        foreach (var type in types.Where(x => x.IsClass && !x.IsAbstract && typeof(ITransientDependency).IsAssignableFrom(x)))
        {
            foreach (var serviceType in type.GetInterfaces().Append(type))
            {
                if (type.GetCustomAttribute<DependencyAttribute>()?.ReplaceServices == true)
                {
                    services.RemoveAll(serviceType);
                }

                services.AddTransient(serviceType, provider => CreateInstance(provider, type));
            }
        }

        foreach (var moduleType in moduleTypes)
        {
            var module = (GalralinModule)Activator.CreateInstance(moduleType);
            module.Services = services;
            module.ConfigureServices(new ServiceConfigurationContext(services));
        }

        return services;
    }

    private static void AddModuleType(List<Type> moduleTypes, Type moduleType)
    {
        if (moduleTypes.Contains(moduleType))
        {
            return;
        }

        foreach (var dependedType in moduleType.GetCustomAttributes<DependsOnAttribute>().SelectMany(x => x.DependedTypes))
        {
            AddModuleType(moduleTypes, dependedType);
        }

        moduleTypes.Add(moduleType);
    }

    private static object CreateInstance(IServiceProvider provider, Type type)
    {
        var instance = ActivatorUtilities.CreateInstance(provider, type);
        foreach (var property in type.GetProperties().Where(x => x.SetMethod?.IsPublic == true))
        {
            if (provider.GetService(property.PropertyType) is { } value)
            {
                property.SetValue(instance, value);
            }
        }

        return instance;
    }
}
