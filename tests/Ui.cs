using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using BradeVel.Drivers.DORROZO_MODS;
using Driver = BradeVel.Drivers.DORROZO_MODS.DriverProperty;

/// Shows the driver's panel as the host does, and answers the modal windows that a click opens.
static class Ui
{
	public static DeviceControl Panel(Form host, string group, ushort model, string type, string address)
	{
		DeviceControl panel = (DeviceControl)new Driver().NewGUI(0, group);
		panel.ControlInitialize(group, model, address);
		panel.m_ComboDeviceType.Text = type;
		panel.m_EditAddress.Text = address;
		host.Controls.Add(panel);
		host.Show();
		return panel;
	}

	/// The device type and address that the panel shown in host holds.
	public static string Shown(Form host)
	{
		DeviceControl panel = (DeviceControl)host.Controls[0];
		return panel.m_ComboDeviceType.Text + " " + panel.m_EditAddress.Text;
	}

	public static T Get<T>(Control parent, string name) where T : Control
	{
		return (T)parent.Controls[name];
	}

	/// Runs click. A signal list it opens is handed to onList, then closed if still open; any other
	/// modal window that it opens is closed. Gives "SignalName" or the title of each, in order, and
	/// throws what onList threw.
	public static List<string> Modal(Action click, Action<Form> onList = null)
	{
		List<string> seen = new List<string>();
		HashSet<Form> done = new HashSet<Form>(Application.OpenForms.Cast<Form>());
		ExceptionDispatchInfo failure = null;
		Timer timer = new Timer { Interval = 50 };
		timer.Tick += delegate
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && done.Add(f)).ToList())
			{
				if (form is SignalName)
				{
					seen.Add("SignalName");
					try
					{
						if (onList != null)
							onList(form);
					}
					catch (Exception e)
					{
						failure = ExceptionDispatchInfo.Capture(e);
					}
				}
				else
					seen.Add(form.Text);
				if (!form.IsDisposed && form.Visible)
					form.Close();
			}
		};
		timer.Start();
		try
		{
			click();
		}
		finally
		{
			timer.Dispose();
		}
		if (failure != null)
			failure.Throw();
		return seen;
	}
}
