/*
 * Reports the current request's device id, location, client IP address and device info for
 * whatever code asks for an IDeviceClientInfoProvider, and the Dependency attribute asks that it
 * replace any other registered one. Each property is computed again on every read from the live
 * HttpContext, so it follows the active request and yields null when there is no context. Header
 * names come from options captured when the instance is built.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Ixtetor.Galralin.DependencyInjection;

namespace Ixtetor.Galralin.IdentityDevice.DeviceClientInfo;

[Dependency(ReplaceServices = true)]
public class HttpContextDeviceClientInfoProvider : IDeviceClientInfoProvider, ITransientDependency
{
    protected ILogger<HttpContextDeviceClientInfoProvider> Logger { get; }

    protected IHttpContextAccessor HttpContextAccessor { get; }
    protected GalralinDeviceClientOptions Options { get; }


    public HttpContextDeviceClientInfoProvider(
        ILogger<HttpContextDeviceClientInfoProvider> logger,
        IHttpContextAccessor httpContextAccessor,
        IOptionsMonitor<GalralinDeviceClientOptions> options)
    {
        Logger = logger;
        HttpContextAccessor = httpContextAccessor;
        // CurrentValue is read once here, so later option changes reach only instances created
        // afterwards.
        Options = options.CurrentValue;
    }

    public string DeviceId => GetDeviceId();

    public string IpAddress => GetClientIpAddress();

    public string DeviceInfo => GetDeviceInfo();

    public string LocationInfo => GetLocationInfo();

    protected virtual string GetDeviceId()
    {
        // The null-conditional chain makes this a nullable StringValues, so HasValue is false only
        // when there is no context. A missing header gives empty StringValues, which converts to a
        // null string. Repeated headers come back joined with commas.
        var deviceId = HttpContextAccessor.HttpContext
            ?.Request
            ?.Headers?[Options.GetDeviceIdHeaderNameOrDefault()];
        if (!deviceId.HasValue)
        {
            return null;
        }

        return deviceId.Value;
    }

    protected virtual string GetDeviceInfo()
    {
        // Always null here; subclasses override this to supply a value.
        return null;
    }

    protected virtual string GetLocationInfo()
    {
        var location = HttpContextAccessor.HttpContext
            ?.Request
            ?.Headers?[Options.GetLocationHeaderNameOrDefault()];
        if (!location.HasValue)
        {
            return null;
        }

        return location.Value;
    }

    protected virtual string GetClientIpAddress()
    {
        try
        {
            // RemoteIpAddress can be null, for example under in-memory test servers. Any exception
            // is logged as a warning and turned into null, so reading IpAddress never throws.
            return HttpContextAccessor.HttpContext
                ?.Connection
                ?.RemoteIpAddress
                ?.ToString();
        }
        catch (Exception e)
        {
            Logger.LogException(e, LogLevel.Warning);
            return null;
        }
    }
}
