/*
 * Reads and writes every value through Registry.SetValue and Registry.GetValue with full key
 * paths. Register writes a caller's Pid and Handle, and SetProcessControlAction writes its action.
 * IsProcessActive and IsLaunching read those values back. ProcessPath sits on the app key, so all
 * callers of one app share it. Unregister removes only the caller subkey.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace Branetec.Metropolis.Win32Helpers
{
    /// <summary>
    /// Keeps the apps' state under HKLM\SOFTWARE\Branetec\Metropolis: a subkey per app id and, under it, a subkey per caller.
    /// </summary>
    public static class RegistryHelper
    {
        private const string MetropolisKey = @"SOFTWARE\Branetec\Metropolis";

        /// <summary>
        /// Registry.SetValue and GetValue need the root hive name inside the path, so appId "abc"
        /// gives HKEY_LOCAL_MACHINE\SOFTWARE\Branetec\Metropolis\abc.
        /// </summary>
        private static string AppKey(string appId)
        {
            return string.Format(@"{0}\{1}\{2}", Registry.LocalMachine.Name, MetropolisKey, appId);
        }

        private static string CallerKey(string appId, string caller)
        {
            return string.Format(@"{0}\{1}", AppKey(appId), caller);
        }

        /// <summary>
        /// Registry.SetValue creates any missing keys, so no earlier setup call is needed. Handle
        /// is stored as a 64-bit QWord, which holds a pointer-sized value on both 32-bit and 64-bit
        /// processes.
        /// </summary>
        public static void Register(string appId, string caller, int pid, IntPtr handle)
        {
            Registry.SetValue(CallerKey(appId, caller), "Pid", pid, RegistryValueKind.DWord);
            Registry.SetValue(CallerKey(appId, caller), "Handle", handle.ToInt64(), RegistryValueKind.QWord);
        }

        public static void Unregister(string appId, string caller)
        {
            // The path here is relative to LocalMachine and has no root name. With false, a
            // missing subkey is not an error. The app-level ProcessPath is kept.
            Registry.LocalMachine.DeleteSubKeyTree(string.Format(@"{0}\{1}\{2}", MetropolisKey, appId, caller), false);
        }

        public static void SetProcessPath(string appId, string processPath)
        {
            Registry.SetValue(AppKey(appId), "ProcessPath", processPath, RegistryValueKind.String);
        }

        public static string GetAppProcess(string appId)
        {
            return Registry.GetValue(AppKey(appId), "ProcessPath", null) as string;
        }

        public static void SetProcessControlAction(string appId, string caller, ProcessAction action)
        {
            Registry.SetValue(CallerKey(appId, caller), "ProcessControlAction", (int)action, RegistryValueKind.DWord);
        }

        public static bool IsLaunching(string appId, string caller)
        {
            // A missing key or value, or a value that is not a DWord, turns into a null int?, so
            // the comparison gives false.
            return (int)ProcessAction.Launch == (Registry.GetValue(CallerKey(appId, caller), "ProcessControlAction", null) as int?);
        }

        public static bool IsProcessActive(string appId, string caller)
        {
            int? pid = Registry.GetValue(CallerKey(appId, caller), "Pid", null) as int?;
            if (null == pid)
                return false;
            try
            {
                // GetProcessById throws ArgumentException when no process has that id. The Process
                // object is disposed at once because only its existence matters.
                using (Process.GetProcessById(pid.Value))
                    return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
