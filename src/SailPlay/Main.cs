using Serilog;
using System;
using System.Collections.Generic;

namespace Plugin.SailPlay
{
    public static class Main
    {
        /// <summary>
        /// Pushes onto <paramref name="subscriptions"/> whatever it starts that must be disposed;
        /// today it starts nothing else.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
        {
            Log.Information("SailPlay started: {ProjectName} {ReleaseVersion} ({ReleaseType}), terminal:{TerminalName}, restaurant:{RestaurantName}",
                projectName, releaseVersion, releaseType, PluginContext.Terminal.Name, PluginContext.Restaurant.Name);
        }

        public static void Stop()
        {
            Log.Information("SailPlay stopped, terminal:{TerminalName}", PluginContext.Terminal.Name);
        }
    }
}
