/*
 * Holds the fixed values used for the license attribute, logger tags and enrichment, and the
 * arguments to the plugin run call.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://00000000000000000000000000000000@sentry.vendor.example/0";
        public const string ElkUrl = "https://logs.vendor.example";
        public const string ReleaseVersion = "2.0.0.655753929";
        /// <summary>
        /// Serves as the Sentry environment and is also passed to the plugin run call.
        /// </summary>
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sailplay";
        public const string SourceName = "plugin";
        public const string PluginName = "SailPlayPlugin";
    }
}
