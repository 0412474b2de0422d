// Galralin framework stand-in.
using System.Collections.Generic;

namespace Ixtetor.Galralin.Collections;

public static class GalralinCollectionExtensions
{
    public static bool AddIfNotContains<T>(this ICollection<T> source, T item)
    {
        if (source.Contains(item))
        {
            return false;
        }

        source.Add(item);
        return true;
    }
}
