using Serilog;
using static Plugin.Consts;

namespace TestPlugin
{
    /// <summary>
    /// Context that the business module's Run and Stop share.
    /// </summary>
    public static class PluginContext
    {
        public static ILogger Log { get; private set; }

        /// <summary>
        /// Takes the global Serilog logger, so it must run after EntryPoint has built it.
        /// </summary>
        public static void Initialize()
        {
            Log = Serilog.Log.ForContext("PluginName", PluginName);
        }
    }
}
