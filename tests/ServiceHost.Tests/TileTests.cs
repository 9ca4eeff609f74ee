/*
 * Posts an XML tile for one app and caller, then reads it back with GET. A fresh app id shows
 * "<empty />" before the post, and a second caller of the same app still sees "<empty />"
 * afterwards. So tiles are kept per app and per caller.
 */
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Branetec.Metropolis.ServiceHost.Tests
{
    [Collection("Service")]
    public class TileTests
    {
        private readonly HttpClient _client;

        public TileTests(ServiceFixture service)
        {
            _client = service.Client;
        }

        private async Task<string> GetTile(string path)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, path);
            // Asks for XML, so the body can be compared to the posted tile as plain text.
            request.Headers.Accept.ParseAdd("application/xml");
            using (var response = await _client.SendAsync(request))
            {
                Assert.True(response.IsSuccessStatusCode);
                return await response.Content.ReadAsStringAsync();
            }
        }

        [Fact]
        public async Task PostedTileIsReadBackByItsCallerOnly()
        {
            string app = ServiceFixture.NewAppId();
            // A new app id has no tile yet, so the service answers with an empty element.
            Assert.Equal("<empty />", await GetTile(app + "/desktop/tile"));

            string tile = "<tile><visual><binding template=\"TileSquareText04\"><text id=\"1\">Hello</text></binding></visual></tile>";
            using (var response = await _client.PostAsync(app + "/desktop/tile", new StringContent(tile, Encoding.UTF8, "application/xml")))
                Assert.True(response.IsSuccessStatusCode);

            Assert.Equal(tile, await GetTile(app + "/desktop/tile"));
            // Same app, different caller: the tile posted by "desktop" must not show up here.
            Assert.Equal("<empty />", await GetTile(app + "/other/tile"));
        }
    }
}
