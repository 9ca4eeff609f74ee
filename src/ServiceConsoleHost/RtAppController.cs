/*
 * Turns requests into process control actions stored through the registry helper: launch when no
 * process is active, start when one is, and quit on delete.
 */
using System.Net.Http;
using System.Web.Http;
using Branetec.Metropolis.Win32Helpers;

namespace Branetec.Metropolis.ServiceConsoleHost
{
    public class RtAppController : BaseController
    {
        // PUT api/rtapp/
        public void Put()
        {
            // A launch already in progress leaves the stored action unchanged, so a repeated PUT
            // does not queue another launch.
            if (RegistryHelper.IsLaunching(AppId, Caller))
                return;

            if (!RegistryHelper.IsProcessActive(AppId, Caller))
                RegistryHelper.SetProcessControlAction(AppId, Caller, ProcessAction.Launch);
            else
                RegistryHelper.SetProcessControlAction(AppId, Caller, ProcessAction.Start);
        }
        private void LaunchApp()
        {
            Win32Helper.LaunchProcessAsLoggedInUser(RegistryHelper.GetAppProcess(AppId));
        }

        // DELETE api/rtapp/quit
        public void Delete()
        {
            RegistryHelper.SetProcessControlAction(AppId, Caller, ProcessAction.Quit);
        }

    }
}
