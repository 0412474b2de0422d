/*
 * Holds the known devices that IdentityDeviceManager searches, and options configuration fills the
 * list.
 */
using System.Collections.Generic;
using Ixtetor.Galralin.IdentityDevice.Devices;

namespace Ixtetor.Galralin.IdentityDevice;

public class GalralinIdentityDeviceOptions
{
    public List<BasicDeviceInfo> Devices { get; } = new List<BasicDeviceInfo>();
}
