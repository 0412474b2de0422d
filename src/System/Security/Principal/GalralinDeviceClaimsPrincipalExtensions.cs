/*
 * Reads the device_id claim as a Guid, where a missing claim gives null and a value that is not a
 * Guid makes Guid.Parse throw FormatException.
 */
using System.Security.Claims;

namespace System.Security.Principal;

public static class GalralinDeviceClaimsPrincipalExtensions
{
    public const string DeviceIdClaimType = "device_id";

    public static Guid? FindDeviceId(this ClaimsPrincipal principal)
    {
        var claim = principal.FindFirst(DeviceIdClaimType);
        return claim == null ? null : Guid.Parse(claim.Value);
    }
}
