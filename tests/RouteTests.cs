using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using ConfigAdvisorWinForms.Controller;
using ConfigAdvisorWinForms.Exceptions;
using ConfigAdvisorWinForms.View;
using Garlevik;
using Xunit;

namespace ConfigAdvisorWinForms.Tests
{
    /// <summary>
    /// Routes to the radio network through the local radio, and ping, in the lab (the route stand-in
    /// on PATH works on the namespace's table, which has only the default route via the radio).
    /// Each test takes away the routes it adds and gives the local store back.
    /// </summary>
    [Collection("lab")]
    public class RouteTests : IDisposable
    {
        /// <summary>
        /// Read when xUnit builds the instance, before any test replaces the list.
        /// </summary>
        private readonly IList<RadioInfo> _savedLocal = RadioController.Instance.StoreLocal;

        public void Dispose()
        {
            RadioController.Instance.StoreLocal = _savedLocal;
            foreach (string net in new[] { "12.0.0.0", "13.0.0.0" })
            {
                // Removal results are ignored, since a test leaves only some of these routes
                // behind.
                RouteController.Instance.RemoveRouteFromSystem(net, "255.0.0.0");
            }
            foreach (string net in new[] { "12.5.0.0", "13.5.0.0" })
            {
                RouteController.Instance.RemoveRouteFromSystem(net, "255.255.0.0");
            }
        }

        /// <summary>A radio as detection gives it: ID 7 on CAI network 12, reached at 192.168.10.1.</summary>
        private static RadioInfo LocalRadio()
        {
            RadioInfo ri = new RadioInfo();
            ri.CaiNetworkID = 12;
            ri.ID = 7;
            ri.LocalIPAddress = IPAddress.Parse("192.168.10.1");
            return ri;
        }

        private static void AddRouteToNetwork12()
        {
            RouteController.Instance.AddRouteToSystem(new Route { destination = "12.0.0.0", mask = "255.0.0.0", gateway = "192.168.10.1" }, false);
        }

        [Fact]
        public void ARouteThroughTheRadioIsAddedFoundAndRemoved()
        {
            RadioInfo ri = LocalRadio();
            // Before the add the radio has no route, so a route left over from another test would
            // fail here.
            Assert.False(RouteController.Instance.RouteAddedForRadio(ri));

            AddRouteToNetwork12();
            Assert.True(RouteController.Instance.RouteAddedForRadio(ri));
            // The mask comes back as a number, so the expected one goes through Util.IPInNumber.
            Assert.Equal(Util.IPInNumber("255.0.0.0"), RouteController.Instance.GetMaskForRadio(ri));

            // RemoveRouteFromSystem returns 0 when the route was there and is removed.
            Assert.Equal(0, RouteController.Instance.RemoveRouteFromSystem("12.0.0.0", "255.0.0.0"));
            Assert.False(RouteController.Instance.RouteAddedForRadio(ri));
        }

        [Fact]
        public void UpdateRoutesMovesTheRouteToTheNewNetwork()
        {
            RadioInfo ri = LocalRadio();
            AddRouteToNetwork12();

            RouteController.Instance.UpdateRoutes(ri, 13, 225);

            Route route = Assert.Single(RouteController.Instance.GetRoutes(ri));
            Assert.Equal("13.0.0.0", route.destination);
            Assert.Equal("255.0.0.0", route.mask);
        }

        [Fact]
        public void UpdateRoutesMovesTheOtherRoutesWhenOneCannotBeMoved()
        {
            RadioInfo ri = LocalRadio();
            AddRouteToNetwork12();
            RouteController.Instance.AddRouteToSystem(new Route { destination = "12.5.0.0", mask = "255.255.0.0", gateway = "192.168.10.1" }, false);
            // 13.0.0.0/8 already goes through the other radio link, so that route cannot be moved there.
            RouteController.Instance.AddRouteToSystem(new Route { destination = "13.0.0.0", mask = "255.0.0.0", gateway = "192.168.11.1" }, false);

            Assert.Throws<RouteNoAddedException>(() => RouteController.Instance.UpdateRoutes(ri, 13, 225));

            Route route = Assert.Single(RouteController.Instance.GetRoutes(ri));
            Assert.Equal("13.5.0.0", route.destination);
            Assert.Equal("255.255.0.0", route.mask);
        }

        [Fact]
        public void AFailedAddThrows()
        {
            // No link reaches 10.9.9.9, so the system refuses it as a gateway.
            Assert.Throws<RouteNoAddedException>(() => RouteController.Instance.AddRouteToSystem(
                new Route { destination = "12.0.0.0", mask = "255.0.0.0", gateway = "10.9.9.9" }, false));
        }

        [Fact]
        public void WithoutRoutesThereIsNoRadioToPingFrom()
        {
            RadioController.Instance.StoreLocal = new List<RadioInfo> { LocalRadio() };
            RadioInfo target, from;

            // The local radio is stored but no route reaches its network, so no sending radio is
            // found and the result is ROUTE_LOST.
            Assert.Equal(ResultRadiosToPing.ROUTE_LOST, RadioController.Instance.RadiosToPing(out target, out from, RadioController.Instance.NewRadio(102, 12, 225)));
            Assert.Null(from);
        }

        [Fact]
        public void ARemoteRadioIsPingedThroughTheLocalRadioRoutingItsNetwork()
        {
            RadioInfo local = LocalRadio();
            RadioController.Instance.StoreLocal = new List<RadioInfo> { local };
            AddRouteToNetwork12();
            RadioInfo target, from;

            Assert.Equal(ResultRadiosToPing.SUCCESS, RadioController.Instance.RadiosToPing(out target, out from, RadioController.Instance.NewRadio(102, 12, 225)));
            Assert.Same(local, from);
            // A target on network 13 while the local radio routes 12 gives DIFFERENT_NETS and no
            // sending radio.
            Assert.Equal(ResultRadiosToPing.DIFFERENT_NETS, RadioController.Instance.RadiosToPing(out target, out from, RadioController.Instance.NewRadio(102, 13, 225)));
            Assert.Null(from);
        }

        private static string Ping(string ip, out IPStatus status)
        {
            IPStatus reported = IPStatus.Unknown;
            string result = null;
            PingController ping = new PingController(IPAddress.Parse(ip));
            ping.OnResult += (address, s, r) => { reported = s; result = r; };
            // The values are taken as soon as GetPingStatusAndResult returns; a handler that has
            // not run by then leaves status Unknown and the result null.
            ping.GetPingStatusAndResult();
            status = reported;
            return result;
        }

        [Fact]
        public void ARadioThatAnswersReportsItsRoundTrip()
        {
            IPStatus status;
            string result = Ping("12.0.0.101", out status);

            Assert.Equal(IPStatus.Success, status);
            Assert.Matches(@"^\d+ ms$", result);
        }

        [Fact]
        public void ARadioThatDoesNotAnswerReportsTheFailure()
        {
            // Nothing holds 192.168.10.77 on the radio link.
            IPStatus status;
            Ping("192.168.10.77", out status);

            // Only non-success is asserted, so any failure status passes, Unknown included when no
            // result was reported.
            Assert.NotEqual(IPStatus.Success, status);
        }
    }
}
