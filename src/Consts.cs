/*
 * Compile-time constants shared by the plugin: the license module id for the entry attribute, the
 * log endpoints, and the project and release values tagged onto every log event.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://00000000000000000000000000000000@sentry.example/1";
        public const string ElkUrl = "https://logs.example";
        public const string ReleaseVersion = "0.2.20";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sdk-v7";
        public const string SourceName = "plugin";
        public const string PluginName = "TestPlugin";
    }
}
