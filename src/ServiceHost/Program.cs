/*
 * Runs the REST service under the service control manager after setting the working directory to
 * the executable's folder, so relative paths resolve there rather than against the service
 * default.
 */
using System.ServiceProcess;
using System.IO;
using System.Reflection;

namespace Branetec.Metropolis.ServiceHost
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Directory.SetCurrentDirectory(path);
            
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new RESTService() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
