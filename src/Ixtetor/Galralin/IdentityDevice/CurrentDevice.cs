/*
 * Keeps the device of the current async flow in one static AsyncLocal that every instance shares,
 * and Id stays null until Change sets a device.
 */
using System;
using System.Threading;
using Ixtetor.Galralin.DependencyInjection;
using Ixtetor.Galralin.IdentityDevice.Devices;

namespace Ixtetor.Galralin.IdentityDevice;

public class CurrentDevice : ICurrentDevice, ITransientDependency
{
    private static readonly AsyncLocal<BasicDeviceInfo> Current = new AsyncLocal<BasicDeviceInfo>();

    public Guid? Id => Current.Value?.Id;

    public IDisposable Change(BasicDeviceInfo device)
    {
        var parent = Current.Value;
        Current.Value = device;
        // Disposing puts back the earlier value, so nested changes must be disposed innermost
        // first.
        return new ParentRestorer(parent);
    }

    private class ParentRestorer(BasicDeviceInfo parent) : IDisposable
    {
        public void Dispose() => Current.Value = parent;
    }
}
