/*
 * Records a desktop process through the registry helper under the route's AppId and Caller,
 * removes that record, or resets its pending control action to none.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using Branetec.Metropolis.Win32Helpers;

namespace Branetec.Metropolis.ServiceConsoleHost
{
    public class DesktopAppProcessModel
    {
        public int Pid { get; set; }
        public string ProcessPath { get; set; }
        public string Handle { get; set; }
    }

    public class DesktopAppController : BaseController
    {
        // POST api/desktopapp
        public void Post(DesktopAppProcessModel model)
        {
            // An invalid model is ignored without any error.
            if (ModelState.IsValid)
            {
                // Handle arrives as a decimal string, so "1234" becomes pointer 1234, and a
                // non-numeric string throws.
                IntPtr ptrHandle = new IntPtr(Convert.ToInt64(model.Handle));
                RegistryHelper.Register(AppId, Caller, model.Pid, ptrHandle);
                if (!string.IsNullOrEmpty(model.ProcessPath))
                    RegistryHelper.SetProcessPath(AppId, model.ProcessPath);
            }
        }
        // DELETE api/DesktopApp/
        public void Delete()
        {
            RegistryHelper.Unregister(AppId, Caller);
        }

        // PUT api/desktopapp/
        public void Put()
        {
            RegistryHelper.SetProcessControlAction(AppId, Caller, ProcessAction.None);
        }
    }
}
