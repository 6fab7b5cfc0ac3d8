using System;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.DORROZO_MODS
{
	/// <summary>
	/// Port panel of the DORROZO_MODS driver. Its summary is the serial setting that the host holds
	/// for the driver, such as "19200,8,E,1".
	/// </summary>
	public class PortControl : DriverControl
	{
		public override String GetSummary()
		{
			return String.Format("{0},{1},{2},{3}",
				DriverAPIs["[sio,baudrate]"],
				DriverAPIs["[sio,databits]"],
				DriverAPIs["[sio,parity]"],
				DriverAPIs["[sio,stopbits]"]);
		}
	}
}
