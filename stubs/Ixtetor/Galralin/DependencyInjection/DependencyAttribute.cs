// Galralin framework stand-in.
using System;

namespace Ixtetor.Galralin.DependencyInjection;

public class DependencyAttribute : Attribute
{
    public bool ReplaceServices { get; set; }
}
