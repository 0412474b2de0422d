/*
 * Middleware that resolves the signed-in user's device from its claims through the device manager.
 * It exposes that device as CurrentDevice for the rest of the pipeline, except on skipped or
 * ignored URLs.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Ixtetor.Galralin.AspNetCore.Middleware;
using Ixtetor.Galralin.DependencyInjection;
using Ixtetor.Galralin.IdentityDevice.Devices;

namespace Ixtetor.Galralin.IdentityDevice;

public class GalralinIdentityDeviceMiddleware : GalralinMiddlewareBase, ITransientDependency
{
    public ILogger<GalralinIdentityDeviceMiddleware> Logger { get; set; }
    
    protected IIdentityDeviceManager DeviceManager { get; }
    
    protected ICurrentDevice CurrentDevice { get; }
    
    protected GalralinAspNetCoreIdentityDeviceOptions Options { get; }

    public GalralinIdentityDeviceMiddleware(
        IIdentityDeviceManager deviceManager,
        ICurrentDevice currentDevice,
        IOptionsMonitor<GalralinAspNetCoreIdentityDeviceOptions> options)
    {
        // Starts with a no-op logger so logging works even when no logger is assigned to the
        // settable property.
        Logger = NullLogger<GalralinIdentityDeviceMiddleware>.Instance;

        DeviceManager = deviceManager;
        CurrentDevice = currentDevice;
        Options = options.CurrentValue;
    }

    public override async Task InvokeAsync(HttpContext context, RequestDelegate next)
    {
        if (await ShouldSkipAsync(context, next) || IsIgnoredUrl(context))
        {
            await next(context);
            return;
        }

        BasicDeviceInfo device = null;
        try
        {
            var deviceId = context.User?.FindDeviceId();
            if (deviceId != null)
            {
                // Runs only when the user's claims hold a device id; anonymous requests keep a
                // null device.
                device = await DeviceManager.FindAsync(deviceId.Value, true);
            }
        }
        catch (Exception ex)
        {
            Logger.LogException(ex);
            // A true result means the callback handled the response, so the pipeline stops here;
            // on false the request goes on with a null device.
            if(await Options.IdentityDeviceMiddlewareErrorPageBuilder(context, ex))
            {
                return;
            }
        }

        // CurrentDevice is changed only when the ids differ, and the change covers only the
        // downstream call. For example, a null device and a null current id match, so the change
        // is skipped.
        if (device?.Id != CurrentDevice.Id)
        {
            using (CurrentDevice.Change(device))
            {
                await next(context);
            }
        }
        else
        {
            await next(context);
        }
    }

    private bool IsIgnoredUrl(HttpContext context)
    {
        if (context.Request.Path.Value == null)
        {
            return false;
        }
        
        // This is a case-insensitive prefix test. For example, "/health" matches "/Health/ready"
        // and also "/healthz".
        if (Options.IgnoredUrls.Any(x => context.Request.Path.Value.StartsWith(x, StringComparison.OrdinalIgnoreCase)))
        {
            return true;
        }

        return false;
    }
}
