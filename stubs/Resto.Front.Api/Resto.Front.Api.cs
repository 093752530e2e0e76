// Stand-in for the POS terminal's Resto.Front.Api assembly, which no registry serves: only the
// members the plug-in calls. The terminal log is written to standard output, one line an entry.
using System;

namespace Resto.Front.Api
{
    /// <summary>
    /// What the terminal creates on load and disposes on unload.
    /// </summary>
    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        public static TerminalLog Log { get; } = new TerminalLog();
    }

    public sealed class TerminalLog
    {
        public void Info(string message) => Console.WriteLine("INFO " + message);

        public void Warn(string message) => Console.WriteLine("WARN " + message);

        public void Error(string message) => Console.WriteLine("ERROR " + message);

        public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + " " + exception);
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// The terminal checks the plug-in's licence module by this id; the stand-in checks nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}
