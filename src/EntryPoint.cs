/*
 * Starts and stops the plugin inside the iiko Front host. The constructor configures a static
 * Serilog logger that writes to Sentry and to the host log, then initializes the view session and
 * the SailPlay context. It then passes the subscriptions stack to SailPlay.Main.Run. Startup
 * exceptions are caught and logged, not rethrown, so construction always completes. Dispose undoes
 * this: it stops SailPlay, pops and disposes the subscriptions, shuts down the view session and
 * flushes the logger.
 */
using Awesome.Iiko.ViewSession;
using Plugin.Extensions;
using Plugin.LogEventSinks;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Serilog;
using Serilog.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using static Plugin.Consts;

namespace Plugin
{
    /// <summary>
    /// Точка входа плагина. Создается один раз при старте iiko Front. 
    /// </summary>
    [PluginLicenseModuleId(PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        #region Fields

        /// <summary>
        /// Passed to SailPlay.Main.Run and emptied in Dispose; a stack disposes items in reverse
        /// order of pushing.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор.
        /// </summary>
        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();

            try
            {
                InitializeComponents();
                ViewSession.Initialize();

                SailPlay.Main.Run(
                    subscriptions, 
                    ProjectName, 
                    ReleaseType, 
                    ReleaseVersion);

                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", ProjectName, ReleaseVersion, ReleaseType);
            }
            catch (Exception e)
            {
                // Goes straight to the host log, since the Serilog logger is not configured if
                // InitializeLogger itself threw.
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            // Runs first, so the static Serilog logger is configured before the SailPlay context
            // initializes and Main.Run executes.
            InitializeLogger();
            SailPlay.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .WriteTo.Sentry(options =>
                    {
                        options.Dsn = SentryDsn;

                        options.SendDefaultPii = true;
                        options.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                        options.MaxBreadcrumbs = 100;

                        options.Environment = ReleaseType;
                        options.Release = ReleaseVersion;

                        // Events at Information level and above are kept as breadcrumbs on later
                        // events; only Warning and above are sent to Sentry as events.
                        options.MinimumBreadcrumbLevel = LogEventLevel.Information;
                        options.MinimumEventLevel = LogEventLevel.Warning;

                        options.DefaultTags.Add("ProjectName", ProjectName);
                        options.DefaultTags.Add("SourceName", SourceName);
                        options.DefaultTags.Add("ReleaseVersion", ReleaseVersion);
                        options.DefaultTags.Add("ReleaseType", ReleaseType);

                        AddIikoTags(options);
                    })
                .Enrich.WithProperty("ProjectName", ProjectName)
                .Enrich.WithProperty("SourceName", SourceName)
                .Enrich.WithProperty("ReleaseVersion", ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", ReleaseType)
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        /// <summary>
        /// Reads the host terminal and restaurant through PluginContext.Operations and adds their
        /// id, names and department code as Sentry default tags.
        /// </summary>
        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions options)
        {
            var terminal = PluginContext.Operations.GetHostTerminal();
            options.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            options.DefaultTags.Add("TerminalName", terminal.Name);

            var restaurant = PluginContext.Operations.GetHostRestaurant();
            options.DefaultTags.Add("RestaurantName", restaurant.Name);
            options.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
        }

        #endregion

        #region Implementation IDisposable

        public void Dispose()
        {
            // Each shutdown step has its own try, so one failure does not skip the later ones;
            // InvalidComObjectException is ignored, and other errors go to the host log.
            try { SailPlay.Main.Stop(); }
            catch (InvalidComObjectException) { }
            catch (Exception e) { PluginContext.Log.Error(e.Message, e); }

            // Each Dispose is wrapped separately, so a failing subscription does not stop the
            // remaining ones from being disposed.
            while(subscriptions.Any())
                try { subscriptions.Pop().Dispose(); }
                catch (InvalidComObjectException) { }
                catch (Exception e) { PluginContext.Log.Error(e.Message, e); }

            try { ViewSession.Shutdown(); }
            catch (Exception e) { PluginContext.Log.Error(e.Message, e); }

            // Runs after the other shutdown steps so that their Serilog output is flushed. The
            // final message then goes to the host log directly because the Serilog logger is
            // closed.
            Log.CloseAndFlush();

            PluginContext.Log.Info("Plugin stopped.");
        }

        #endregion
    }
}
