/*
 * Logs the plugin's start with its project name, release version and release type, then pushes a
 * disposable onto the caller's stack. Disposing that entry logs that the project's subscriptions
 * were released. Stop only writes a log line.
 */
using System;
using System.Collections.Generic;
using Serilog;

namespace SailPlayPlugin
{
    public static class Plugin
    {
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
        {
            // The ":l" specifier makes Serilog write the string values without quotes.
            Log.Information("{ProjectName:l} started, release {ReleaseVersion:l} ({ReleaseType:l}).", projectName, releaseVersion, releaseType);
            subscriptions.Push(new Subscription(projectName));
        }

        public static void Stop()
        {
            Log.Information("Plugin stopping.");
        }

        private sealed class Subscription : IDisposable
        {
            private readonly string projectName;

            public Subscription(string projectName)
            {
                this.projectName = projectName;
            }

            public void Dispose()
            {
                Log.Information("{ProjectName:l} subscriptions released.", projectName);
            }
        }
    }
}
