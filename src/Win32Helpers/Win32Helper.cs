/*
 * Starts the executable at the given path with Process.Start, without waiting for it.
 */
using System.Diagnostics;

namespace Branetec.Metropolis.Win32Helpers
{
    public static class Win32Helper
    {
        public static void LaunchProcessAsLoggedInUser(string processPath)
        {
            Process.Start(processPath);
        }
    }
}
