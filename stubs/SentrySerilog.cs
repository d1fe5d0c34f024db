// Stand-in for Sentry.Serilog, which NuGet does not serve here: a Serilog sink that hands events
// on to the Sentry SDK.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        /// <summary>
        /// Unset levels here default to Verbose, so every event is both captured and kept as a
        /// breadcrumb, unlike Sentry.Serilog, whose defaults are Information for breadcrumbs and
        /// Error for events.
        /// </summary>
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }
        public LogEventLevel MinimumEventLevel { get; set; }
    }

    internal sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions options;
        private readonly IDisposable sdk;

        public SentrySink(SentrySerilogOptions options)
        {
            this.options = options;
            sdk = SentrySdk.Init(options);
        }

        public void Emit(LogEvent logEvent)
        {
            string message = logEvent.RenderMessage();
            var (level, breadcrumbLevel) = ToSentryLevels(logEvent.Level);

            if (logEvent.Level >= options.MinimumEventLevel)
            {
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = level });
            }

            if (logEvent.Level >= options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(message, level: breadcrumbLevel);
            }
        }

        public void Dispose()
        {
            sdk.Dispose();
        }

        private static (SentryLevel, BreadcrumbLevel) ToSentryLevels(LogEventLevel level)
        {
            switch (level)
            {
                case LogEventLevel.Fatal:
                    return (SentryLevel.Fatal, BreadcrumbLevel.Fatal);
                case LogEventLevel.Error:
                    return (SentryLevel.Error, BreadcrumbLevel.Error);
                case LogEventLevel.Warning:
                    return (SentryLevel.Warning, BreadcrumbLevel.Warning);
                case LogEventLevel.Information:
                    return (SentryLevel.Info, BreadcrumbLevel.Info);
                default:
                    return (SentryLevel.Debug, BreadcrumbLevel.Debug);
            }
        }
    }
}

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configure)
        {
            var options = new SentrySerilogOptions();
            configure(options);
            return loggerConfiguration.Sink(new SentrySink(options));
        }
    }
}
