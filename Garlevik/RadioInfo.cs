/*
 * Holds what is known about one radio: WMI device and driver details, network addresses, values
 * read over XCMP, CAI network settings and location. Setting ID or CaiNetworkID recomputes
 * CaiIPAddress through Util.GetIPAddress, and setting ID also rebuilds DeviceName, so the order of
 * these assignments decides the final name. Equality and ordering use only ID and CaiNetworkID.
 * ReadXml and WriteXml persist a subset of the properties as attributes of one element.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using Garlevik;

using System.Runtime.CompilerServices;
using System.Net;
using Garlevik.Xnl.Messages;

namespace Garlevik
{
    /// <summary>
    /// Because the class implements IXmlSerializable, XmlSerializer calls ReadXml and WriteXml, so
    /// the XmlIgnore marks below do not decide what is stored.
    /// </summary>
    [Serializable]
    [XmlRoot("Radios")]
    public class RadioInfo : IEquatable<RadioInfo>, IComparable, IXmlSerializable
    {
        #region Attributes

        #region PropertyVariables
        [XmlIgnore]
        private String PNPDeviceID;
        [XmlIgnore]
        private String DEVICE_NAME;
        [XmlIgnore]
        private String SERVICE;
        [XmlIgnore]
        private String DRIVER_PATH;
        [XmlIgnore]
        private String INF_NAME;
        [XmlIgnore]
        private IPAddress _localIPAddress;
        [XmlIgnore]
        private IPAddress peripheralIPAddress;
        [XmlIgnore]
        private RadioType TYPE;
        [XmlIgnore]
        private bool routeAdded;
        [XmlIgnore]
        private String serialNumber;
        [XmlIgnore]
        private String radioFwVer;
        [XmlIgnore]
        private String gobFWVer;
        [XmlIgnore]
        private String gobHWVer;
        [XmlIgnore]
        private StartVectorAddress gobActiveApp;
        [XmlIgnore]
        private SysmapDevice[] sysmapArray;

        [XmlIgnore]
        private int _id;
        [XmlIgnore]
        private IPAddress _caiIPAddress;
        [XmlIgnore]
        private byte _caiNetworkID;
        [XmlIgnore]
        private byte caiGroupNetworkID;

        // Location attributes
        [XmlIgnore]
        private double longitude;
        [XmlIgnore]
        private double latitude;
        [XmlIgnore]
        private double levelOfConfidence;
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// CaiNetworkID is set while ID is still 0, so CaiIPAddress starts as Util.GetIPAddress(12,
        /// 0). The name "Unknown" lasts only until ID is next assigned, because network ID 12 makes
        /// the ID setter rebuild it as "address / ID".
        /// </summary>
        public RadioInfo()
        {
            this.CaiNetworkID = 12;
            this.CaiGroupNetworkID = 225;
            this.DeviceName = "Unknown";
            this.RouteAdded = false;
            this.Type = RadioType.UNKNOWN;
            this.Service = "Unknown";
        }

        /// <summary>
        /// ID is assigned while the network ID is still 0, giving a null CaiIPAddress and a name of
        /// just the ID. The network ID then fills CaiIPAddress, and the name is rebuilt from it.
        /// With netID 0 and id 5 the address stays null, which concatenates as empty, so DeviceName
        /// becomes " / 5".
        /// </summary>
        public RadioInfo(int id, byte netID, byte grpNetID, String name)
        {
            // loads all fields
            this.ID = id;
            this.CaiNetworkID = netID;
            this.CaiGroupNetworkID = grpNetID;
            this.DeviceName = this.CaiIPAddress + " / " + this.ID; // CaiIPAddress set by setter.
            this.PnpDeviceID = String.Empty;
            this.Service = String.Empty;
            this.DriverPath = String.Empty;
            this.InfName = String.Empty;
            this.Type = RadioType.UNKNOWN;
        }

        #endregion

        #region Get/Set
        /// <summary>
        /// PNP device ID that was captured.
        /// </summary>
        [XmlIgnore]
        public String PnpDeviceID
        {
            get { return this.PNPDeviceID; }
            set { this.PNPDeviceID = value; }
        }
        [XmlIgnore]
        public String DeviceName
        {
            get { return this.DEVICE_NAME; }
            set { this.DEVICE_NAME = value; }
        }
        [XmlIgnore]
        public String Service
        {
            get { return this.SERVICE; }
            set { this.SERVICE = value; }
        }
        [XmlIgnore]
        public String DriverPath
        {
            get { return this.DRIVER_PATH; }
            set { this.DRIVER_PATH = value; }
        }
        [XmlIgnore]
        public String InfName
        {
            get { return this.INF_NAME; }
            set { this.INF_NAME = value; }
        }

        /// <summary>
        /// True only while ID is 0, the value a RadioInfo holds until an ID is assigned or read
        /// from the radio.
        /// </summary>
        public bool AllowEdit { get { return ID == 0; } }

        /// <summary>
        /// The local IP address. A null value is ignored.
        /// </summary>
        public IPAddress LocalIPAddress
        {
            // Once set, the address can't be cleared through this property.
            set { 
                if (value != null)
                {
                    this._localIPAddress = value;
                }
            }
            get { return _localIPAddress; }
        }

        [XmlIgnore]
        public IPAddress PeripheralIPAddress
        {
            set { this.peripheralIPAddress = value; }
            get { return peripheralIPAddress; }
        }

        /// <summary>
        /// Radio type. -1 - unknown, 0 - portable radio, 1 - mobile radio, 2 - repeater, 3 - MNIS
        /// </summary>
        [XmlIgnore]
        public RadioType Type
        {
            set { this.TYPE = value; }
            get { return this.TYPE; }
        }

        /// <summary>
        /// Route Added
        /// </summary>
        [XmlIgnore]
        public bool RouteAdded
        {
            set { this.routeAdded = value; }
            get { return this.routeAdded; }
        }

        /// <summary>
        /// SerialNumber
        /// </summary>
        [XmlIgnore]
        public String SerialNumber
        {
            set { this.serialNumber = value; }
            get { return this.serialNumber; }
        }

        /// <summary>
        /// Radio firmware version
        /// </summary>
        [XmlIgnore]
        public String RadioFwVer
        {
            set { this.radioFwVer = value; }
            get { return this.radioFwVer; }
        }

        /// <summary>
        /// GOB firmware version.
        /// </summary>
        [XmlIgnore]
        public String GobFWVer
        {
            set { this.gobFWVer = value; }
            get { return this.gobFWVer; }
        }

        /// <summary>
        /// GOB hardware version.
        /// </summary>
        [XmlIgnore]
        public String GobHWVer
        {
            set { this.gobHWVer = value; }
            get { return this.gobHWVer; }
        }

        /// <summary>
        /// Active GOB app on load
        /// </summary>
        [XmlIgnore]
        public StartVectorAddress GOBActiveApp
        {
            set { this.gobActiveApp = value; }
            get { return this.gobActiveApp; }
        }

        [XmlIgnore]
        public SysmapDevice[] SysmapArray
        {
            set { this.sysmapArray = value; }
            get { return this.sysmapArray; }
        }

        [XmlIgnore]
        public int ID
        {
            get
            {
                return _id;
            }
            // Rebuilds CaiIPAddress and DeviceName from the current network ID. With network ID 12
            // and ID 5, the name is the Util.GetIPAddress(12, 5) text plus " / 5"; with network ID
            // 0 the name is just "5" and CaiIPAddress is null.
            set
            {
                _id = value;
                if (_caiNetworkID != 0)
                {
                    _caiIPAddress = Util.GetIPAddress(_caiNetworkID, _id);
                    DeviceName = _caiIPAddress + " / " + _id;
                }
                else
                {
                    _caiIPAddress = null;
                    DeviceName = _id.ToString();
                }
            }
        }

        /// <summary>
        /// The CAI peer-to-peer address of the radio, this may be different to the peripheral and local addresses.
        /// </summary>
        [XmlIgnore]
        public IPAddress CaiIPAddress
        {
            get
            {
                return _caiIPAddress;
            }
            // A value set here lasts only until ID or CaiNetworkID is next assigned, since both
            // recompute it.
            set
            {
                _caiIPAddress = value;
            }
        }

        [XmlIgnore]
        public byte CaiNetworkID
        {
            get
            {
                return _caiNetworkID;
            }
            // Recomputes CaiIPAddress from the new network ID and the current ID, but leaves
            // DeviceName as it was.
            set
            {
                _caiNetworkID = value;
                if (_caiNetworkID != 0)
                {
                    _caiIPAddress = Util.GetIPAddress(value, ID);
                }
                else
                {
                    _caiIPAddress = null;
                }
            }
        }

        [XmlIgnore]
        public byte CaiGroupNetworkID
        {
            get { return caiGroupNetworkID; }
            set { caiGroupNetworkID = value; }
        }

        // Location properties
        [XmlIgnore]
        public double Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }

        [XmlIgnore]
        public double Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }

        [XmlIgnore]
        public double LevelOfConfidence
        {
            get { return levelOfConfidence; }
            set { levelOfConfidence = value; }
        }
        #endregion

        #region Methods
        public void UpdateRadioData(int id, byte netID, byte grpID, String name)
        {
            // enhance the interface to update radio settings for current instance
            this.ID = id;
            this.CaiNetworkID = netID;
            this.CaiGroupNetworkID = grpID;
            name = Type == RadioType.UNKNOWN ? this.CaiIPAddress.ToString() : this.LocalIPAddress.ToString();
            this.DeviceName = name + " / " + this.ID; // CaiIPAddress set by setter.
        }

        /// <summary>
        /// obj must be a RadioInfo, or the cast throws. Order is by ID, then by CaiNetworkID; e.g.
        /// (ID 5, net 12) sorts before (ID 7, net 1), and equal pairs give 0.
        /// </summary>
        public int CompareTo(Object obj)
        {
            RadioInfo ri = (RadioInfo)obj;
            return (Equals(ri) == true ? 0 : (ID != ri.ID ? ID.CompareTo(ri.ID) : CaiNetworkID.CompareTo(ri.CaiNetworkID)));
        }

        /// <summary>
        /// Entries with the same ID and network ID are equal even if names, addresses or group IDs
        /// differ; a null argument throws.
        /// </summary>
        public bool Equals(RadioInfo ri)
        {
            return this.ID.Equals(ri.ID) && this.CaiNetworkID.Equals(ri.CaiNetworkID);
        }

        public XmlSchema GetSchema()
        {
            // Null is the value IXmlSerializable expects from this method.
            return null;
        }

        /// <summary>
        /// A missing attribute reads as null, which Convert turns into 0 or false; a missing Type
        /// therefore reads as 0, PORTABLE.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {

            PnpDeviceID = reader["PnpDeviceID"];
            Service = reader["Service"];
            DriverPath = reader["DriverPath"];
            InfName = reader["InfName"];
            LocalIPAddress = ReadIpAddress(reader["LocalIPAddress"]);
            PeripheralIPAddress = ReadIpAddress(reader["PeripheralIPAddress"]);
            CaiIPAddress = ReadIpAddress(reader["CaiIPAddress"]);
            Type = (RadioType)Convert.ToInt32(reader["Type"]);
            RouteAdded = Convert.ToBoolean(reader["RouteAdded"]);
            // Setting ID rebuilds DeviceName and CaiIPAddress, so the CaiIPAddress attribute read
            // above is replaced. CaiNetworkID is still the value the constructor gave it at this
            // point, and the next line then rebuilds CaiIPAddress again from the stored network
            // ID. The saved DeviceName is read last, so neither replaces it.
            ID = Convert.ToInt32(reader["ID"]);
            CaiNetworkID = Convert.ToByte(reader["CaiNetworkID"]);
            CaiGroupNetworkID = Convert.ToByte(reader["CaiGroupNetworkID"]);
            DeviceName = reader["DeviceName"] ?? DeviceName;
            // Moves the reader past the element whose attributes were read, so the caller
            // continues at the next node.
            reader.Read();
        }

        private IPAddress ReadIpAddress(String ipstr)
        {
            uint ipUInt;
            if(UInt32.TryParse(ipstr, out ipUInt))
                return ipUInt != 0 ? new IPAddress(ToByteArray(ipUInt)) : null;
            else if (Util.ValidIP(ipstr))
                return IPAddress.Parse(ipstr);
            else
                return null;
        }

        /// <summary>
        /// Writes addresses as dotted text with empty strings for null, Type as its integer and
        /// RouteAdded as True or False, all forms ReadXml reads back. Serial number, versions,
        /// sysmap and location are not written, so they are lost on a round trip.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("PnpDeviceID", PnpDeviceID);
            writer.WriteAttributeString("DeviceName", DeviceName);
            writer.WriteAttributeString("Service", Service);
            writer.WriteAttributeString("DriverPath", DriverPath);
            writer.WriteAttributeString("InfName", InfName);
            String ipstr = LocalIPAddress != null ? LocalIPAddress.ToString() : "";
            writer.WriteAttributeString("LocalIPAddress", ipstr);
            ipstr = PeripheralIPAddress != null ? PeripheralIPAddress.ToString() : "";
            writer.WriteAttributeString("PeripheralIPAddress", ipstr);
            ipstr = CaiIPAddress != null ? CaiIPAddress.ToString() : "";
            writer.WriteAttributeString("CaiIPAddress", ipstr);
            writer.WriteAttributeString("Type", ((int)Type).ToString());
            writer.WriteAttributeString("RouteAdded", RouteAdded.ToString());
            writer.WriteAttributeString("ID", ID.ToString());
            writer.WriteAttributeString("CaiNetworkID", CaiNetworkID.ToString());
            writer.WriteAttributeString("CaiGroupNetworkID", CaiGroupNetworkID.ToString());
        }
        #endregion

        #region private methods
        /// <summary>
        /// Packs four address bytes with bytes[0] as the lowest byte; the inverse of ToByteArray.
        /// </summary>
        private uint ToUInt(byte[] bytes)
        {
            return (uint)bytes[3] << 24 | 
                ((uint)bytes[2] << 16) |
                ((uint)bytes[1] << 8) |
                (uint)bytes[0];
        }

        /// <summary>
        /// The lowest byte of ip becomes the first address byte, e.g. 0x0100A8C0 gives {192, 168,
        /// 0, 1}.
        /// </summary>
        private byte[] ToByteArray(uint ip)
        {
            return new byte[4] { (byte)(ip), (byte)((ip >> 8)), (byte)((ip >> 16)), (byte)((ip >> 24)) };
        }
        #endregion
    }

    /// <summary>
    /// Each mixed-case member is an alias holding the same value as its upper-case counterpart, so
    /// the two compare equal. WriteXml stores the number, so the spelling never reaches the file.
    /// </summary>
    public enum RadioType
    {
        UNKNOWN = -1,
        PORTABLE = 0,
        MOBILE = 1,
        REPEATER = 2,
        MNIS = 3,
        BridgeSIU = 4,
        PortableCIB = 5,
        Pager = 6,
        Unknown = UNKNOWN,
        Portable = PORTABLE,
        Mobile = MOBILE,
        Repeater = REPEATER,
    }

    /// <summary>
    /// Set by GetRadioXcmpInfo from a boot-reason broadcast; Unknown when none arrives.
    /// </summary>
    public enum StartVectorAddress : uint
    {
        Unknown = 0x00000000,
        GobBootLoader = 0x80000000,
        ThirdParty = 0x80010000,
    }
}
