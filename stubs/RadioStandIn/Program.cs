// Stand-in for a two-way radio and its radio network (a device, not rebuilt here): it plays one
// radio on its XNL/XCMP control link (XnlRadio.cs) and, for the remote radios it is given, their
// text messages, ARS answers and a DDMS presence server (RadioNetwork.cs). Every value comes from
// the options below; it prints what it receives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace RadioStandIn
{
    public class Options
    {
        /// <summary>The radio side's address: the XNL listener and the DDMS server bind here.</summary>
        public string Address = "192.168.10.1";
        public int XnlPort = 8002;
        public string AuthKey = "";
        public string Delta = "";
        public int RadioId;
        public string Serial = "";
        public string Firmware = "";
        public bool OptionBoard;
        public string GobHardware = "";
        public string GobFirmware = "";
        /// <summary>The StandbyMode descriptor in DevInitStatus: 0 mobile, anything else portable.</summary>
        public byte StandbyMode;
        /// <summary>Byte 1 of the boot-reason broadcast: 1 the bootloader runs, else the application.</summary>
        public byte BootReason;

        /// <summary>The CAI network of the remote radios, and their IDs.</summary>
        public byte Network = 12;
        public List<int> RemoteIds = new List<int>();
        /// <summary>Remote radios that the DDMS server reports as absent.</summary>
        public List<int> AbsentIds = new List<int>();
        public int TmsPort = 4007;
        public int ArsPort = 4005;
        public byte GroupNetwork = 225;
        public List<int> Groups = new List<int>();
        /// <summary>0: no DDMS server.</summary>
        public int DdmsPort;

        public static Options Parse(string[] args)
        {
            Options o = new Options();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i])
                {
                    case "--address": o.Address = v; break;
                    case "--xnl-port": o.XnlPort = int.Parse(v); break;
                    case "--auth-key": o.AuthKey = v; break;
                    case "--delta": o.Delta = v; break;
                    case "--radio-id": o.RadioId = int.Parse(v); break;
                    case "--serial": o.Serial = v; break;
                    case "--firmware": o.Firmware = v; break;
                    case "--option-board": o.OptionBoard = bool.Parse(v); break;
                    case "--gob-hardware": o.GobHardware = v; break;
                    case "--gob-firmware": o.GobFirmware = v; break;
                    case "--standby-mode": o.StandbyMode = byte.Parse(v); break;
                    case "--boot-reason": o.BootReason = byte.Parse(v); break;
                    case "--network": o.Network = byte.Parse(v); break;
                    case "--remote-ids": o.RemoteIds = Ids(v); break;
                    case "--absent-ids": o.AbsentIds = Ids(v); break;
                    case "--tms-port": o.TmsPort = int.Parse(v); break;
                    case "--ars-port": o.ArsPort = int.Parse(v); break;
                    case "--group-network": o.GroupNetwork = byte.Parse(v); break;
                    case "--groups": o.Groups = Ids(v); break;
                    case "--ddms-port": o.DdmsPort = int.Parse(v); break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            return o;
        }

        private static List<int> Ids(string list)
        {
            return list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            Options options = Options.Parse(args);
            new XnlRadio(options).Start();
            new RadioNetwork(options).Start();
            Console.WriteLine("radio stand-in ready on " + options.Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
