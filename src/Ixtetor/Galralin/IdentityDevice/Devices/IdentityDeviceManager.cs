/*
 * Serves lookups from the configured Devices list, returning the first entry whose Id matches or
 * null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using Ixtetor.Galralin.DependencyInjection;

namespace Ixtetor.Galralin.IdentityDevice.Devices;

public class IdentityDeviceManager : IIdentityDeviceManager, ITransientDependency
{
    protected GalralinIdentityDeviceOptions Options { get; }

    public IdentityDeviceManager(IOptionsMonitor<GalralinIdentityDeviceOptions> options)
    {
        // Read once per instance, and because the class is transient each resolve picks up the
        // current options.
        Options = options.CurrentValue;
    }

    public Task<BasicDeviceInfo> FindAsync(Guid id, bool includeDetails)
    {
        return Task.FromResult(Options.Devices.FirstOrDefault(x => x.Id == id));
    }
}
