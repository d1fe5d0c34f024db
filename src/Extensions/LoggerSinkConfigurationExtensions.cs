/*
 * Adds IikoSink() to Serilog's WriteTo chain; it registers an IikoSink that renders messages with
 * the optional format provider.
 */
using System;
using Plugin.LogEventSinks;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.Extensions
{
	public static class LoggerSinkConfigurationExtensions
	{
		public static LoggerConfiguration IikoSink(
			this LoggerSinkConfiguration loggerConfiguration,
			IFormatProvider formatProvider = null
			)
		{
			return loggerConfiguration.Sink(new IikoSink(formatProvider));
		}
	}
}
