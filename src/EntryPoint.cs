/*
 * Sets up the plugin when it is loaded and tears it down when it is unloaded. The constructor
 * configures the Serilog logger first, then the plugin context and the view session, and finally
 * runs the plugin with the shared subscriptions stack for it to fill. Dispose works in reverse: it
 * stops the plugin, disposes the subscriptions newest first, shuts down the view session and
 * flushes the logger, logging each failure and carrying on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Awesome.Iiko.ViewSession;
using Plugin.Extensions;
using Sentry.Serilog;
using Serilog;

namespace Plugin
{
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Plugin.Run fills this stack, so popping it in Dispose releases later subscriptions
        /// before earlier ones.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;


        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();
            // A startup failure is only logged, so the object still exists, and Dispose later
            // releases whatever subscriptions were pushed before the failure.
            try
            {
                InitializeComponents();
                ViewSession.Initialize();
                SailPlayPlugin.Plugin.Run(subscriptions, Consts.ProjectName, Consts.ReleaseType, Consts.ReleaseVersion);
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.Message, ex);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();
            SailPlayPlugin.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Http(requestUri: Consts.ElkUrl, queueLimitBytes: null)
                .WriteTo.Sentry(o =>
                {
                    o.Dsn = Consts.SentryDsn;
                    o.SendDefaultPii = true;
                    o.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                    o.Environment = Consts.ReleaseType;
                    o.Release = Consts.ReleaseVersion;
                    // Sentry receives only Warning and above, both as events and as breadcrumbs.
                    o.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Warning;
                    o.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                    o.DefaultTags.Add("ProjectName", Consts.ProjectName);
                    o.DefaultTags.Add("SourceName", Consts.SourceName);
                    o.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                    o.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        public void Dispose()
        {
            try
            {
                // COM-object exceptions from stopping are ignored and others are logged; teardown
                // continues either way.
                SailPlayPlugin.Plugin.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.Message, ex);
            }

            // Each subscription is disposed in its own try, so one failure does not stop the rest.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException)
                {
                }
                catch (Exception ex)
                {
                    PluginContext.Log.Error(ex.Message, ex);
                }
            }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.Message, ex);
            }

            // Flushing last lets events from the steps above be sent; after this the static logger
            // is closed, so the final message goes through PluginContext.Log.
            Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
