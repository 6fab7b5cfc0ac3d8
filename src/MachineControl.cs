using System;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.DORROZO_MODS
{
	/// <summary>
	/// Node panel of the DORROZO_MODS driver. Its summary is the station that the host holds for
	/// the driver, such as "Station 3".
	/// </summary>
	public class MachineControl : DriverControl
	{
		public override String GetSummary()
		{
			return String.Format("Station {0}", DriverAPIs["[node,station]"]);
		}
	}
}
