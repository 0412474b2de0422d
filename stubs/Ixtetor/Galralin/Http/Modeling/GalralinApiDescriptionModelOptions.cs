// Galralin framework stand-in.
using System;
using System.Collections.Generic;

namespace Ixtetor.Galralin.Http.Modeling;

public class GalralinApiDescriptionModelOptions
{
    public HashSet<Type> IgnoredInterfaces { get; } = new HashSet<Type>();
}
