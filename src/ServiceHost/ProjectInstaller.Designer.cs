using System.ServiceProcess;

namespace Branetec.Metropolis.ServiceHost
{
    partial class ProjectInstaller
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ServiceProcessInstaller serviceProcessInstaller_MetropolisSvc;
        private ServiceInstaller serviceInstaller_MetropolisSvc;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectInstaller));
            this.serviceProcessInstaller_MetropolisSvc = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller_MetropolisSvc = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller_MetropolisSvc
            // 
            this.serviceProcessInstaller_MetropolisSvc.Account = System.ServiceProcess.ServiceAccount.LocalService;
            this.serviceProcessInstaller_MetropolisSvc.Password = null;
            this.serviceProcessInstaller_MetropolisSvc.Username = null;
            // 
            // serviceInstaller_MetropolisSvc
            // 
            this.serviceInstaller_MetropolisSvc.Description = resources.GetString("serviceInstaller_MetropolisSvc.Description");
            this.serviceInstaller_MetropolisSvc.DisplayName = "Branetec Metropolis Service";
            this.serviceInstaller_MetropolisSvc.ServiceName = "MetropolisSvc";
            this.serviceInstaller_MetropolisSvc.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            this.serviceInstaller_MetropolisSvc.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.ServiceInstaller_MetropolisSvc_AfterInstall);
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
                        this.serviceProcessInstaller_MetropolisSvc,
                        this.serviceInstaller_MetropolisSvc});
            this.BeforeInstall += new System.Configuration.Install.InstallEventHandler(this.ProjectInstaller_BeforeInstall);

        }

        #endregion

    }
}
