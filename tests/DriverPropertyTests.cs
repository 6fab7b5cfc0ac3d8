/*
 * Checks the driver's property entry points against settings stored in the static host table:
 * which control each group gets, the summaries and numbers built from those settings, and the
 * fixed names. Each test writes its own driver ID (7, 8, 9), so entries don't collide. Parallel
 * runs are turned off for the whole assembly because the table is static and shared.
 */
using System.Collections;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.DORROZO_MODS;
using Xunit;
using Driver = BradeVel.Drivers.DORROZO_MODS.DriverProperty;
using Host = BradeVel.BaseClasses.EditDriver.DriverProperty;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DriverPropertyTests
{
	[Fact]
	public void NewGUIGivesTheGroupsControlWithTheHostsSettings()
	{
		Hashtable settings = new Hashtable();
		Host.Settings[7] = settings;
		Driver driver = new Driver();

		// The port and machine groups each get their own panel type, and the three device groups
		// share one.
		Assert.IsType<PortControl>(driver.NewGUI(7, "guiportsio"));
		Assert.IsType<MachineControl>(driver.NewGUI(7, "guimachinesio"));
		foreach (string group in new[] { "guibitdevice", "guiworddevice", "guidsystemdevice" })
		{
			DriverControl control = Assert.IsType<BradeVel.Drivers.DORROZO_MODS.DeviceControl>(driver.NewGUI(7, group));
			Assert.Equal(group, control.Group);
			// Same, not Equal: the control must hold the host's own Hashtable, so later changes to
			// the host settings show through.
			Assert.Same(settings, control.DriverAPIs);
		}
		// An unknown group gives null, which the example host reports as an unknown group.
		Assert.Null(driver.NewGUI(7, "guiunknown"));
	}

	[Fact]
	public void SummariesFollowTheHostsSettings()
	{
		Host.Settings[8] = new Hashtable { { "[sio,baudrate]", "9600" }, { "[sio,databits]", "7" },
			{ "[sio,parity]", "O" }, { "[sio,stopbits]", "2" }, { "[node,station]", "12" } };
		Driver driver = new Driver();

		// The port summary joins the four serial values with commas, in baud, data bits, parity,
		// stop bits order.
		Assert.Equal("9600,7,O,2", driver.GetPropertySummary(8, "[sio,summary]"));
		Assert.Equal("Station 12", driver.GetPropertySummary(8, "[node,summary]"));
		// A key other than the two summary keys gives null rather than a stored value.
		Assert.Null(driver.GetPropertySummary(8, "[sio,baudrate]"));
	}

	[Fact]
	public void NamesComeFromTheDriversStringTable()
	{
		Driver driver = new Driver();

		Assert.Equal("DORROZO_MODS", driver.GetPropertyName(0));
		Assert.Equal("DORROZO", driver.GetPropertyMakerName(0));
	}

	[Fact]
	public void InQuiryIsAnsweredByTheHost()
	{
		Host.Settings[9] = new Hashtable { { "[sio,baudrate]", "19200" } };
		Driver driver = new Driver();

		// The stored string "19200" comes back as a number.
		Assert.Equal(19200u, driver.InQuiry(9, "[sio,baudrate]"));
		// A key the host doesn't hold answers 0 instead of throwing.
		Assert.Equal(0u, driver.InQuiry(9, "[sio,timeout]"));
	}
}
