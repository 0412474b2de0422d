/*
 * A device known only by its Guid, which FindAsync matches against.
 */
using System;

namespace Ixtetor.Galralin.IdentityDevice.Devices;

public class BasicDeviceInfo
{
    public Guid Id { get; set; }
}
