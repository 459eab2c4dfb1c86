// Stand-in for Resto.Front.Api, the API of the terminal program that loads the plug-in: only what
// the plug-in calls, and the host's side of Log and Operations. The host's licence check is not here.
using System;
using System.IO;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable { }

    /// <summary>
    /// Set by the host before it creates the plug-in.
    /// </summary>
    public static class PluginContext
    {
        public static TerminalLog Log { get; set; }
        public static Operations Operations { get; set; }
    }

    /// <summary>
    /// The terminal log: one line an entry, its level, the message, then the exception if any.
    /// </summary>
    public class TerminalLog
    {
        private readonly TextWriter _writer;

        public TerminalLog(TextWriter writer)
        {
            _writer = writer;
        }

        public void Info(string message) => Write("INFO", message, null);

        public void Warn(string message) => Write("WARN", message, null);

        public void Error(string message) => Write("ERROR", message, null);

        public void Error(string message, Exception exception) => Write("ERROR", message, exception);

        private void Write(string level, string message, Exception exception) =>
            _writer.WriteLine(exception == null
                ? $"{level} {message}"
                : $"{level} {message} {exception.GetType().FullName}: {exception.Message}");
    }

    public class Operations
    {
        private readonly Terminal _terminal;
        private readonly Restaurant _restaurant;

        public Operations(Terminal terminal, Restaurant restaurant)
        {
            _terminal = terminal;
            _restaurant = restaurant;
        }

        public Terminal GetHostTerminal() => _terminal;

        public Restaurant GetHostRestaurant() => _restaurant;
    }

    public class Terminal
    {
        public Guid Id { get; } = Guid.NewGuid();
        public string Name { get; set; }
    }

    public class Restaurant
    {
        public string Name { get; set; }
        public string DepartmentCode { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// Metadata only: the host checks the licence of this module id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId) { }
    }
}
