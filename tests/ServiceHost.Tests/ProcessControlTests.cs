/*
 * Drives the service's desktopapp and rtapp routes over HTTP as caller "desktop". It then checks
 * the registry through RegistryHelper and through raw reads. The service comes from the shared
 * collection fixture. Each test gets its own app id, and Dispose deletes that id's keys
 * afterwards.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Branetec.Metropolis.Win32Helpers;
using Microsoft.Win32;
using Xunit;

namespace Branetec.Metropolis.ServiceHost.Tests
{
    [Collection("Service")]
    public class ProcessControlTests : IDisposable
    {
        private readonly HttpClient _client;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test works under its own registry
        /// keys.
        /// </summary>
        private readonly string _app = ServiceFixture.NewAppId();

        public ProcessControlTests(ServiceFixture service)
        {
            _client = service.Client;
        }

        public void Dispose()
        {
            // The caller subkey goes first, then the app key with its ProcessPath. Both deletes
            // tolerate keys that were never written, as in the not-a-number test.
            RegistryHelper.Unregister(_app, "desktop");
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Branetec\Metropolis\" + _app, false);
        }

        private async Task Send(HttpMethod method, string controller, string json = null)
        {
            // Mono's HttpListener wants a length on every PUT, so each request carries a body, empty where the route reads none.
            var request = new HttpRequestMessage(method, string.Format("{0}/desktop/{1}", _app, controller))
            {
                Content = new StringContent(json ?? string.Empty, Encoding.UTF8, "application/json")
            };
            // Any non-2xx status fails the test, and the response is disposed either way.
            using (var response = await _client.SendAsync(request))
                Assert.True(response.IsSuccessStatusCode);
        }

        private Task RegisterThisProcess()
        {
            // Sends this test run's own pid so that IsProcessActive finds a live process. Handle
            // is sent as the string "4660", yet the first test expects it stored as the 64-bit
            // number 4660.
            return Send(HttpMethod.Post, "desktopapp", string.Format("{{\"Pid\":{0},\"ProcessPath\":\"/usr/bin/desktop-app\",\"Handle\":\"4660\"}}", Process.GetCurrentProcess().Id));
        }

        private string CallerKey
        {
            get { return string.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\Branetec\Metropolis\{0}\desktop", _app); }
        }

        private ProcessAction? ControlAction()
        {
            // Null when no action was ever written. Otherwise the stored DWord maps back onto the
            // enum, e.g. 2 becomes Start.
            return (ProcessAction?)(Registry.GetValue(CallerKey, "ProcessControlAction", null) as int?);
        }

        [Fact]
        public async Task DesktopAppRegistersAcknowledgesAndUnregisters()
        {
            await RegisterThisProcess();
            Assert.True(RegistryHelper.IsProcessActive(_app, "desktop"));
            Assert.Equal("/usr/bin/desktop-app", RegistryHelper.GetAppProcess(_app));
            Assert.Equal(4660L, Registry.GetValue(CallerKey, "Handle", null));

            // A PUT from the desktop app acknowledges and leaves the action at None.
            await Send(HttpMethod.Put, "desktopapp");
            Assert.Equal(ProcessAction.None, ControlAction());

            await Send(HttpMethod.Delete, "desktopapp");
            Assert.False(RegistryHelper.IsProcessActive(_app, "desktop"));
        }

        [Fact]
        public async Task DesktopAppWithPidThatIsNotANumberRegistersNothing()
        {
            // The request must still succeed, but neither the caller's Pid nor the app's
            // ProcessPath may be written.
            await Send(HttpMethod.Post, "desktopapp", "{\"Pid\":\"abc\",\"ProcessPath\":\"/usr/bin/desktop-app\",\"Handle\":\"4660\"}");
            Assert.False(RegistryHelper.IsProcessActive(_app, "desktop"));
            Assert.Null(RegistryHelper.GetAppProcess(_app));
        }

        [Fact]
        public async Task RtAppLaunchesStartsAndQuitsTheDesktopApp()
        {
            // Before any desktop app has registered, the rtapp PUT asks for Launch.
            await Send(HttpMethod.Put, "rtapp");
            Assert.Equal(ProcessAction.Launch, ControlAction());

            // Registration alone does not change the answer: the action stays Launch until the
            // desktop app acknowledges.
            await RegisterThisProcess();
            await Send(HttpMethod.Put, "rtapp");
            Assert.Equal(ProcessAction.Launch, ControlAction());

            // After the acknowledgement reset it to None, the next rtapp PUT asks for Start.
            await Send(HttpMethod.Put, "desktopapp");
            await Send(HttpMethod.Put, "rtapp");
            Assert.Equal(ProcessAction.Start, ControlAction());

            // Deleting from the rtapp side asks the desktop app to quit.
            await Send(HttpMethod.Delete, "rtapp");
            Assert.Equal(ProcessAction.Quit, ControlAction());
        }
    }
}
