/*
 * Builds a small web app that registers the identity-device module and binds three option types
 * from one "IdentityDevice" configuration section. It adds cookie authentication and puts
 * UseIdentityDevice after UseAuthentication, so the cookie principal is on the request before the
 * device middleware runs. /login signs in a principal carrying the given Guid as its device_id
 * claim. /device returns the current device id next to the request's client details.
 */
using System;
using System.Security.Claims;
using System.Security.Principal;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Galralin.IdentityDevice;
using Ixtetor.Galralin.IdentityDevice.DeviceClientInfo;
using Ixtetor.Galralin.Modularity;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddApplication<GalralinAspNetCoreIdentityDeviceModule>();
var section = builder.Configuration.GetSection("IdentityDevice");
builder.Services.Configure<GalralinIdentityDeviceOptions>(section);
builder.Services.Configure<GalralinAspNetCoreIdentityDeviceOptions>(section);
builder.Services.Configure<GalralinDeviceClientOptions>(section);
builder.Services.AddAuthentication().AddCookie();

var app = builder.Build();
app.UseAuthentication();
app.UseIdentityDevice();
// The device Guid comes from the query string, for example /login?device=..., and a value that is
// not a Guid fails binding with a 400.
app.MapGet("/login", (HttpContext context, Guid device) => context.SignInAsync(new ClaimsPrincipal(new ClaimsIdentity(
    [new Claim(GalralinDeviceClaimsPrincipalExtensions.DeviceIdClaimType, device.ToString())], "Cookies"))));
app.MapGet("/device", (ICurrentDevice currentDevice, IDeviceClientInfoProvider clientInfo) =>
    new { currentDevice.Id, clientInfo.DeviceId, clientInfo.IpAddress, clientInfo.DeviceInfo, clientInfo.LocationInfo });
app.Run();
