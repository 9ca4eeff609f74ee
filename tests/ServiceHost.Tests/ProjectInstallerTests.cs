/*
 * Checks that ProjectInstaller holds exactly one ServiceInstaller, named MetropolisSvc. Its
 * Description must equal the non-empty resource string under
 * serviceInstaller_MetropolisSvc.Description.
 */
using System.ComponentModel;
using System.Linq;
using System.ServiceProcess;
using Xunit;

namespace Branetec.Metropolis.ServiceHost.Tests
{
    public class ProjectInstallerTests
    {
        [Fact]
        public void ServiceInstallerCarriesTheDescriptionFromItsResource()
        {
            // Single throws if there are zero or several ServiceInstallers.
            var installer = new ProjectInstaller().Installers.OfType<ServiceInstaller>().Single();

            Assert.Equal("MetropolisSvc", installer.ServiceName);
            string description = new ComponentResourceManager(typeof(ProjectInstaller)).GetString("serviceInstaller_MetropolisSvc.Description");
            Assert.False(string.IsNullOrEmpty(description));
            Assert.Equal(description, installer.Description);
        }
    }
}
