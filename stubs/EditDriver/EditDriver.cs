// Stand-in for the host editor's driver base library BradeVel.BaseClasses.EditDriver, which cannot
// be had. It holds only the members that the driver calls. The host program registers the settings
// that it holds for each driver in DriverProperty.Settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public interface IDriverControl
	{
	}

	public class DriverControl : UserControl, IDriverControl
	{
		public Hashtable	DriverAPIs	= new Hashtable();
		public String		Group		= "";

		public virtual String GetSummary()
		{
			return "";
		}
	}

	/// <summary>
	/// Device type combo, address box and separator button side by side.
	/// </summary>
	public class DeviceControl : DriverControl
	{
		public Hashtable	m_Tbl		= new Hashtable();

		private String		m_strDevice	= "";
		private String		m_strAddress	= "";

		public DeviceControl()
		{
			Controls.Add(new ComboBox { Name = "ComboDeviceType", Location = new Point(0, 0), Width = 60 });
			Controls.Add(new TextBox { Name = "EditAddress", Location = new Point(64, 0), Width = 80 });
			Controls.Add(new Button { Name = "BtnSep", Location = new Point(148, 0), Width = 24 });
		}

		public Control ControlGet(String strName)
		{
			return Controls[strName];
		}

		public void ControlShow(String strName, bool bVisible)
		{
			ControlGet(strName).Visible = bVisible;
		}

		public void SetSeparator(String strSep)
		{
			ControlGet("BtnSep").Text = strSep;
		}

		/// <summary>
		/// true takes device type and address from the controls; false puts them back and returns
		/// nonzero when there is no address.
		/// </summary>
		public int UpdateData(bool bSave)
		{
			if(bSave)
			{
				m_strDevice = ControlGet("ComboDeviceType").Text;
				m_strAddress = ControlGet("EditAddress").Text;
				return 0;
			}
			ControlGet("ComboDeviceType").Text = m_strDevice;
			ControlGet("EditAddress").Text = m_strAddress;
			return m_strAddress.Length == 0 ? 1 : 0;
		}

		public virtual void ControlInitialize(String strGroup, ushort usModel, String strAddress)
		{
		}
	}

	public class DriverProperty
	{
		/// The settings that the host holds, per DriverID, keyed like "[sio,baudrate]".
		public static Dictionary<UInt32, Hashtable> Settings = new Dictionary<UInt32, Hashtable>();

		public Hashtable DriverAPIs(UInt32 DriverID)
		{
			Hashtable tbl;
			return Settings.TryGetValue(DriverID, out tbl) ? tbl : new Hashtable();
		}

		public virtual IDriverControl NewGUI(UInt32 DriverID, String Group)
		{
			return null;
		}

		public virtual UInt32 InQuiry(UInt32 DriverID, String Key)
		{
			Object value = DriverAPIs(DriverID)[Key];
			return value == null ? 0 : Convert.ToUInt32(value);
		}

		public virtual Object GetPropertySummary(UInt32 DriverID, String strKey)
		{
			return null;
		}

		public virtual Object GetPropertyMakerName(UInt32 DriverID)
		{
			return null;
		}

		public virtual Object GetPropertyName(UInt32 DriverID)
		{
			return null;
		}
	}
}
