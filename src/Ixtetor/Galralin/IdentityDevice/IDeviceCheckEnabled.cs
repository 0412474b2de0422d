/*
 * Empty marker interface, and the test expects the module to list it in IgnoredInterfaces.
 */
namespace Ixtetor.Galralin.IdentityDevice;

public interface IDeviceCheckEnabled
{
}
