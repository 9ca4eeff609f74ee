/*
 * xUnit creates one instance for the "Service" collection and shares it with every test class in
 * that collection. The constructor starts the service and waits until it answers, and Dispose
 * stops it.
 */
using System;
using System.Net.Http;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace Branetec.Metropolis.ServiceHost.Tests
{
    /// <summary>
    /// Starts the real RESTService, as the service manager would, on the port that it reads from the registry.
    /// </summary>
    public class ServiceFixture : RESTService, IDisposable
    {
        public HttpClient Client { get; private set; }

        public ServiceFixture()
        {
            int port = (int)(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Branetec\Metropolis", "Port", null) ?? 8081);
            Client = new HttpClient { BaseAddress = new Uri(string.Format("http://127.0.0.1:{0}/api/", port)) };
            OnStart(new string[0]);
            // Up to 100 tries, 100 ms apart, or about ten seconds. Any response, even an error
            // status, ends the wait. If every try fails, the constructor still returns.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    Client.GetAsync("ready/check/tile").Result.Dispose();
                    return;
                }
                catch (AggregateException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public static string NewAppId()
        {
            // "N" gives 32 hex digits without hyphens, which fit as a single registry key name and
            // URL segment.
            return Guid.NewGuid().ToString("N");
        }

        void IDisposable.Dispose()
        {
            OnStop();
            Client.Dispose();
        }
    }

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
