// Galralin framework stand-in.
using System;

namespace Ixtetor.Galralin.Modularity;

public class DependsOnAttribute : Attribute
{
    public Type[] DependedTypes { get; }

    public DependsOnAttribute(params Type[] dependedTypes)
    {
        DependedTypes = dependedTypes;
    }
}
