/*
 * Base for the API controllers, whose attribute sets AppId and Caller from the route on each
 * request.
 */
using System.Web.Http;
using Branetec.Metropolis.ServiceConsoleHost.Attributes;

namespace Branetec.Metropolis.ServiceConsoleHost
{
    [Attributes.RestAppIdAuthorize]
    public class BaseController : ApiController
    {
        public string AppId { get; set; }
        public string Caller { get; set; }
    }
}
