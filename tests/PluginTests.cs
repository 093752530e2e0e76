/*
 * Checks plug-in load and unload, and where each log level lands, by sending standard output
 * (where the terminal log writes) into a StringWriter and reading it back as lines. xUnit builds a
 * new instance for each test, so each test sees only its own output, and Dispose puts the console
 * back afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using Plugin.Extensions;
using Sentry;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    /// <summary>
    /// One class, so its tests never run in parallel: they share the global logger, the Sentry SDK
    /// and standard output, where the terminal log stand-in writes.
    /// </summary>
    public sealed class PluginTests : IDisposable
    {
        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _terminalLog = new StringWriter();

        public PluginTests()
        {
            Console.SetOut(_terminalLog);
        }

        public void Dispose()
        {
            Console.SetOut(_console);
        }

        private string[] TerminalLines()
        {
            // Removing empty entries drops the empty piece after the trailing newline, so the last
            // element is the last logged line.
            return _terminalLog.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void LoadStartsTheBusinessModule()
        {
            using (new EntryPoint())
            {
                Assert.Contains("INFO TestPlugin 0.2.20 started.", TerminalLines());
            }
        }

        [Fact]
        public void EachLevelReachesItsTerminalLogMethod()
        {
            var exception = new InvalidOperationException("boom");
            // The de-DE culture renders the 1.5 argument with a comma, giving "warning 1,5".
            using (var logger = new LoggerConfiguration()
                .WriteTo.IikoSink(new CultureInfo("de-DE"))
                .CreateLogger())
            {
                logger.Information("information");
                logger.Warning("warning {N}", 1.5);
                logger.Error("error");
                logger.Error(exception, "error with exception");
                logger.Fatal(exception, "fatal");
            }

            // This runs after the using block, so the logger has been disposed before its output
            // is read.
            Assert.Equal(
                new[]
                {
                    "INFO information",
                    "WARN warning 1,5",
                    "ERROR error",
                    "ERROR error with exception " + exception,
                    "WARN fatal",
                },
                TerminalLines());
        }

        [Fact]
        public void WarningsAndAboveGoToSentry()
        {
            using (new EntryPoint())
            {
                // LastEventId must stay the same after Information and change after Warning.
                var before = SentrySdk.LastEventId;
                Log.Information("information");
                Assert.Equal(before, SentrySdk.LastEventId);

                Log.Warning("warning");
                Assert.NotEqual(before, SentrySdk.LastEventId);
            }
        }

        [Fact]
        public void UnloadStopsTheModuleThenWritesPluginStopped()
        {
            new EntryPoint().Dispose();

            // Only the last two lines are compared, because loading writes lines before them. The
            // module's stop line must come first.
            var lines = TerminalLines();
            Assert.Equal(
                new[] { "INFO TestPlugin stopped.", "INFO Plugin stopped." },
                new[] { lines[lines.Length - 2], lines[lines.Length - 1] });
        }
    }
}
