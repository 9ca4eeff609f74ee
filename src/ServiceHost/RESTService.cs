/*
 * Hosts the Web API controllers on a loopback-only HTTP listener inside a Windows service. The
 * constructor reads the port and builds the route and the server, OnStart opens the server, and
 * OnStop closes and disposes it, so OnStart must run before OnStop. Unhandled exceptions are
 * written to the event log.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.ServiceProcess;
using System.Web.Http;
using System.Web.Http.SelfHost;
using Microsoft.Win32;

namespace Branetec.Metropolis.ServiceHost
{
    public partial class RESTService : ServiceBase
    {
        private static HttpSelfHostServer _server;

        public RESTService()
        {
            InitializeComponent();
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Branetec\Metropolis");
            int port = 8081;            
            if (null != key)
            {
                // A missing Port value keeps 8081, and a value that is not an integer makes the
                // cast throw.
                port = (int)key.GetValue("Port", port);
                key.Close();
            }
            string address = string.Format("http://127.0.0.1:{0}", port);
            var config = new HttpSelfHostConfiguration(address);
            // For example, api/x/y/tile/ routes to TileController with appid x and caller y, and
            // appid is what the authorization attribute checks.
            config.Routes.MapHttpRoute(
                "REST Api", "api/{appid}/{caller}/{controller}/{id}", new { id = RouteParameter.Optional });

            eventLog.WriteEntry("Sevice started, port is " + address);
            _server = new HttpSelfHostServer(config);
            eventLog.WriteEntry("Service created");
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            eventLog.WriteEntry("Unhandled exception: " + ((Exception)e.ExceptionObject).Message, EventLogEntryType.Error);
        }

        protected override void OnStart(string[] args)
        {
            eventLog.WriteEntry("Service started, listening");
            try
            {
                // Blocks until the listener is open, and the rethrow makes the service fail to
                // start.
                _server.OpenAsync().GetAwaiter().GetResult();

            }
            catch (Exception ex)
            {
                eventLog.WriteEntry("Exception: " + ex.Message, EventLogEntryType.Error);
                throw;
            }
        }

        protected override void OnStop()
        {
            eventLog.WriteEntry("Service stopping");
            _server.CloseAsync().Wait();
            _server.Dispose();
            eventLog.WriteEntry("No longer listening");
        }
    }
}
