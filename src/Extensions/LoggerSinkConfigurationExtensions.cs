/*
 * Adds WriteTo.IikoSink() to Serilog configuration, registering an IikoSink whose optional format
 * provider is used when messages are rendered.
 */
using Plugin.LogEventSinks;
using Serilog;
using Serilog.Configuration;
using System;

namespace Plugin.Extensions
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(
            this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null) => loggerConfiguration.Sink(new IikoSink(formatProvider));
    }
}
