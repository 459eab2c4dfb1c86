// Plays the host: gives the plug-in a terminal log on the console and the terminal and restaurant
// named on the command line, starts it, and stops it on Enter.
using Resto.Front.Api;
using System;

namespace Plugin.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            PluginContext.Log = new TerminalLog(Console.Out);
            PluginContext.Operations = new Operations(
                new Terminal { Name = args[0] },
                new Restaurant { Name = args[1], DepartmentCode = args[2] });

            using (new EntryPoint())
                Console.ReadLine();
        }
    }
}
