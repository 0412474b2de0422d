// Galralin framework stand-in.
using System;

namespace Microsoft.Extensions.Logging;

public static class GalralinLoggerExtensions
{
    public static void LogException(this ILogger logger, Exception ex, LogLevel level = LogLevel.Error)
    {
        logger.Log(level, ex, ex.Message);
    }
}
