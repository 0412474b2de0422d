/*
 * Read-only strings describing the current request's client, such as its device id and IP.
 */
namespace Ixtetor.Galralin.IdentityDevice.DeviceClientInfo;

public interface IDeviceClientInfoProvider
{
    string DeviceId { get; }

    string IpAddress { get; }

    string DeviceInfo { get; }

    string LocationInfo { get; }
}
