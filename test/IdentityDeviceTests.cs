/*
 * Two tests build the identity-device module through AddApplication with no web host. The first
 * checks that the client-info provider reads headers and remote IP from whatever HttpContext the
 * accessor holds. The second sends requests through UseIdentityDevice to a handler that records
 * the current device id, covering known, unknown, ignored-path and malformed claims.
 */
using System;
using System.Net;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Ixtetor.Galralin.Http.Modeling;
using Ixtetor.Galralin.IdentityDevice.DeviceClientInfo;
using Ixtetor.Galralin.IdentityDevice.Devices;
using Ixtetor.Galralin.Modularity;
using Xunit;

namespace Ixtetor.Galralin.IdentityDevice.Tests;

public class IdentityDeviceTests
{
    [Fact]
    public void Module_registers_client_info_provider_that_reads_the_request()
    {
        var provider = new ServiceCollection()
            .AddApplication<GalralinAspNetCoreIdentityDeviceModule>()
            .Configure<GalralinDeviceClientOptions>(o => o.LocationHeaderName = "X-Where")
            .BuildServiceProvider();
        // Assert.Single passes only if IgnoredInterfaces holds exactly this one type.
        Assert.Single(provider.GetRequiredService<IOptions<GalralinApiDescriptionModelOptions>>().Value.IgnoredInterfaces, typeof(IDeviceCheckEnabled));

        var info = provider.GetRequiredService<IDeviceClientInfoProvider>();
        Assert.Null(info.DeviceId);

        var context = new DefaultHttpContext();
        // X-Device-Id is the default name here, since only LocationHeaderName was configured.
        context.Request.Headers["X-Device-Id"] = "dev-1";
        context.Request.Headers["X-Where"] = "Berlin";
        context.Connection.RemoteIpAddress = IPAddress.Loopback;
        // The context is set after info was resolved, so the provider must read it on each
        // property access.
        provider.GetRequiredService<IHttpContextAccessor>().HttpContext = context;
        Assert.Equal("dev-1", info.DeviceId);
        Assert.Equal("127.0.0.1", info.IpAddress);
        Assert.Null(info.DeviceInfo);
        Assert.Equal("Berlin", info.LocationInfo);
    }

    [Fact]
    public async Task Middleware_runs_request_with_the_signed_in_device()
    {
        var known = Guid.NewGuid();
        var endOnError = false;
        var services = new ServiceCollection().AddApplication<GalralinAspNetCoreIdentityDeviceModule>();
        // A bare ServiceCollection has no IMiddlewareFactory, which ASP.NET Core needs to create
        // IMiddleware-based middleware.
        services.AddTransient<IMiddlewareFactory, MiddlewareFactory>();
        services.Configure<GalralinIdentityDeviceOptions>(o => o.Devices.Add(new BasicDeviceInfo { Id = known }));
        services.Configure<GalralinAspNetCoreIdentityDeviceOptions>(o =>
        {
            o.IgnoredUrls.Add("/health");
            // The lambda reads endOnError when it is called, so changing the flag later affects
            // only later requests.
            o.IdentityDeviceMiddlewareErrorPageBuilder = (context, exception) => Task.FromResult(endOnError);
        });
        var provider = services.BuildServiceProvider();
        // Any instance works, since all share the static AsyncLocal value.
        var currentDevice = provider.GetRequiredService<ICurrentDevice>();
        string reached = null;
        var app = new ApplicationBuilder(provider);
        app.UseIdentityDevice();
        app.Run(context =>
        {
            reached = "device " + currentDevice.Id;
            return Task.CompletedTask;
        });
        var pipeline = app.Build();

        async Task<string> Send(string path, string deviceClaim)
        {
            var context = new DefaultHttpContext { RequestServices = provider };
            context.Request.Path = path;
            context.User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(GalralinDeviceClaimsPrincipalExtensions.DeviceIdClaimType, deviceClaim) }));
            reached = null;
            await pipeline(context);
            return reached;
        }

        Assert.Equal("device " + known, await Send("/", known.ToString()));
        // An unknown Guid leaves Id null, which concatenates as an empty string.
        Assert.Equal("device ", await Send("/", Guid.NewGuid().ToString()));
        // /HEALTH/live matches the ignored /health, so matching is expected to ignore case and
        // cover subpaths.
        Assert.Equal("device ", await Send("/HEALTH/live", known.ToString()));
        // A malformed claim still reaches the handler without a device while the error builder
        // returns false.
        Assert.Equal("device ", await Send("/", "not-a-guid"));
        endOnError = true;
        // Once the builder returns true, the request ends before the handler and reached stays
        // null.
        Assert.Null(await Send("/", "not-a-guid"));
    }
}
