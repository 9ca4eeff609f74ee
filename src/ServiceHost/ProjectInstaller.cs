/*
 * Installs the service and starts it immediately after installation.
 */
using System.Configuration.Install;
using System.ComponentModel;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Branetec.Metropolis.ServiceHost
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        private void ProjectInstaller_BeforeInstall(object sender, InstallEventArgs e)
        {
            // Overrides the LocalService account set in InitializeComponent, so the service runs
            // as LocalSystem.
            this.serviceProcessInstaller_MetropolisSvc.Account = ServiceAccount.LocalSystem;
        }

        private void ServiceInstaller_MetropolisSvc_AfterInstall(object sender, InstallEventArgs e)
        {
            // Start uses the service name set in the designer code, and disposing releases the
            // controller while the service keeps running.
            using (ServiceController controller = new ServiceController(this.serviceInstaller_MetropolisSvc.ServiceName))
                controller.Start();
        }
    }
}
