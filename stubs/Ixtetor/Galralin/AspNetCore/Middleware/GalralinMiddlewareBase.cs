// Galralin framework stand-in.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Ixtetor.Galralin.AspNetCore.Middleware;

public abstract class GalralinMiddlewareBase : IMiddleware
{
    public abstract Task InvokeAsync(HttpContext context, RequestDelegate next);

    protected virtual Task<bool> ShouldSkipAsync(HttpContext context, RequestDelegate next)
    {
        return Task.FromResult(false);
    }
}
