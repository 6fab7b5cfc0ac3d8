/*
 * Supplies the host with this driver's editing controls and display strings. NewGUI turns a group
 * string into a new configuration control bound to the driver's API object. GetPropertySummary
 * calls NewGUI to build a temporary control for a summary key and returns that control's summary.
 * The maker and driver names come from the assembly's "String" resource table.
 */
using System;
using BradeVel.BaseClasses.EditDriver;
using System.Resources;
using System.Reflection;

namespace BradeVel.Drivers.DORROZO_MODS
{
	public class DriverProperty :
		BradeVel.BaseClasses.EditDriver.DriverProperty
	{
		public DriverProperty()
		{
		}

		/// <summary>
		/// The three device groups all get a DeviceControl and differ only in the Group string
		/// assigned below. Any unrecognised group string produces no control.
		/// </summary>
		public override IDriverControl NewGUI(UInt32 DriverID, String Group)
		{
			IDriverControl pControl = null;

			if(Group == "guiportsio")
			{
				pControl = new PortControl();
			}
			else if(Group == "guimachinesio")
			{
				pControl = new MachineControl();
			}
			else if(Group == "guibitdevice")
			{
				pControl = new DeviceControl();
			}
			else if(Group == "guiworddevice")
			{
				pControl = new DeviceControl();
			}
			else if(Group == "guidsystemdevice")
			{
				pControl = new DeviceControl();
			}

			// With no control there is nothing to set up. Otherwise the control receives the API
			// object for this driver ID and its group name before the caller gets it.
			if(pControl == null)
			{
				return null;
			}
			(pControl as DriverControl).DriverAPIs = DriverAPIs(DriverID);
			(pControl as DriverControl).Group = Group;

			return pControl;
		}

		public override UInt32 InQuiry(UInt32 DriverID, String Key)
		{
			return base.InQuiry(DriverID, Key);
		}

		public override Object GetPropertySummary(UInt32 DriverID, String strKey)
		{
			DriverControl pControl = null;

			// "[node,summary]" maps to the machine control and "[sio,summary]" to the port
			// control. Each summary call builds a new control through NewGUI just to read its
			// summary, and any other key returns null.
			switch(strKey)
			{
				case "[node,summary]":
					pControl = NewGUI(DriverID, "guimachinesio") as DriverControl;
					break;
				case "[sio,summary]":
					pControl = NewGUI(DriverID, "guiportsio") as DriverControl;
					break;
				default:
					break;
			}

			if(pControl == null)
			{
				return null;
			}

			return pControl.GetSummary();
		}

		public override Object GetPropertyMakerName(UInt32 DriverID)
		{
			// The resource base name is built from the namespace, giving the same
			// "BradeVel.Drivers.DORROZO_MODS.String" table that Search_Click names literally.
			String str = String.Format("{0}.String", GetType().Namespace);
			ResourceManager rm = new ResourceManager(str, 
				Assembly.GetExecutingAssembly());

			return rm.GetString("MakerName");
		}

		public override Object GetPropertyName(UInt32 DriverID)
		{
			// Uses the same resource table as GetPropertyMakerName, read under the "Name" key. A
			// new ResourceManager is built on every call.
			String str = String.Format("{0}.String", GetType().Namespace);
			ResourceManager rm = new ResourceManager(str, 
				Assembly.GetExecutingAssembly());

			return rm.GetString("Name");
		}
	}
}
