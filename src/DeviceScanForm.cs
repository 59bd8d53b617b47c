using System;

namespace ZOAD
{
	/// <summary>
	/// Modal window shown while MainForm scans the joined network for devices. It is the network scan
	/// window with its own message.
	/// </summary>
	public class DeviceScanForm : NetworkScanForm
	{
        public DeviceScanForm() : base("Scanning for devices...")
        {
        }
	}
}
