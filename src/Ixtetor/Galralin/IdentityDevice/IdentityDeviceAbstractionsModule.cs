/*
 * Declares no DependsOn and overrides nothing, so it configures no services itself.
 */
using Ixtetor.Galralin.Modularity;

namespace Ixtetor.Galralin.IdentityDevice;

public class IdentityDeviceAbstractionsModule : GalralinModule
{
}
