/*
 * Writes one start message for the loyalty context to Serilog.
 */
using Serilog;

namespace SailPlayPlugin
{
    public static class PluginContext
    {
        public static void Initialize()
        {
            Log.Information("Loyalty context started.");
        }
    }
}
