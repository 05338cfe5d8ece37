/*
 * Discovers radios attached to this computer and fills one RadioInfo per radio. GetRadioInfo first
 * asks WMI for matching USB devices, and optionally Bluetooth PAN devices, keyed by upper-cased
 * device name. It then walks the network interfaces and matches each interface description against
 * those keys to take the interface's IPv4 and gateway addresses. For each match it opens an XCMP
 * session to the gateway address, where event handlers run a chain of requests, each reply
 * triggering the next, and write results into the RadioInfo and into locals read once the session
 * ends. Tunnel interfaces become MNIS entries instead, and the class is reached only through the
 * lazily created Instance.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net;
using Garlevik.Xnl.Messages;
using Garlevik.Xcmp;
using Garlevik.Xcmp.Messages;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;

namespace Garlevik.Controller
{
    /// <summary>
    /// This class will deal with all the info stored in or related to the RadioInfo class.
    /// It discovers the connected radios and reads their information over XCMP.
    /// </summary>
    public class RadioInfoController
    {
        /// <summary>
        /// Name given to non-MNIS radios whose ID stayed 0 or that have no local address, so they
        /// still appear in the list.
        /// </summary>
        private const string UnknownRadio = "Unknown";
        /// <summary>
        /// Passed together with DELTA to every XCMP Connect call made by XCMPConnect.
        /// </summary>
        private const string AUTH_KEY = "152C7E9D 38BE41C7 71E96CA4 6CAC1AFC";
        private const string DELTA = "9E3779B9";
        /// <summary>
        /// Created on the first read of Instance; the private constructor leaves Instance as the
        /// only way to get an object.
        /// </summary>
        private static RadioInfoController _instance = null;
        /// <summary>
        /// Default XCMP port used by the overloads that take no port, including the IP-address
        /// overload of GetRadioInfo.
        /// </summary>
        public const int XnlPort = 8002;

        public static RadioInfoController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RadioInfoController();
                }
                return _instance;
            }
        }

        private RadioInfoController()
        {
        }

        public ICollection<RadioInfo> GetRadioInfo(bool bluetoothPAN)
        {
            return GetRadioInfo(XnlPort, bluetoothPAN);
        }

        /// <summary>
        /// Returns one entry per WMI device found, plus one per tunnel interface. A radio whose
        /// interface is missing keeps only its WMI data and ends up named Unknown. Failures while
        /// reading addresses or talking XCMP are swallowed, so one unreachable radio does not stop
        /// the scan of the rest.
        /// </summary>
        public ICollection<RadioInfo> GetRadioInfo(int port, bool bluetoothPAN)
        {
            Dictionary<string, RadioInfo> radios = GetUsbInfo(false, bluetoothPAN);
            RadioInfo ri = null;
            string usbDevName;
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Only the text before the first dash is compared, e.g. "Radio Adapter #2 -
                // Miniport" is matched as "RADIO ADAPTER #2", and a description without a dash is
                // used whole. Upper-casing both sides makes the match case-insensitive.
                usbDevName = ni.Description.Split('-')[0].Trim();
                if (radios.TryGetValue(usbDevName.ToUpper(), out ri))
                {
                    try
                    {
                        // The peripheral address is the interface's own IPv4 address and the local
                        // address is its IPv4 gateway. A null gateway leaves LocalIPAddress
                        // unchanged, because that setter ignores null.
                        ri.PeripheralIPAddress = GetIPAddress(ni);
                        ri.LocalIPAddress = GetGatewayAddress(ni);
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        // Talks to the radio at LocalIPAddress. If no gateway was found, that is
                        // still null, GetRadioXcmpInfo throws on ToString, and this catch absorbs
                        // it.
                        GetRadioXcmpInfo(ri, port);
                    }
                    catch
                    {

                    }
                }
                else if (usbDevName.Contains("GARLEVIK Tunnel") && GetIPAddress(ni) != null)
                {
                    // Tunnel entries are not queried over XCMP here, so their ID stays 0.
                    ri = new RadioInfo();
                    ri.ID = 0;
                    ri.Type = RadioType.MNIS;
                    ri.PeripheralIPAddress = GetIPAddress(ni);
                    Byte[] bytes = ri.PeripheralIPAddress.GetAddressBytes();
                    bytes[3]--;     // Always true for MNIS
                    ri.LocalIPAddress = new IPAddress(bytes);
                    // Keyed by the peripheral address text rather than a device name;
                    // Dictionary.Add throws if two tunnel interfaces report the same address.
                    radios.Add(ri.PeripheralIPAddress.ToString(), ri);
                }
            }
            foreach (RadioInfo ri1 in radios.Values)
            {
                if (ri1.Type != RadioType.MNIS && (ri1.ID == 0 || ri1.LocalIPAddress == null || String.IsNullOrEmpty(ri1.LocalIPAddress.ToString())))
                {
                    ri1.DeviceName = UnknownRadio;
                }
                else
                {
                    ri1.DeviceName = ri1.LocalIPAddress + " / " + ri1.ID;
                }
            }
            return radios.Values;
        }

        /// <summary>
        /// Returns the first IPv4 unicast address in the order the interface lists them, or null
        /// when there is none, as on an IPv6-only interface.
        /// </summary>
        private IPAddress GetIPAddress(NetworkInterface ni)
        {
            IPAddress s = null;
            foreach (UnicastIPAddressInformation uipi in ni.GetIPProperties().UnicastAddresses)
            {
                if (uipi.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    s = uipi.Address;
                    break;
                }
            }
            return s;
        }

        /// <summary>
        /// Same first-IPv4 rule applied to the interface's gateways; null when no IPv4 gateway is
        /// configured.
        /// </summary>
        private IPAddress GetGatewayAddress(NetworkInterface ni)
        {
            IPAddress s = null;
            foreach (GatewayIPAddressInformation uipi in ni.GetIPProperties().GatewayAddresses)
            {
                if (uipi.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    s = uipi.Address;
                    break;
                }
            }
            return s;
        }

        /// <summary>
        /// Picks the XNL address of the first sysmap entry whose LogicalIdentifier bits 8 to 15
        /// equal 0x07; e.g. 0x0712 matches while 0x0107 does not. Returns 0 when nothing matches,
        /// which GetRadioXcmpInfo reads as no GOB. A null array throws in the foreach, and the
        /// catch turns that into 0 as well.
        /// </summary>
        public ushort GetGobAddress(SysmapDevice[] connectedDevices)
        {
            ushort gobAddress = 0;
            try
            {
            foreach (SysmapDevice sd in connectedDevices)
            {
                if (((sd.LogicalIdentifier >> 8) & 0xff) == 0x07)
                {
                    gobAddress = sd.XNLAddress;
                    break;
                }
            }
            }
            catch (Exception)
            {
            }
            return gobAddress;
        }

        /// <summary>
        /// Runs one XCMP session: Connect with the key and delta, Join with 5000, then disconnect
        /// if still connected. GetRadioXcmpInfo reads its captured results as soon as this returns,
        /// so only replies handled by then are stored. Exceptions are swallowed, which leaves the
        /// caller with its defaults such as "Can not be read".
        /// </summary>
        private void XCMPConnect(Xcmp.Xcmp xcmp, string ipConnect, int port)
        {
            try
            {
                xcmp.Connect(ipConnect, port, AUTH_KEY, DELTA);
                xcmp.Join(5000);

                // Disconnect if connected
                if (xcmp.IsXCMPConnected())
                {
                    xcmp.Disconnect();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each handler sends the next request when its reply arrives: RadioId, SerialNumber, radio
        /// app firmware, then, if a GOB is known, GOB hardware, GOB app and a data connection whose
        /// session ends in a disconnect. The handlers are closures over the locals below, so their
        /// assignments are what the lines after XCMPConnect copy into ri.
        /// </summary>
        public void GetRadioXcmpInfo(RadioInfo ri, int port)
        {
            var xcmp = new Xcmp.Xcmp();
            string radioFwVer = string.Empty;
            string gobFWVer = null;
            string gobHWVer = null;
            // Stays Unknown unless a boot-reason data broadcast arrives.
            StartVectorAddress activeApp = StartVectorAddress.Unknown;
            // Set by the sysmap broadcast handler. It must be set before the radio firmware reply
            // arrives; otherwise the GOB steps are skipped and the session closes early.
            UInt16 gobAddress = 0;
            // Version replies are not told apart by content, so this records which version request
            // is outstanding; replies arriving while it is None are ignored.
            LocalState localState = LocalState.None;
            xcmp.OnConnect += delegate
            {
                xcmp.SendXcmpRadioStatusRequest(Xcmp.Messages.StatusCondition.RadioId, ri.DeviceName);
            };
            xcmp.OnMessageReceived += delegate(XcmpMessage message, object state)
            {
                if (message is XcmpRadioStatusReply)
                {
                    XcmpRadioStatusReply rsr = (XcmpRadioStatusReply)message;
                    switch (rsr.Condition)
                    {
                        case StatusCondition.RadioId:
                            // Setting ID also rebuilds ri.DeviceName through the RadioInfo setter,
                            // so later requests carry the rebuilt name.
                            ri.ID = rsr.RadioID;
                            xcmp.SendXcmpRadioStatusRequest(StatusCondition.SerialNumber, ri.DeviceName);
                            break;
                        case StatusCondition.SerialNumber:
                            ri.SerialNumber = rsr.SerialNumber;
                            localState = LocalState.RadioFWVersion;
                            xcmp.SendVerInfoRequest(VerInfoDeviceType.RadioAppFirmware, 0, null);
                            break;
                        case StatusCondition.OptionBoard:
                            break;
                        case StatusCondition.txFreqOffsetStatus:
                            break;
                        case StatusCondition.current_channel:
                            break;
                        case StatusCondition.current_zone:
                            break;
                        case StatusCondition.softpot:
                            break;
                        case StatusCondition.rxfreqoffset4linetune:
                            break;
                        case StatusCondition.rxfreqoffsetenabled:
                            break;
                        default: break;
                    }
                }
                else if (message is XcmpVersionInfoReply)
                {
                    switch (localState)
                    {
                        case LocalState.RadioFWVersion:
                            ProcessXcmpVerInfoReply(message, out radioFwVer);
                            // Zero means no GOB was found in the sysmap, so the chain ends here
                            // with a disconnect.
                            if (gobAddress != 0)
                            {
                                localState = LocalState.GOBHWVersion;
                                xcmp.SendVerInfoRequest(VerInfoDeviceType.GOB, gobAddress, null); // Send a request for GOB HW Version
                            }
                            else
                            {
                                if (xcmp.IsXCMPConnected())
                                {
                                    xcmp.Disconnect();
                                }
                            }
                            break;
                        case LocalState.GOBHWVersion:
                            ProcessXcmpVerInfoReply(message, out gobHWVer);
                            localState = LocalState.GOBFWVersion;
                            xcmp.SendVerInfoRequest(VerInfoDeviceType.GobApp, gobAddress, null); // Send a request for GOB Version
                            break;
                        case LocalState.GOBFWVersion:
                            ProcessXcmpVerInfoReply(message, out gobFWVer);
                            // Opens a data session to the GOB. ProcessXcmpDataReply handles its
                            // reply and answers with the identification broadcast.
                            xcmp.SendXcmpDataRequest(DataTransferFunction.Connection, DataProtocol.Sharp, 0, gobAddress, null);
                            break;
                        default:
                            break;
                    }
                }
                else if (message is XcmpDataReply)
                {
                    ProcessXcmpDataReply(message, xcmp, gobAddress, null);
                }
                else if (message is XcmpDataBroadcast)
                {
                    XcmpDataBroadcast db = (XcmpDataBroadcast)message;
                    // A payload byte 0 of 0x08 marks a boot reason. A byte 1 of 0x01 selects the
                    // GOB boot loader; any other value selects the third-party application.
                    if (db.DataPayload.PayloadLength > 0)
                    {
                        if (db.DataPayload.Payload[0] == 0x08)  // Boot reason
                        {
                            if (db.DataPayload.Payload[1] == 0x01)
                            {
                                activeApp = StartVectorAddress.GobBootLoader;
                            }
                            else
                            {
                                activeApp = StartVectorAddress.ThirdParty;
                            }
                        }
                    }
                    // Ends the broadcast's data session whatever the payload held. The DataEnd
                    // reply then reaches ProcessXcmpDataReply, which disconnects.
                    xcmp.SendXcmpDataRequest(DataTransferFunction.DataEnd, DataProtocol.Broadcast, db.DataPayload.SessionID, gobAddress, null);
                }
                else if (message is XcmpDevInitStatus)
                {
                    XcmpDevInitStatus deviceStatusInfoReply = (XcmpDevInitStatus)message;
                    try
                    {
                        // A standby-mode value of 0 is taken as a mobile radio and anything else
                        // as portable. If the attribute can't be read, the exception is ignored
                        // and Type keeps its value.
                        Byte deviceType = deviceStatusInfoReply.DeviceStatusInfo.GetDeviceDecriptorValue(XcmpDeviceAttribute.StandbyMode);
                        if (deviceType == 0)
                        {
                            ri.Type = RadioType.MOBILE;
                        }
                        else
                        {
                            ri.Type = RadioType.PORTABLE;
                        }
                    }
                    catch 
                    {
                    }
                }
            };
            xcmp.OnSysMapBroadcast += delegate(SysmapDevice[] connectedDevices)
            {
                ri.SysmapArray = connectedDevices;
                // The GOB address found here is the one the version-reply handler tests against
                // zero.
                gobAddress = GetGobAddress(connectedDevices);
            };

            XCMPConnect(xcmp, ri.LocalIPAddress.ToString(), port);
            ri.GOBActiveApp = activeApp;
            // Null or empty results, from a failed reply or a session that never got that far,
            // become "Can not be read".
            ri.RadioFwVer = String.IsNullOrEmpty(radioFwVer) ? "Can not be read" : radioFwVer;
            ri.GobFWVer = String.IsNullOrEmpty(gobFWVer) ? "Can not be read" : gobFWVer;
            ri.GobHWVer = String.IsNullOrEmpty(gobHWVer) ? "Can not be read" : gobHWVer;
        }
        /// <summary>
        /// Which version request is waiting for its reply; None until the serial number has been
        /// read.
        /// </summary>
        private enum LocalState : byte
        {
            None = 0,
            RadioFWVersion = 1,
            GOBHWVersion = 2,
            GOBFWVersion = 3,
        }

        /// <summary>
        /// Gives the version text only for a Normal result and null otherwise. Callers pass only
        /// XcmpVersionInfoReply messages, since the cast throws for any other type.
        /// </summary>
        private void ProcessXcmpVerInfoReply(XcmpMessage message, out string value)
        {
            XcmpVersionInfoReply vir = (XcmpVersionInfoReply)message;
            if (vir.Result == ResultCodes.Normal)
            {
                value = vir.Value;
            }
            else
            {
                value = null;
            }
        }

        /// <summary>
        /// The XcmpDataReply contains the ACK status of the request. If a connection request was
        /// accepted, the identification broadcast is sent; on data end the connection is closed.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="xcmp"></param>
        /// <param name="destinationAddress"></param>
        /// <param name="state"></param>
        private void ProcessXcmpDataReply(XcmpMessage message, IXcmp xcmp, UInt16 destinationAddress, object state)
        {
            // A Connection reply with a non-Normal result sends nothing, so the session stays open
            // until XCMPConnect disconnects it.
            XcmpDataReply dr = (XcmpDataReply)message;
            if (dr.Function == DataTransferFunction.Connection)
            {
                if (dr.Result == ResultCodes.Normal)
                {
                    xcmp.SendXcmpDataBroadcast(DataSessionState.SessionInProgress,     // Relates to how far along our send process we are
                        dr.SessionID,       // Session ID of the data session
                        GobFlashMessageType.Identification,     // Message type contains the Type identifier, ie what portion of the send protocol we are
                        destinationAddress,             // Destination address is the GOB
                        BitConverter.GetBytes(0),        // 4 bytes of data payload. We always send 0 for the Connection Message
                        null);        // No send status callback
                }
            }
            if (dr.Function == DataTransferFunction.DataEnd)
            {
                if (xcmp.IsXCMPConnected())
                {
                    xcmp.Disconnect();
                }
            }
        }

        /// <summary>
        /// Queries the USB (and optionally Bluetooth PAN) devices of the radios.
        /// </summary>
        /// <param name="DriverInfo">query driver path and inf info</param>
        /// <param name="BluetoothPan">also query Bluetooth PAN devices</param>
        /// <returns>List of devices with different query conditions</returns>
        private Dictionary<string, RadioInfo> GetUsbInfo(Boolean DriverInfo, Boolean BluetoothPan)
        {
            Dictionary<string, RadioInfo> radios = new Dictionary<string, RadioInfo>();
            string driverPath = String.Empty;
            string driverInfName;

            string queryString;
            // WQL LIKE treats [_] as a literal underscore and [0-7] as one digit in that range, so
            // product IDs 1020 to 1027 under the given vendor ID match.
            queryString = @"SELECT PNPDeviceID, Name, Service FROM Win32_PnPEntity WHERE PNPDeviceID LIKE '%VID[_]0CAD&PID[_]102[0-7]%'";   // Query for radio USB devices
            if (BluetoothPan)
                queryString += @" OR Service = 'BthPan'"; // Query for Bluetooth PAN

            ManagementObjectSearcher query = new ManagementObjectSearcher(queryString);
            RadioInfo deviceInfo = null;
            foreach (ManagementObject devs in query.Get())
            {
                // Get all new devices instance pnpDeviceId = DEVPKEY_Device_InstanceId
                deviceInfo = new RadioInfo();
                // DriverPath and InfName must start empty because the driver queries below append
                // to them.
                deviceInfo.InfName = deviceInfo.DriverPath = deviceInfo.Service = deviceInfo.DeviceName = deviceInfo.PnpDeviceID = string.Empty;
                deviceInfo.PnpDeviceID = devs["PNPDeviceID"] != null ? devs["PNPDeviceID"].ToString() : string.Empty;
                deviceInfo.DeviceName = devs["Name"] != null ? devs["Name"].ToString() : string.Empty;
                deviceInfo.Service = devs["Service"] != null ? devs["Service"].ToString() : string.Empty;
                deviceInfo.Type = RadioType.UNKNOWN; // We do not know if this is a mobile or portable radio at this point in time

                driverInfName = deviceInfo.PnpDeviceID; // Default the driver inf name to the device ID
                // Takes the four characters after "PID_", e.g. "...&PID_1023\..." gives "1023".
                // With no "PID_" in the ID, as for a Bluetooth PAN device, IndexOf returns -1 and
                // the window starts at index 3. An ID shorter than seven characters then throws
                // ArgumentOutOfRangeException.
                driverInfName = driverInfName.Substring(driverInfName.IndexOf("PID_") + 4, 4);

                // Runs only when driver details are requested, and GetRadioInfo passes false. Each
                // matching driver's path is appended, so several matches are joined without a
                // separator.
                if (DriverInfo)
                {
                    queryString = "SELECT PathName FROM Win32_SystemDriver WHERE Name='" + EscapeWql(deviceInfo.Service) + "'";
                    query = new ManagementObjectSearcher(queryString);
                    foreach (ManagementObject driver in query.Get())
                    {
                        deviceInfo.DriverPath += driver["PathName"];
                    }
                }

                if (DriverInfo)
                {
                    // Same appending rule, for the INF names of signed drivers whose friendly name
                    // equals the PnP name.
                    queryString = "SELECT InfName FROM Win32_PnPSignedDriver WHERE FriendlyName='" + EscapeWql(deviceInfo.DeviceName) + "'";
                    query = new ManagementObjectSearcher(queryString);
                    foreach (ManagementObject driver in query.Get())
                    {
                        deviceInfo.InfName += driver["InfName"];
                    }
                }
                // always add radioinfo of the matching usb vid pid into radios; a second device of
                // the same name takes the place of the first
                radios[deviceInfo.DeviceName.ToUpper()] = deviceInfo;
            }

            return radios;
        }

        /// <summary>
        /// Fits a value inside a single-quoted WQL string. Backslashes are doubled first, so the
        /// backslash added before each quote is not doubled too; e.g. a'b\c becomes a\'b\\c. Null
        /// gives an empty string.
        /// </summary>
        private static string EscapeWql(string value)
        {
            return value == null ? string.Empty : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// address must not be null: the LocalIPAddress setter ignores null, and GetRadioXcmpInfo
        /// then calls ToString on it. The network IDs are set after the query, so DeviceName keeps
        /// the form the ID setter built with the constructor's network ID 12; the CaiNetworkID
        /// setter rebuilds only CaiIPAddress.
        /// </summary>
        public RadioInfo GetRadioInfo(IPAddress address, byte caiNetID, byte caiGroupNetID)
        {
            RadioInfo ri = new RadioInfo();
            ri.LocalIPAddress = address;
            GetRadioXcmpInfo(ri, XnlPort);
            ri.CaiNetworkID = caiNetID;
            ri.CaiGroupNetworkID = caiGroupNetID;
            return ri;
        }
    }
}
