// Stand-in for TI.ZAppLib and TI.ZPortLib, the library behind the ZigBee USB dongle (no package registry
// serves it) and the dongle itself. The dongle and what its radio hears are read from the text file named
// by the environment variable ZPORT, one item a line ('#' starts a comment):
//     port <ID, hex>
//     pan <channel 11 to 26> <PAN ID, hex>
//     node <PAN ID, hex> <IEEE address, hex> <network address, hex> <firmware version, hex, or ->
// Without that file there is no host port. Events are raised on a worker thread, never inside the call
// that starts the work. Only the types and members that the program uses are here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using TI.ZPortLib;

namespace TI.ZPortLib
{
    public class ZPort
    {
        private readonly object traceLock = new object();
        private string traceFile;

        internal ZPort(int id)
        {
            ID = id;
        }

        public int ID { get; }

        /// <summary>From now on each command carried out is appended as a line to the file name.</summary>
        public void TraceOn(string name, bool on)
        {
            traceFile = on ? Path.GetFullPath(name) : null;
        }

        internal void Trace(string command)
        {
            lock (traceLock)
            {
                if (traceFile != null)
                {
                    File.AppendAllText(traceFile, DateTime.Now.ToString("HH:mm:ss.fff") + " " + command + Environment.NewLine);
                }
            }
        }
    }
}

namespace TI.ZAppLib
{
    public class ZApp : Component
    {
        public delegate void PanFoundHandler(ZPort zport, Network.Pan pan);
        public delegate void PanScanCompleteHandler(ZPort zport, Network.PanColl pan_collection);
        public delegate void PanJoinCompleteHandler(ZPort zport, Network.Pan pan);
        public delegate void PanLeaveCompleteHandler(ZPort zport, Network.Pan pan);
        public delegate void NodeFoundHandler(ZPort zport, Network.Node node);
        public delegate void NodeScanCompleteHandler(ZPort zport);
        public delegate void StoreImageProgressHandler(ZPort zport, UpgradeMgr.CStatus status);
        public delegate void StoreImageCompleteHandler(ZPort zport, UpgradeMgr.CStatus status);
        public delegate void StoreImageAbortHandler(ZPort zport, UpgradeMgr.CStatus status);
        public delegate void ErrorHandler(ZPort zport, ZAPPLIB_ERROR error, object obj);

        public enum ZAPPLIB_ERROR { STORE_IMAGE_FAILED, STORE_IMAGE_TIMEOUT, NO_KNOWN_IMAGE, CMD_FAILED, CMD_TIMEOUT }

        // The managers raise the events through these fields.
        internal PanFoundHandler PanFound;
        internal PanScanCompleteHandler PanScanComplete;
        internal PanJoinCompleteHandler JoinComplete;
        internal PanLeaveCompleteHandler LeaveComplete;
        internal NodeFoundHandler NodeFound;
        internal NodeScanCompleteHandler NodeScanComplete;
        internal StoreImageProgressHandler StoreImageProgress;
        internal StoreImageCompleteHandler StoreImageComplete;
        internal StoreImageAbortHandler StoreImageAbort;
        internal ErrorHandler Error;

        public ZApp(IContainer container)
        {
            container.Add(this);
            Controller = new Controller(this, Environment.GetEnvironmentVariable("ZPORT"));
        }

        public event PanFoundHandler OnPanFound { add { PanFound += value; } remove { PanFound -= value; } }
        public event PanScanCompleteHandler OnPanScanComplete { add { PanScanComplete += value; } remove { PanScanComplete -= value; } }
        public event PanJoinCompleteHandler OnJoinComplete { add { JoinComplete += value; } remove { JoinComplete -= value; } }
        public event PanLeaveCompleteHandler OnLeaveComplete { add { LeaveComplete += value; } remove { LeaveComplete -= value; } }
        public event NodeFoundHandler OnNodeFound { add { NodeFound += value; } remove { NodeFound -= value; } }
        public event NodeScanCompleteHandler OnNodeScanComplete { add { NodeScanComplete += value; } remove { NodeScanComplete -= value; } }
        public event StoreImageProgressHandler OnStoreImageProgress { add { StoreImageProgress += value; } remove { StoreImageProgress -= value; } }
        public event StoreImageCompleteHandler OnStoreImageComplete { add { StoreImageComplete += value; } remove { StoreImageComplete -= value; } }
        public event StoreImageAbortHandler OnStoreImageAbort { add { StoreImageAbort += value; } remove { StoreImageAbort -= value; } }
        public event ErrorHandler OnError { add { Error += value; } remove { Error -= value; } }

        /// <summary>The channels that PanScan listens on: bit n is channel n.</summary>
        public int PanScanChannels { get; set; }

        public Controller Controller { get; }
    }

    public class Controller
    {
        internal Controller(ZApp zapp, string dongleFile)
        {
            ZApp = zapp;
            PanManager = new PanMgr(this);
            NodeManager = new NodeMgr(this);
            UpgradeManager = new UpgradeMgr(this);
            Network = new Network();
            if (dongleFile == null || !File.Exists(dongleFile))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(dongleFile))
            {
                string[] item = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (item.Length == 0)
                {
                    continue;
                }
                switch (item[0])
                {
                    case "port":
                        CurrentZPort = new ZPort(Convert.ToInt32(item[1], 16));
                        break;
                    case "pan":
                        Network.Heard.Add(new Network.Pan(int.Parse(item[1]), Convert.ToInt32(item[2], 16)));
                        break;
                    case "node":
                        Network.Nodes.Add(new Network.Node(Convert.ToInt32(item[1], 16), Convert.ToUInt64(item[2], 16),
                            Convert.ToInt32(item[3], 16), item[4] == "-" ? (int?)null : Convert.ToInt32(item[4], 16)));
                        break;
                }
            }
        }

        internal ZApp ZApp { get; }
        public ZPort CurrentZPort { get; }
        public PanMgr PanManager { get; }
        public NodeMgr NodeManager { get; }
        public UpgradeMgr UpgradeManager { get; }
        public Network Network { get; }

        /// <summary>Logs the command on the dongle's trace and carries out the work on a worker thread.</summary>
        internal void Run(string command, ThreadStart work)
        {
            CurrentZPort.Trace(command);
            new Thread(work) { IsBackground = true }.Start();
        }

        /// <summary>True for a node of the joined network.</summary>
        internal bool InCurrentPan(Network.Node node)
        {
            return Network.CurrentPan != null && node.PanID == Network.CurrentPan.ID;
        }
    }

    public class Network
    {
        // What the dongle's radio hears.
        internal readonly List<Pan> Heard = new List<Pan>();
        internal readonly List<Node> Nodes = new List<Node>();

        public Pan CurrentPan { get; internal set; }

        public class Pan
        {
            internal Pan(int channel, int id)
            {
                Channel = channel;
                ID = id;
            }

            public int Channel { get; }
            public int ID { get; }
        }

        public class PanColl : List<Pan>
        {
        }

        public class Node
        {
            internal Node(int panID, ulong longAddress, int shortAddress, int? version)
            {
                PanID = panID;
                Version = version;
                Attributes = new NodeAttributes { LongAddress = longAddress, ShortAddress = shortAddress };
            }

            internal int PanID { get; }
            // The firmware on the device; null when it is not OAD enabled.
            internal int? Version { get; }
            public NodeAttributes Attributes { get; }
        }

        public class NodeAttributes
        {
            public ulong LongAddress { get; internal set; }
            public int ShortAddress { get; internal set; }
            // What the host has read of the device's firmware; null when it is not OAD enabled.
            public int? FirmwareInfo { get; set; }
        }
    }

    public class PanMgr
    {
        // A short pause for each channel scanned, so the scan window is seen.
        private const int ChannelDwell = 40;
        private readonly Controller controller;

        internal PanMgr(Controller controller)
        {
            this.controller = controller;
        }

        public enum JOIN_TYPE { ASSOCIATION }

        public void PanScan()
        {
            ZApp zapp = controller.ZApp;
            int channels = zapp.PanScanChannels;
            controller.Run("PanScan 0x" + channels.ToString("X8"), delegate
            {
                Network.PanColl found = new Network.PanColl();
                for (int channel = 11; channel <= 26; channel++)
                {
                    Thread.Sleep(ChannelDwell);
                    if ((channels & (1 << channel)) == 0)
                    {
                        continue;
                    }
                    foreach (Network.Pan pan in controller.Network.Heard.FindAll(p => p.Channel == channel))
                    {
                        found.Add(pan);
                        zapp.PanFound?.Invoke(controller.CurrentZPort, pan);
                    }
                }
                zapp.PanScanComplete?.Invoke(controller.CurrentZPort, found);
            });
        }

        public void Join(Network.Pan pan, JOIN_TYPE type)
        {
            controller.Run("Join 0x" + pan.ID.ToString("X4"), delegate
            {
                controller.Network.CurrentPan = pan;
                controller.ZApp.JoinComplete?.Invoke(controller.CurrentZPort, pan);
            });
        }

        public void Leave(Network.Pan pan)
        {
            controller.Run("Leave 0x" + pan.ID.ToString("X4"), delegate
            {
                controller.Network.CurrentPan = null;
                controller.ZApp.LeaveComplete?.Invoke(controller.CurrentZPort, pan);
            });
        }
    }

    public class NodeMgr
    {
        private readonly Controller controller;

        internal NodeMgr(Controller controller)
        {
            this.controller = controller;
        }

        public void NodeScan()
        {
            controller.Run("NodeScan", delegate
            {
                foreach (Network.Node node in controller.Network.Nodes.FindAll(controller.InCurrentPan))
                {
                    Thread.Sleep(100);
                    controller.ZApp.NodeFound?.Invoke(controller.CurrentZPort, node);
                }
                controller.ZApp.NodeScanComplete?.Invoke(controller.CurrentZPort);
            });
        }
    }

    public class UpgradeMgr
    {
        private const int BlockSize = 64;
        // A short pause for each block sent, so the progress window is seen.
        private const int BlockTime = 10;
        private readonly Controller controller;
        private volatile bool abort;

        internal UpgradeMgr(Controller controller)
        {
            this.controller = controller;
        }

        public enum VERSION_TYPE { ON_CHIP }

        public class CStatus
        {
            public int Percentage { get; internal set; }
        }

        /// <summary>The device's firmware version, or null when it is not OAD enabled.</summary>
        public int? GetFirmwareInfo(Network.Node node, VERSION_TYPE type)
        {
            controller.CurrentZPort.Trace("GetFirmwareInfo 0x" + node.Attributes.ShortAddress.ToString("X4"));
            return node.Version;
        }

        public bool RestartDevice(Network.Node node, bool wait)
        {
            controller.CurrentZPort.Trace("RestartDevice 0x" + node.Attributes.ShortAddress.ToString("X4"));
            return node.Version != null && controller.InCurrentPan(node);
        }

        /// <summary>Sends the image to a device of the joined network. False when no transfer starts.</summary>
        public bool StoreImage(string file, Network.Node node)
        {
            return controller.InCurrentPan(node) && Send(file, node);
        }

        /// <summary>Sends the image to the dongle itself. False when no transfer starts.</summary>
        public bool StoreImage(string file, bool host)
        {
            return Send(file, null);
        }

        public void AbortStoreImage(Network.Node node)
        {
            AbortStoreImage();
        }

        public void AbortStoreImage()
        {
            controller.CurrentZPort.Trace("AbortStoreImage");
            abort = true;
        }

        private bool Send(string file, Network.Node node)
        {
            byte[] image;
            try
            {
                image = File.ReadAllBytes(file);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return false;
            }
            if (image.Length == 0)
            {
                return false;
            }
            abort = false;
            ZApp zapp = controller.ZApp;
            ZPort zport = controller.CurrentZPort;
            string target = node == null ? "dongle" : "0x" + node.Attributes.ShortAddress.ToString("X4");
            controller.Run("StoreImage " + Path.GetFileName(file) + " to " + target, delegate
            {
                CStatus status = new CStatus();
                for (int sent = 0; sent < image.Length; )
                {
                    Thread.Sleep(BlockTime);
                    if (abort)
                    {
                        zapp.StoreImageAbort?.Invoke(zport, status);
                        return;
                    }
                    if (node != null && node.Version == null)
                    {
                        // The device answers no block.
                        zapp.Error?.Invoke(zport, ZApp.ZAPPLIB_ERROR.STORE_IMAGE_FAILED, node);
                        return;
                    }
                    sent = Math.Min(sent + BlockSize, image.Length);
                    // Each event gets a status of its own: the handlers read it later on the UI thread.
                    status = new CStatus { Percentage = (int)((long)sent * 100 / image.Length) };
                    zapp.StoreImageProgress?.Invoke(zport, status);
                }
                zapp.StoreImageComplete?.Invoke(zport, status);
            });
            return true;
        }
    }
}
