// Example host: plays the HMI editor's part. It registers the settings given on its command line as
// the host's settings for driver 0, loads the driver, prints its names and summaries, and shows the
// control of the group in a window.
// Usage: Host <group> [model] [device type] [address] [[section,key]=value ...]
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Driver = BradeVel.Drivers.DORROZO_MODS.DriverProperty;

static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		Hashtable settings = new Hashtable();
		List<string> words = new List<string>();
		foreach (string arg in args)
		{
			int pos = arg.IndexOf("]=");
			if (arg.StartsWith("[") && pos > 0)
				settings[arg.Substring(0, pos + 1)] = arg.Substring(pos + 2);
			else
				words.Add(arg);
		}
		BradeVel.BaseClasses.EditDriver.DriverProperty.Settings[0] = settings;

		string group = words.Count > 0 ? words[0] : "";
		ushort model = words.Count > 1 ? ushort.Parse(words[1]) : (ushort)0;
		string type = words.Count > 2 ? words[2] : "";
		string address = words.Count > 3 ? words[3] : "";

		Driver driver = new Driver();
		Console.WriteLine("Name: {0}", driver.GetPropertyName(0));
		Console.WriteLine("Maker: {0}", driver.GetPropertyMakerName(0));
		Console.WriteLine("[sio,summary]: {0}", driver.GetPropertySummary(0, "[sio,summary]"));
		Console.WriteLine("[node,summary]: {0}", driver.GetPropertySummary(0, "[node,summary]"));

		Control control = driver.NewGUI(0, group) as Control;
		if (control == null)
		{
			Console.WriteLine("Unknown group: {0}", group);
			return;
		}
		DeviceControl panel = control as DeviceControl;
		if (panel != null)
		{
			panel.ControlInitialize(group, model, address);
			panel.ControlGet("ComboDeviceType").Text = type;
			panel.ControlGet("EditAddress").Text = address;
		}
		Form form = new Form { Text = group, Width = 320, Height = 100 };
		form.Controls.Add(control);
		Application.Run(form);
	}
}
