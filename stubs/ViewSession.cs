// Stand-in for the host's WPF view session (Awesome.Iiko.ViewSession); WPF does not run here,
// so starting and ending the session does nothing.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
