/*
 * Names the request headers for the device id and location, and a null name falls back to
 * X-Device-Id or X-Device-Location.
 */
namespace Ixtetor.Galralin.IdentityDevice.DeviceClientInfo;

public class GalralinDeviceClientOptions
{
    public string DeviceIdHeaderName { get; set; }

    public string LocationHeaderName { get; set; }

    public string GetDeviceIdHeaderNameOrDefault() => DeviceIdHeaderName ?? "X-Device-Id";

    public string GetLocationHeaderNameOrDefault() => LocationHeaderName ?? "X-Device-Location";
}
