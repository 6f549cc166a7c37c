/*
 * Turns on attribute-routed Web API controllers and adds a conventional route under the api
 * prefix.
 */
using System.Web.Http;

namespace WebApplication1
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API configuration and services
            config.MapHttpAttributeRoutes();
            // Under this route, the URL names only the controller and an optional id, and the
            // action is chosen by the HTTP verb.
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
