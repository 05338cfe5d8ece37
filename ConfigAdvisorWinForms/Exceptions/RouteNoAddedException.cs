using System;

namespace ConfigAdvisorWinForms.Exceptions
{
    /// <summary>
    /// Thrown by RouteController.AddRouteToSystem when the route command fails.
    /// </summary>
    public class RouteNoAddedException : Exception
    {
        public RouteNoAddedException()
            : base()
        {
        }
    }
}
