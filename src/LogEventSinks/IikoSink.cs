/*
 * Forwards Serilog events to the host plugin log. Each message is rendered with the given format
 * provider and then routed to Error, Info or Warn by its level.
 */
using System;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            var logMessage = logEvent.RenderMessage(_formatProvider);

            if (logEvent.Level == LogEventLevel.Error)
            {
                // Only Error-level events pass their exception on; at other levels it is dropped.
                if (logEvent.Exception != null)
                {
                    Resto.Front.Api.PluginContext.Log.Error(logMessage, logEvent.Exception);
                    return;
                }

                Resto.Front.Api.PluginContext.Log.Error(logMessage);

                return;
            }

            if (logEvent.Level == LogEventLevel.Information)
            {
                Resto.Front.Api.PluginContext.Log.Info(logMessage);

                return;
            }

            // Every other level, including Verbose, Debug, Warning and Fatal, ends up as Warn.
            Resto.Front.Api.PluginContext.Log.Warn(logMessage);
        }
    }
}
