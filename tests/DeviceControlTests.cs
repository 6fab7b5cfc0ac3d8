/*
 * Checks, for each device group and series, which device types the panel's combo offers, which
 * entries its table holds, and whether the separator button is shown. When it is shown, the test
 * also checks that the button reads ".".
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using BradeVel.Drivers.DORROZO_MODS;
using Xunit;

public class DeviceControlTests
{
	[Theory]
	[InlineData("guibitdevice", 2, "0 1 30 31 40 41", "128=0 129=1 1=30 3=31 0=40 2=41", true)]
	[InlineData("guiworddevice", 0, "3 4", "1=3 0=4", false)]
	[InlineData("guidsystemdevice", 1, "40 41", "0=40 2=41", false)]
	public void TheGroupAndSeriesGiveTheTypesAndTheSeparator(string group, ushort model, string types, string table, bool separator)
	{
		using (Form host = new Form())
		{
			DeviceControl panel = Ui.Panel(host, group, model, "", "");
			Button sep = (Button)panel.ControlGet("BtnSep");

			Assert.Equal(types, string.Join(" ", panel.m_ComboDeviceType.Items.Cast<string>()));
			// Both sides are sorted before comparing, because a Hashtable enumerates its entries
			// in no set order.
			Assert.Equal(table.Split(' ').OrderBy(e => e), panel.m_Tbl.Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value).OrderBy(e => e));
			Assert.Equal(separator, sep.Visible);
			if (separator)
				Assert.Equal(".", sep.Text);
		}
	}
}
