/*
 * Keeps two in-memory lists of radios, local and remote, behind a lazily created single instance,
 * and answers questions about them: which local radio can reach a selected radio, which radios a
 * selected radio can message, and whether an ID, name or address is already listed. ListAllRadios
 * reads the radios attached to this machine and filters them; SaveConfig and ReadConfig store both
 * lists together as one XML list. Route questions go through RouteController: a mask found for a
 * radio's gateway decides by comparing masked CAI addresses, and with no mask a host route must
 * exist.
 */
using System;
using System.Collections.Generic;

using Garlevik;
using System.Net;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using System.IO;
using ConfigAdvisorWinForms.View;
using Garlevik.Controller;
using System.Threading;

namespace ConfigAdvisorWinForms
{
    public class RadioController
    {
        /// <summary>
        /// Local and remote stores; in the lookup methods StoreType.REMOTE selects _rRemote and
        /// every other StoreType selects _rLocal.
        /// </summary>
        private IList<RadioInfo> _rLocal;

        private IList<RadioInfo> _rRemote;

        private static RadioController _instance;

        private RadioController()
        {
            _rLocal = new List<RadioInfo>();
            _rRemote = new List<RadioInfo>();
        }

        /// <summary>
        /// Created on first read; every later read returns the same controller, so both stores are
        /// shared by all callers.
        /// </summary>
        public static RadioController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RadioController();
                }
                return _instance;
            }
        }

        public IList<RadioInfo> StoreLocal
        {
            get
            {
                return _rLocal;
            }
            set
            {
                _rLocal = value;
            }
        }

        public IList<RadioInfo> StoreRemote
        {
            get
            {
                return _rRemote;
            }
            set
            {
                _rRemote = value;
            }
        }

        /// <summary>
        /// Chooses which local radio a ping to selectedRadio starts from. radioToPing always
        /// receives selectedRadio and radioUsedToStartPing receives the chosen radio or null. A
        /// null selectedRadio gives NO_RADIOS. When the selected radio itself has a route through
        /// its local address, it is chosen and the result stays NO_RADIOS.
        /// </summary>
        public ResultRadiosToPing RadiosToPing(out RadioInfo radioToPing, out RadioInfo radioUsedToStartPing, RadioInfo selectedRadio)
        {
            ResultRadiosToPing radiosToPing = ResultRadiosToPing.NO_RADIOS;
            RadioInfo ping = null;

            if (selectedRadio != null)
            {
                if (RouteController.Instance.RouteAddedForRadio(selectedRadio))
                {
                    ping = selectedRadio;
                }
                else
                {
                    // LocalRadiosWithRoutes also sets RouteAdded on every local radio. No radio
                    // with a route gives ROUTE_LOST; otherwise DIFFERENT_NETS stands unless a
                    // radio below matches.
                    List<RadioInfo> rl = RouteController.Instance.LocalRadiosWithRoutes(Instance.StoreLocal);
                    if (rl.Count == 0)
                    {
                        radiosToPing = ResultRadiosToPing.ROUTE_LOST;
                    }
                    else
                    {
                        radiosToPing = ResultRadiosToPing.DIFFERENT_NETS;
                    }
                    // The loop does not stop on a match, so when several local radios fit, the
                    // last one is used.
                    for (int i = 0; i < rl.Count; i++)
                    {
                        int maskValue = RouteController.Instance.GetMaskForRadio(rl[i]);
                        if (maskValue == -1)
                        {
                            Route r = new Route();
                            r.destination = selectedRadio.CaiIPAddress.ToString();
                            r.mask = "255.255.255.255";
                            r.gateway = rl[i].LocalIPAddress.ToString();

                            if (RouteController.Instance.IsThereRouteForRadio(r))
                            {
                                ping = rl[i];
                                radiosToPing = ResultRadiosToPing.SUCCESS;
                            }
                        }
                        else if(maskValue != 0)
                        {
                            // With a mask, both CAI addresses are turned into numbers by
                            // Util.IPInNumber and ANDed with the mask number; equal results mean
                            // the two share the masked network part. A mask of 0 is skipped.
                            int numSelectedRadio = Util.IPInNumber(selectedRadio.CaiIPAddress.ToString());
                            int numLocalRadio = Util.IPInNumber(rl[i].CaiIPAddress.ToString());

                            int selRadio = numSelectedRadio & (maskValue);
                            int locRadio = numLocalRadio & (maskValue);

                            if (selRadio == locRadio)
                            {
                                ping = rl[i];
                                radiosToPing = ResultRadiosToPing.SUCCESS;
                            }
                        }
                    }
                }
            }
            radioToPing = selectedRadio;
            radioUsedToStartPing = ping;
            return radiosToPing;
        }

        /// <summary>
        /// Returns remote radios first, then local ones, that the selected radio can reach, each
        /// once: a radio is added only if none already in the result is Equal to it, which also
        /// drops repeats inside one list.
        /// </summary>
        public IList<RadioInfo> GetRadiosPossibleSendMessageFiltered(RadioInfo selectedRadio)
        {
            IList<RadioInfo> localRadios = Instance.ListRadiosCapableToMessage(selectedRadio, StoreType.LOCAL);
            IList<RadioInfo> remoteRadios = Instance.ListRadiosCapableToMessage(selectedRadio, StoreType.REMOTE);
            IList<RadioInfo> sndMsgR = new List<RadioInfo>();
            bool skip = false;

            foreach (RadioInfo rr in remoteRadios)
            {
                foreach (RadioInfo add in sndMsgR)
                {
                    if (rr.Equals(add))
                    {
                        skip = true;
                    }
                }
                if (!skip)
                {
                    sndMsgR.Add(rr);
                }
                skip = false;
            }
            skip = false;

            foreach (RadioInfo lr in localRadios)
            {
                foreach (RadioInfo add in sndMsgR)
                {
                    if (lr.Equals(add))
                    {
                        skip = true;
                    }
                }
                if (!skip)
                {
                    sndMsgR.Add(lr);
                }
                skip = false;
            }

            return sndMsgR;
        }

        /// <summary>
        /// Reads the radios attached to this machine from RadioInfoController on the configured XNL
        /// port and returns the kept ones. It empties the local store first but does not put the
        /// result into it. Any exception from the read gives an empty collection.
        /// </summary>
        public ICollection<RadioInfo> ListAllRadios()
        {
            _rLocal = new List<RadioInfo>();
            ICollection<RadioInfo> radios;
            ICollection<RadioInfo> radiosFiltered = new List<RadioInfo>();
            try
            {
                radios = RadioInfoController.Instance.GetRadioInfo(SettingsController.Instance.Settings.XnlPort, true);
            }
            catch (Exception)
            {
                return radiosFiltered;
            }
            foreach (RadioInfo ri in radios)
            {
                // Bluetooth entries with ID 0 and every PortableCIB radio are left out; the rest
                // get the CAI network and group IDs from the settings, overwriting what the read
                // returned.
                if (ri.Service.ToUpper().Equals(ConfigAdvisorUtil.BLUETOOTH.ToUpper()) &&
                        ri.ID == 0
                   )
                {
                    continue;
                }
                if (ri.Type == RadioType.PortableCIB)
                {
                    continue;
                }
                ri.CaiNetworkID = SettingsController.Instance.Settings.CaiNetworkID;
                ri.CaiGroupNetworkID = SettingsController.Instance.Settings.CaiGroupNetworkID;
                radiosFiltered.Add(ri);
            }
            return radiosFiltered;
        }

        /// <summary>
        /// Same reachability test as RadiosToPing, reduced to yes or no: true once any local radio
        /// with a route has a host route to the selected radio's CAI address or shares its masked
        /// network.
        /// </summary>
        public bool HasRadioToGetGPS(RadioInfo selectedRadio)
        {
            List<RadioInfo> localRadiosWithRoutes = RouteController.Instance.LocalRadiosWithRoutes(StoreLocal);
            bool hasRadioToGetGPS = false;
            for (int i = 0; i < localRadiosWithRoutes.Count; i++)
            {
                int maskValue = RouteController.Instance.GetMaskForRadio(localRadiosWithRoutes[i]);
                if (maskValue == -1)
                {
                    Route r = new Route();
                    r.destination = selectedRadio.CaiIPAddress.ToString();
                    r.mask = "255.255.255.255";
                    r.gateway = localRadiosWithRoutes[i].LocalIPAddress.ToString();

                    if (RouteController.Instance.IsThereRouteForRadio(r))
                    {
                        hasRadioToGetGPS = true;
                    }
                }
                else if (maskValue != 0)
                {
                    int numSelectedRadio = Util.IPInNumber(selectedRadio.CaiIPAddress.ToString());
                    int numLocalRadio = Util.IPInNumber(localRadiosWithRoutes[i].CaiIPAddress.ToString());

                    int selRadio = numSelectedRadio & (maskValue);
                    int locRadio = numLocalRadio & (maskValue);

                    if (selRadio == locRadio)
                    {
                        hasRadioToGetGPS = true;
                        break;
                    }
                }
            }
            return hasRadioToGetGPS;
        }

        /// <summary>
        /// Looks in the chosen store for an entry with this ID and CAI network ID, both compared as
        /// text.
        /// </summary>
        public bool RadioAlreadyExists(string id, string caiNetID, StoreType type)
        {
            return RadioExists(id, caiNetID, type);
        }

        /// <summary>
        /// Serial for a radio added by hand: the current DateTime ticks as a decimal string, read
        /// after a 1 ms sleep.
        /// </summary>
        public string GenerateSerialNumberForRemoteRadio()
        {
            Thread.Sleep(1);
            return DateTime.Now.Ticks.ToString();
        }

        /// <summary>
        /// Builds an entry with only the IDs set: every other string is empty, the type is Unknown
        /// and the serial comes from the tick clock. DeviceName joins CaiIPAddress and ID with " /
        /// "; a null address becomes empty text, giving " / 5" for ID 5.
        /// </summary>
        public RadioInfo NewRadio(int id, byte netID, byte grpNetID)
        {
            RadioInfo r = new RadioInfo();
            r.ID = id;
            r.CaiNetworkID = netID;
            r.CaiGroupNetworkID = grpNetID;
            r.DeviceName = r.CaiIPAddress + " / " + r.ID;
            r.SerialNumber = GenerateSerialNumberForRemoteRadio();
            r.PnpDeviceID = string.Empty;
            r.Service = string.Empty;
            r.DriverPath = string.Empty;
            r.InfName = string.Empty;
            r.Type = RadioType.Unknown;
            return r;
        }

        /// <summary>
        /// Case-insensitive match of name against DeviceName in the chosen store; stops at the
        /// first hit.
        /// </summary>
        public bool RadioNameExists(string name, StoreType type)
        {
            bool exists = false;
            IList<RadioInfo> r;
            switch (type)
            {
                case StoreType.REMOTE:
                    r = _rRemote;
                    break;
                default:
                    r = _rLocal;
                    break;
            }

            foreach (RadioInfo ri in r)
            {
                if (ri.DeviceName.ToLower().Equals(name.ToLower()))
                {
                    exists = true;
                    break;
                }
            }
            return exists;
        }

        public RadioInfo SearchRadio(string id, string netID, StoreType type, bool escape)
        {
            int n = 0;
            return SearchRadio(id, netID, type, escape, out n);
        }

        /// <summary>
        /// Matches LocalIPAddress with IPAddress.Equals, searching the local store.
        /// </summary>
        public bool RadioExists(IPAddress address, StoreType type)
        {
            if (type == StoreType.LOCAL)
            {
                foreach (RadioInfo r in _rLocal)
                {
                    if (r.LocalIPAddress.Equals(address))
                    {
                        return true;
                    }
                }
            }
            else
            {
                throw new NotImplementedException();
            }
            return false;
        }

        /// <summary>
        /// Stops at the first match, so it answers presence only; DuplicatedRadio does the
        /// counting.
        /// </summary>
        public bool RadioExists(string id, string netID, StoreType type)
        {
            RadioInfo r = SearchRadio(id, netID, type, true);
            return r != null;
        }

        /// <summary>
        /// Writes local entries first, then remote ones, as a single List&lt;RadioInfo&gt; in XML;
        /// StreamWriter overwrites any existing file. ReadConfig returns that combined list without
        /// telling the two stores apart.
        /// </summary>
        public void SaveConfig(string filename, ICollection<RadioInfo> storeLocal, ICollection<RadioInfo> storeRemote)
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(List<RadioInfo>));
               
            using (TextWriter textWriter = new StreamWriter(filename))
            {
                List<RadioInfo> ss = new List<RadioInfo>();
                ss.AddRange(storeLocal);
                ss.AddRange(storeRemote);
                xmlSer.Serialize( textWriter, ss);
            }
        }

        /// <summary>
        /// A missing file gives an empty list; a malformed file throws from Deserialize.
        /// </summary>
        public List<RadioInfo> ReadConfig(string filename)
        {
            List<RadioInfo> result = new List<RadioInfo>();
            XmlSerializer xmlSer = new XmlSerializer(typeof(List<RadioInfo>));

            if (File.Exists(filename))
            {
                using (TextReader textReader = new StreamReader(filename))
                {
                    result = (List<RadioInfo>)xmlSer.Deserialize(textReader);
                }
            }
            return result;
        }

        public bool CheckFilename(string filename)
        {
            return File.Exists(filename);
        }

        /// <summary>
        /// Counts every entry with the radio's ID and CAI network ID; more than one means a
        /// duplicate, so ri itself may be in the store and still give false.
        /// </summary>
        public bool DuplicatedRadio(RadioInfo ri, StoreType type)
        {
            int numDups = 0;
            SearchRadio(ri.ID.ToString(), ri.CaiNetworkID.ToString(), type, false, out numDups);
            return numDups > 1;
        }

        /// <summary>
        /// IDs, as strings, of the radios whose CaiNetworkID equals netID, in list order.
        /// </summary>
        public List<String> RadioIDsInNetwork(IList<RadioInfo> radios, byte netID)
        {
            List<String> ids = new List<string>();
            foreach (RadioInfo ri in radios)
            {
                if (ri.CaiNetworkID == netID)
                {
                    ids.Add(ri.ID.ToString());
                }
            }
            return ids;
        }

        /// <summary>
        /// Compares id and netID with the stored numbers turned into text, so "05" does not find ID
        /// 5. With escape the search stops at the first match and numDups is at most 1; without it
        /// the last match is returned and numDups counts them all. A null store or no match gives
        /// null.
        /// </summary>
        private RadioInfo SearchRadio(string id, string netID, StoreType type, bool escape, out int numDups)
        {
            RadioInfo r = null;
            bool found = false;
            numDups = 0;
            IList<RadioInfo> rr;
            switch (type)
            {
                case StoreType.REMOTE:
                    rr = _rRemote;
                    break;
                default:
                    rr = _rLocal;
                    break;
            }

            if (rr == null)
            {
                return null;
            }

            foreach (RadioInfo ri in rr)
            {
                if (id.Equals(ri.ID.ToString()))
                {
                    if (netID.Equals(ri.CaiNetworkID.ToString()))
                    {
	                    numDups += 1;
                        found = true;
                        r = ri;
                        if (escape)
                        {
                            break;
                        }
                    }
                }
            }

            if (!found)
            {
                return null;
            }
            return r;
        }

        /// <summary>
        /// Lists the radios in one store that the selected radio can message, using the selected
        /// radio's own gateway mask for every candidate; that mask is fetched again on each pass
        /// but depends only on selectedRadio.
        /// </summary>
        private IList<RadioInfo> ListRadiosCapableToMessage(RadioInfo selectedRadio, StoreType type)
        {
            IList<RadioInfo> capableRadios = new List<RadioInfo>();
            IList<RadioInfo> radios;
            switch (type)
            {
                case StoreType.REMOTE:
                    radios = _rRemote;
                    break;
                default:
                    radios = _rLocal;
                    break;
            }
            foreach (RadioInfo r in radios)
            {
                int maskValue = RouteController.Instance.GetMaskForRadio(selectedRadio);
                if (maskValue == -1)
                {
                    // With no mask, radios sharing the selected radio's CAI address are skipped;
                    // object.Equals also handles null addresses. Others need a host route to their
                    // CAI address through the selected radio's local IP.
                    if (!object.Equals(r.CaiIPAddress, selectedRadio.CaiIPAddress))
                    {
                        Route route = new Route();
                        route.destination = r.CaiIPAddress.ToString();
                        route.mask = "255.255.255.255";
                        route.gateway = selectedRadio.LocalIPAddress.ToString();
                        if (RouteController.Instance.IsThereRouteForRadio(route))
                        {
                            capableRadios.Add(r);
                        }
                    }
                }
                else if(maskValue != 0)
                {
                    // Same subnet test as in RadiosToPing; here the selected radio matches itself
                    // when it is in the store.
                    int numRadio = Util.IPInNumber(r.CaiIPAddress.ToString());
                    int numSelectedRadio = Util.IPInNumber(selectedRadio.CaiIPAddress.ToString());
                    int checkRadio = (maskValue & numRadio);
                    int checkSelectedRadio = (maskValue & numSelectedRadio);
                    if (checkRadio == checkSelectedRadio)
                    {
                        capableRadios.Add(r);
                    }
                }
            }
            return capableRadios;
        }
    }
}
