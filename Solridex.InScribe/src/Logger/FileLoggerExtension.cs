/*
 * Registers FileLoggerProvider as a singleton ILoggerProvider and binds the caller's delegate to
 * FileLoggerOptions through the options system, returning the builder for chaining.
 */
using Microsoft.Extensions.Logging;
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Solridex.InScribe.Logger
{
    public static class FileLoggerExtension
    {
        public static ILoggingBuilder AddFileLogger(this ILoggingBuilder builder,
         Action<FileLoggerOptions> configure)
        {
            builder.Services.AddSingleton<ILoggerProvider, FileLoggerProvider>();
            builder.Services.Configure(configure);
            return builder;
        }
    }

}
