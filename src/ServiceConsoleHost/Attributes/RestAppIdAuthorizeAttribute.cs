/*
 * Fills a BaseController's AppId and Caller from the request route before any action runs. It
 * rejects a request whose route has no appid, or whose controller is not a BaseController, by
 * throwing rather than by returning an authorization failure.
 */
using System;
using System.Security.Principal;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Branetec.Metropolis.ServiceConsoleHost.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class RestAppIdAuthorizeAttribute : AuthorizeAttribute
    {
        public override void OnAuthorization(HttpActionContext actionContext)
        {
            var controller = actionContext.ControllerContext.Controller as BaseController;
            // Caller is optional here, and only appid decides whether the request is accepted.
            if (null != controller && null != actionContext.ControllerContext.RouteData.Values["appid"])
            {
                controller.AppId = actionContext.ControllerContext.RouteData.Values["appid"] as string;
                if (null != actionContext.ControllerContext.RouteData.Values["caller"])
                {
                    controller.Caller = actionContext.ControllerContext.RouteData.Values["caller"] as string;
                }
            }
            else
            {
                HandleUnauthorizedRequest(actionContext);
            }
        }

        protected override void HandleUnauthorizedRequest(HttpActionContext actionContext)
        {
            // Throwing ends the request with an exception instead of setting an unauthorized
            // response.
            throw new ArgumentException("missing or invalid App Id");
        }
    }
}
