/*
 * Adds a fluent WriteTo.IikoSink() call that registers IikoSink, with an optional format provider
 * for rendering message templates.
 */
using System;
using Plugin.LogEventSinks;
using Serilog;
using Serilog.Configuration;

namespace Plugin.Extensions
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(
            this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null)
        {
            return loggerConfiguration.Sink
            (
                logEventSink: new IikoSink(formatProvider: formatProvider)
            );
        }
    }
}
