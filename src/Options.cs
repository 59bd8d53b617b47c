using System;

namespace ZOAD
{
	/// <summary>
	/// The program's settings for this run. They are not saved.
	/// </summary>
	public class Options
	{
        /// <summary>
        /// The channels that a network scan listens on: bit n is channel n. It starts as channels 11 to
        /// 26, the mask that the designer gives MyZApp.
        /// </summary>
        public int NetworkScanChannels = 0x07FFF800;
	}
}
