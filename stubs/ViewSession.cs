// Stand-in for Awesome.Iiko.ViewSession, which holds the plug-in's window thread. Windows don't run
// here, so it does nothing.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize() { }

        public static void Shutdown() { }
    }
}
