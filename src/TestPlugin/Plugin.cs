using System;
using System.Collections.Generic;
using static Plugin.Consts;

namespace TestPlugin
{
    /// <summary>
    /// The business module that EntryPoint starts on load and stops on unload.
    /// </summary>
    public static class Plugin
    {
        /// <summary>
        /// What the module subscribes to goes on the stack, for EntryPoint to release on unload.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string releaseVersion)
        {
            // :l renders the strings without quotes.
            PluginContext.Log.Information("{PluginName:l} {ReleaseVersion:l} started.", PluginName, releaseVersion);
        }

        public static void Stop()
        {
            PluginContext.Log.Information("{PluginName:l} stopped.", PluginName);
        }
    }
}
