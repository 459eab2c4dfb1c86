/*
 * Drives EntryPoint the way the host does: each test points the host PluginContext.Log at a
 * StringWriter, sets or clears Operations, creates and disposes the plug-in, then checks the lines
 * written. The last test builds its own logger to check how IikoSink turns each Serilog level into
 * a terminal log line.
 */
using Plugin.Extensions;
using Resto.Front.Api;
using Sentry;
using Serilog;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Plugin.Tests
{
    /// <summary>
    /// One class, so the tests run one at a time: they share the host's PluginContext, Serilog's
    /// Log.Logger and the Sentry SDK.
    /// </summary>
    public class EntryPointTests
    {
        private readonly StringWriter _log = new StringWriter();

        public EntryPointTests()
        {
            PluginContext.Log = new TerminalLog(_log);
            // Operations is static, so it is cleared here; otherwise one test's terminal and
            // restaurant would carry into the next.
            PluginContext.Operations = null;
        }

        /// <summary>
        /// RemoveEmptyEntries drops the empty piece after the final newline.
        /// </summary>
        private string[] Lines => _log.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

        [Fact]
        public void StartsAndStopsAsTheHostDoes()
        {
            PluginContext.Operations = new Operations(
                new Terminal { Name = "Bar 2" },
                new Restaurant { Name = "Riverside", DepartmentCode = "D7" });

            var plugin = new EntryPoint();
            Assert.Contains(Lines, l => l.StartsWith("INFO SailPlay started") && l.Contains("Bar 2") && l.Contains("Riverside"));
            Assert.Contains("WARN Start project:\"iiko-sailplay\", version:\"10.11.14\", env:\"dev\"", Lines);
            // LastEventId differs from SentryId.Empty only if some event has gone through the SDK.
            Assert.NotEqual(SentryId.Empty, SentrySdk.LastEventId);

            plugin.Dispose();
            Assert.Contains(Lines, l => l.StartsWith("INFO SailPlay stopped") && l.Contains("Bar 2"));
            // The plug-in's own stop line comes after the SailPlay stop line.
            Assert.Equal("INFO Plugin stopped.", Lines.Last());
        }

        [Fact]
        public void StartFailureIsLoggedNotThrown()
        {
            var plugin = new EntryPoint();
            // With Operations null, start fails, yet the constructor returns and writes an ERROR
            // line.
            Assert.Contains(Lines, l => l.StartsWith("ERROR "));
            plugin.Dispose();
        }

        [Fact]
        public void SinkMapsEachLevelToTheTerminalLog()
        {
            // Verbose lets all seven events reach the sink, and the using block disposes the
            // logger before the asserts.
            using (var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger())
            {
                logger.Error(new InvalidOperationException("boom"), "error with exception");
                logger.Error("error");
                logger.Information("information");
                logger.Verbose("verbose");
                logger.Debug("debug");
                logger.Warning("warning");
                logger.Fatal("fatal");
            }

            // Lines keep the order they were logged in, and Verbose, Debug and Fatal come out as
            // WARN.
            Assert.Equal(new[]
            {
                "ERROR error with exception System.InvalidOperationException: boom",
                "ERROR error",
                "INFO information",
                "WARN verbose",
                "WARN debug",
                "WARN warning",
                "WARN fatal"
            }, Lines);
        }
    }
}
