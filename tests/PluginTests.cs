/*
 * Checks the plugin's host log by redirecting the console while each test runs and comparing the
 * captured lines. One test checks the order of log lines from plugin start, a Serilog warning and
 * unload. The other checks the IikoSink's level mapping and culture formatting.
 */
using System;
using System.Globalization;
using System.IO;
using Plugin.Extensions;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    // Both tests read the host log from the console, so they share one class and never run in parallel.
    public class PluginTests
    {
        /// <summary>
        /// Console.Out is restored in the finally block, so a failing action does not leave the
        /// console redirected for later tests.
        /// </summary>
        private static string[] CaptureHostLog(Action action)
        {
            var output = new StringWriter();
            TextWriter original = Console.Out;
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }
            // RemoveEmptyEntries drops the empty entry that the final newline would otherwise
            // leave.
            return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void StartAndUnloadWriteTheHostLogInOrder()
        {
            string[] lines = CaptureHostLog(() =>
            {
                var plugin = new EntryPoint();
                Log.Warning("Order {OrderId} is not found.", 42);
                plugin.Dispose();
            });

            Assert.Equal(new[]
            {
                "INFO Loyalty context started.",
                "INFO iiko-sailplay started, release 2.0.0.655753929 (dev).",
                "WARN Order 42 is not found.",
                "INFO Plugin stopping.",
                "INFO iiko-sailplay subscriptions released.",
                "INFO Plugin stopped.",
            }, lines);
        }

        [Fact]
        public void IikoSinkWritesEachLevelWithTheGivenCulture()
        {
            var exception = new InvalidOperationException("Card is blocked.");
            string[] lines = CaptureHostLog(() =>
            {
                // The logger is disposed inside the action, so its output is written before the
                // console is restored.
                using (var logger = new LoggerConfiguration().WriteTo.IikoSink(new CultureInfo("de-DE")).CreateLogger())
                {
                    // With de-DE, 12.5 is rendered as "12,5". The exception follows the message
                    // after a space, and since it was never thrown it prints on one line.
                    logger.Error(exception, "Payment of {Amount} failed.", 12.5);
                    logger.Error("Payment failed.");
                    logger.Information("Paid.");
                    logger.Warning("Balance is low.");
                    // The expected lines show Fatal written as ERROR.
                    logger.Fatal(exception, "Terminal lost.");
                }
            });

            Assert.Equal(new[]
            {
                "ERROR Payment of 12,5 failed. " + exception,
                "ERROR Payment failed.",
                "INFO Paid.",
                "WARN Balance is low.",
                "ERROR Terminal lost. " + exception,
            }, lines);
        }
    }
}
