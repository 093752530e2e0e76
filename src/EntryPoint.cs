/*
 * Runs the plugin's lifecycle. The constructor sets up Serilog, initializes the plugin context,
 * and then starts the plugin, passing it the stack that Dispose later empties. Dispose stops the
 * plugin, disposes the stacked items newest-first, and flushes Serilog. Failures in either phase
 * go to the host log instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Sentry;
using Serilog;
using static Plugin.Consts;

namespace Plugin
{
    [PluginLicenseModuleId(PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// A stack, so items are disposed in the reverse of the order they were pushed.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();
            try
            {
                // The logger is configured before Run, so events logged while the plugin starts
                // reach the sinks.
                InitializeComponents();

                TestPlugin.Plugin.Run(subscriptions, ReleaseVersion);
            }
            catch (Exception e)
            {
                // This logs through the host log rather than Serilog, because the logger setup may
                // be what failed.
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();

            TestPlugin.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            // Every event gets four tag properties and goes to three sinks: HTTP with no byte
            // limit on its queue, Sentry, and the host log through IikoSink.
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", ProjectName)
                .Enrich.WithProperty("SourceName", SourceName)
                .Enrich.WithProperty("ReleaseVersion", ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", ReleaseType)
                .WriteTo
                .Http(requestUri: ElkUrl, queueLimitBytes: null)
                .WriteTo
                .Sentry(o =>
                {
                    o.Dsn = SentryDsn;
                    o.SendDefaultPii = true;
                    o.StackTraceMode = StackTraceMode.Enhanced;
                    o.Environment = ReleaseType;
                    o.Release = ReleaseVersion;
                    // Sentry keeps breadcrumbs and events only at Warning and above.
                    o.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Warning;
                    o.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                    o.DefaultTags.Add("ProjectName", ProjectName);
                    o.DefaultTags.Add("SourceName", SourceName);
                    o.DefaultTags.Add("ReleaseVersion", ReleaseVersion);
                    o.DefaultTags.Add("ReleaseType", ReleaseType);
                })
                .WriteTo
                .IikoSink()
                .CreateLogger();
        }

        public void Dispose()
        {
            try
            {
                TestPlugin.Plugin.Stop();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Each dispose has its own try, so one that throws does not stop the rest.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            // This comes after the subscriptions are disposed, so anything they logged is flushed;
            // Serilog is closed afterwards, hence the host log on the next line.
            Log.CloseAndFlush();

            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
