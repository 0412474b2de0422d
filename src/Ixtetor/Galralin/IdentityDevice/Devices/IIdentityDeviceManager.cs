/*
 * Looks up a device by id, and IdentityDeviceManager gives null when none matches.
 */
using System;
using System.Threading.Tasks;

namespace Ixtetor.Galralin.IdentityDevice.Devices;

public interface IIdentityDeviceManager
{
    Task<BasicDeviceInfo> FindAsync(Guid id, bool includeDetails);
}
