/*
 * Pings one IP address given at construction and reports the outcome through the OnResult event as
 * the address text, the reply status and a result string. GetPingStatusAndResult runs the ping and
 * raises the event; Ping sends and turns the reply into text.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;

namespace ConfigAdvisorWinForms.Controller
{
    public class PingController
    {
        public event ResultDelegate OnResult;
        private IPAddress _ip;

        public delegate void ResultDelegate(string ip, IPStatus status, string result);

        public PingController(IPAddress ip)
        {
            _ip = ip;
        }

        /// <summary>
        /// A PingException leaves status Unknown and result empty; the event still follows after a
        /// 200 ms pause, and is skipped when nobody subscribed.
        /// </summary>
        public void GetPingStatusAndResult()
        {
            IPStatus ipStatus = IPStatus.Unknown;
            string result = string.Empty;
            try
            {
                result = Ping(out ipStatus);
            }
            catch (PingException)
            {
                result = string.Empty;
            }
            Thread.Sleep(200);
            if (OnResult != null)
            {
                OnResult(_ip.ToString(), ipStatus, result);
            }
        }

        private string Ping(out IPStatus status)
        {
            string result = string.Empty;
            Ping ping = new Ping();
            PingReply pingReply = ping.Send(_ip.ToString(), SettingsController.Instance.Settings.PingTimeoutInMiliSeconds);
            ping.Dispose();
            status = pingReply.Status;
            // The timeout comes from the saved settings; the text is the status name on failure,
            // such as "TimedOut", or the round trip such as "12 ms" on success.
            if (pingReply.Status != IPStatus.Success)
            {
                result = pingReply.Status.ToString();
            }
            else
            {
                result = pingReply.RoundtripTime + " ms";
            }
            return result;
        }
    }
}
