using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Branetec.Metropolis.ServiceHost.Tests
{
    [Collection("Service")]
    public class ServiceStartTests
    {
        [Fact]
        public void ServiceFailsToStartWhileItsPortIsTaken()
        {
            // The collection's service holds the port; a second one, started as the README starts it, must fail rather than run deaf.
            string lockFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lock");
            var start = new ProcessStartInfo("mono-service", string.Format("--debug -l:{0} \"{1}\"", lockFile, typeof(RESTService).Assembly.Location))
            {
                UseShellExecute = false
            };
            using (var process = Process.Start(start))
            {
                bool exited = process.WaitForExit(20000);
                if (!exited)
                    process.Kill();
                File.Delete(lockFile);
                Assert.True(exited);
                Assert.NotEqual(0, process.ExitCode);
            }
        }
    }
}
