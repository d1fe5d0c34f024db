// Stand-in for the Front host: it loads the plugin only when the plugin's licence module is
// licensed, and with no licence server here no module ever is.
using System;
using System.Reflection;
using Plugin;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;

namespace FrontHost
{
    public static class Program
    {
        public static int Main()
        {
            int moduleId = typeof(EntryPoint).GetCustomAttribute<PluginLicenseModuleIdAttribute>().ModuleId;
            if (!IsLicensed(moduleId))
            {
                PluginContext.Log.Error($"Licence module {moduleId} is not licensed; the plugin is not loaded.");
                return 1;
            }

            using (IFrontPlugin plugin = new EntryPoint())
            {
                Console.ReadLine();
            }
            return 0;
        }

        private static bool IsLicensed(int moduleId)
        {
            return false;
        }
    }
}
