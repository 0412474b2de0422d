/*
 * Reads, and for a scope replaces, the device of the current flow.
 */
using System;
using Ixtetor.Galralin.IdentityDevice.Devices;

namespace Ixtetor.Galralin.IdentityDevice;

public interface ICurrentDevice
{
    Guid? Id { get; }

    IDisposable Change(BasicDeviceInfo device);
}
