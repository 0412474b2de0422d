// Galralin framework stand-in.
namespace Ixtetor.Galralin.DependencyInjection;

public interface ITransientDependency
{
}
