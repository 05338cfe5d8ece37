/*
 * Reads and changes the operating system's IP route table through Util, and answers which radios
 * have routes through their local IP address. The Util.RoutePrint text is split into
 * space-separated tokens, and a route is recognised wherever a token equals the wanted gateway and
 * the two tokens before it are valid, non-zero IP addresses: destination, then mask. Each query
 * calls RoutePrint again rather than reusing an earlier result. The class is a lazily created
 * single instance with no state of its own.
 */
using System;
using System.Collections.Generic;

using Garlevik;
using ConfigAdvisorWinForms.View;
using ConfigAdvisorWinForms.Exceptions;

namespace ConfigAdvisorWinForms
{
    /// <summary>
    /// One route table entry held as text; metric is text too, taken from the token two places
    /// after the gateway.
    /// </summary>
    public struct Route
    {
        public string destination;
        public string mask;
        public string gateway;
        public string metric;

        public override string ToString()
        {
            return "Destination: " + this.destination + " Mask: " + this.mask + " Gateway: " + this.gateway + " Metric: " + this.metric;
        }
    }

    public class RouteController
    {
        private const string IP_ZERO = "0.0.0.0";
        private static RouteController _instance;
        private const int CACHE_TIME = 5;

        private RouteController()
        {
        }

        public static RouteController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RouteController();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Any non-zero result from Util.AddRoute throws RouteNoAddedException, so a returned value
        /// is always 0.
        /// </summary>
        public int AddRouteToSystem(Route route, bool persistent)
        {
            int addRouteResult = Util.AddRoute(route.destination, route.mask, route.gateway, route.metric, persistent);
            if (addRouteResult != 0)
            {
                throw new RouteNoAddedException();
            }
            return addRouteResult;
        }

        public int RemoveRouteFromSystem(string ip, string mask)
        {
            return Util.DeleteRoute(ip, mask, false);
        }

        public bool IsThereAnyRouteForRadios(IList<RadioInfo> radios)
        {
            return LocalRadiosWithRoutes(radios).Count > 0;
        }

        /// <summary>
        /// Sets RouteAdded on every radio passed, true or false, as a side effect of the check.
        /// </summary>
        public List<RadioInfo> LocalRadiosWithRoutes(IList<RadioInfo> radios)
        {
            List<RadioInfo> localRadiosWithRoutes = new List<RadioInfo>();
            foreach (RadioInfo r in radios)
            {
                if (RouteAddedForRadio(r))
                {
                    r.RouteAdded = true;
                    localRadiosWithRoutes.Add(r);
                }
                else
                {
                    r.RouteAdded = false;
                }
            }
            return localRadiosWithRoutes;
        }

        /// <summary>
        /// A radio with ID 0 or no local IP never counts as having a route.
        /// </summary>
        public bool RouteAddedForRadio(RadioInfo r)
        {
            bool foundRoute = false;
            if (r.ID != 0 && r.LocalIPAddress != null)
            {
                foundRoute = ParseRoute(r.LocalIPAddress.ToString(), RoutePrint());
            }
            return foundRoute;
        }

        public List<Route> GetRoutes(RadioInfo r)
        {
            List<Route> routes = new List<Route>();
            if (r.LocalIPAddress != null)
            {
                routes = GetRoutes(r.LocalIPAddress.ToString(), RoutePrint());
            }
            return routes;
        }

        public List<Route> GetRoutes(string gateway, string[] routes)
        {
            List<Route> r = new List<Route>();
            for (int index = 0; index < routes.Length; index++)
            {
                if (gateway.Equals(routes[index]) && index >= 2 &&
                    Util.ValidIP(routes[index - 1]) && Util.ValidIP(routes[index - 2]) &&
                    !routes[index - 1].Equals(IP_ZERO) && !routes[index - 2].Equals(IP_ZERO)
                   )
                {
                    bool skip = false;
                    for (int f = 0; f < r.Count; f++)
                    {
                        if (r[f].destination.Equals(routes[index - 2]) && r[f].mask.Equals(routes[index - 1]))
                        {
                            skip = true;
                            break;
                        }
                    }
                    if (!skip)
                    {
                        Route rr = new Route();
                        rr.destination = routes[index - 2];
                        rr.mask = routes[index - 1];
                        rr.gateway = routes[index];
                        // Tokens are split on spaces only, so a line break can stick to the metric
                        // token and is removed here.
                        rr.metric = routes[index + 2].Replace(Environment.NewLine, "");
                        r.Add(rr);
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// Returns the mask of the first route through the radio's local IP as a number from
        /// Util.IPInNumber, or -1 when none is found; RadioController treats -1 as a call to check
        /// host routes and 0 as a reason to skip.
        /// </summary>
        public int GetMaskForRadio(RadioInfo r)
        {
            int maskValue = -1;
            string ip = string.Empty;
            string[] routes = RoutePrint();
            for (int i = 0; i < routes.Length; i++)
            {
                ip = r.LocalIPAddress != null ? r.LocalIPAddress.ToString() : string.Empty;
                if (ip.Equals(routes[i]) && i >= 2 &&
                    Util.ValidIP(routes[i - 1]) && Util.ValidIP(routes[i - 2]) &&
                    !routes[i - 1].Equals(IP_ZERO) && !routes[i - 2].Equals(IP_ZERO)
                   )
                {
                    maskValue = Util.IPInNumber(routes[i - 1]);
                    break;
                }
            }
            return maskValue;
        }

        public int UpdateRoutes(RadioInfo ri, int netID, int grpNetID)
        {
            List<Route> routes = GetRoutes(ri);
            Route r;
            string ip;
            int netIDIndex;

            int addResult = -1;
            RouteNoAddedException failed = null;

            // Old routes are deleted before new ones are added; a route that cannot be added does
            // not stop the others, and the failure is thrown once all were tried.
            DeleteRoutes(routes);

            foreach (Route route in routes)
            {
                r = new Route();
                ip = route.destination;
                netIDIndex = ip.IndexOf(".");
                ip = ip.Substring(netIDIndex, ip.Length - netIDIndex);

                r.destination = netID + ip;
                r.mask = route.mask;
                r.gateway = route.gateway;
                r.metric = route.metric;
                try
                {
                    addResult = AddRouteToSystem(r, false);
                }
                catch (RouteNoAddedException ex)
                {
                    failed = ex;
                }
            }
            if (failed != null)
            {
                throw failed;
            }
            // Gives -1 when the radio had no routes, otherwise 0; when several adds fail, only the
            // last failure is thrown.
            return addResult;
        }

        /// <summary>
        /// Return codes of Util.DeleteRoute are not looked at.
        /// </summary>
        public void DeleteRoutes(List<Route> routes)
        {
            foreach (Route r in routes)
            {
                Util.DeleteRoute(r.destination, r.mask, false);
            }
        }

        /// <summary>
        /// Exact text match on destination, mask and gateway among the routes through
        /// route.gateway.
        /// </summary>
        public bool IsThereRouteForRadio(Route route)
        {
            bool exists = false;
            List<Route> routesForRadio = GetRoutes(route.gateway, RoutePrint());
            foreach (Route r in routesForRadio)
            {
                if (r.destination == route.destination && r.gateway == route.gateway && r.mask == route.mask)
                {
                    exists = true;
                    break;
                }
            }

            return exists;
        }

        /// <summary>
        /// True when at least one route goes through gateway.
        /// </summary>
        private bool ParseRoute(string gateway, string[] routes)
        {
            List<Route> routesForRadio = GetRoutes(gateway, routes);
            bool foundRouteForRadio = routesForRadio.Count > 0;
            return foundRouteForRadio;
        }

        /// <summary>
        /// Empty tokens are dropped, so runs of spaces do not create empty entries between values.
        /// </summary>
        private string[] RoutePrint()
        {
            string[] replacers = new string[] { " " };
            string routes = Util.RoutePrint();
            return routes.Split(replacers, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// True when the table holds the route's destination and mask with a gateway token other
        /// than route.gateway, that is, another gateway carries the same route.
        /// </summary>
        private bool AnyRadioWithThisRoute(Route route)
        {
            string[] routes = RoutePrint();
            bool foundRadioWithTheSameRoute = false; 

            for (int i = 0; i < routes.Length; i++)
            {
                if (routes[i].Equals(route.destination) &&
                   route.mask.Equals(routes[i + 1]) &&
                   !route.gateway.Equals(routes[i + 2])
                )
                {
                    foundRadioWithTheSameRoute = true;
                    break;
                }
            }
            return foundRadioWithTheSameRoute;
        }
    }
}
