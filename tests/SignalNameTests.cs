/*
 * Drives the panel's Details button, which opens the modal signal list, then checks the list's
 * records, selection, picking, search, cancel and resizing. Each test builds a panel in a host
 * form through Ui.Panel and clicks Details through Ui.Modal. It asserts inside the callback that
 * runs while the list is open, and Ui.Shown then reads what the panel holds afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.Drivers.DORROZO_MODS;
using Xunit;

public class SignalNameTests
{
	static ListBox List(Form dialog) => Ui.Get<ListBox>(dialog, "lbSignalName");

	/// <summary>
	/// List rows are the address padded to 12 characters and then the signal name, so the text
	/// before the first space is the address.
	/// </summary>
	static string Address(object item) => ((string)item).Split(' ')[0];

	/// Opens the signal list from the Details button of a panel shown with that address.
	static DeviceControl Open(Form host, string group, ushort model, string type, string address, Action<Form> onList)
	{
		DeviceControl panel = Ui.Panel(host, group, model, type, address);
		// Expecting exactly one modal, the list, means no warning came up before it.
		Assert.Equal(new[] { "SignalName" }, Ui.Modal(Ui.Get<Button>(panel, "bnDetails").PerformClick, onList));
		return panel;
	}

	[Fact]
	public void DetailsWarnsWithoutTheSeriesFileAndOpensTheListWithIt()
	{
		using (Form host = new Form())
		{
			DeviceControl panel = Ui.Panel(host, "guiworddevice", 4, "4", "");
			Button details = Ui.Get<Button>(panel, "bnDetails");
			string file = Path.Combine(Path.GetDirectoryName(typeof(DeviceControl).Assembly.Location), "SDF", "PUM.sdf");

			// With the series file moved aside, Details shows a Warning instead of the list. The
			// finally block puts the file back so the next click and other tests find it.
			File.Move(file, file + ".away");
			try
			{
				Assert.Equal(new[] { "Warning" }, Ui.Modal(details.PerformClick));
			}
			finally
			{
				File.Move(file + ".away", file);
			}
			// Even the click that only warned leaves the empty address box filled with "0001".
			Assert.Equal("0001", panel.m_EditAddress.Text);

			Assert.Equal(new[] { "SignalName" }, Ui.Modal(details.PerformClick));
			// Once the list opens, the panel keeps the path of the series file found in the SDF
			// folder next to the assembly.
			Assert.Equal(file, panel.m_strSDFPath);
		}
	}

	/// <summary>
	/// Each row gives the group, series, type and address set on the panel, the record addresses
	/// the list must hold in order, and the one it must select.
	/// </summary>
	[Theory]
	[InlineData("guibitdevice", 2, "40", "0002.05", "00001 10001 300001 310001 400001 400002 410001", "400002")]
	[InlineData("guiworddevice", 0, "3", "0009", "30001 40001 40002", "30001")]
	[InlineData("guidsystemdevice", 0, "4", "0002", "40001 40002", "40002")]
	public void TheListHoldsTheGroupsRecordsAndSelectsThePanelsAddress(string group, ushort model, string type, string address, string records, string selected)
	{
		using (Form host = new Form())
		{
			Open(host, group, model, type, address, dialog =>
			{
				Assert.Equal(records, string.Join(" ", List(dialog).Items.Cast<object>().Select(Address)));
				Assert.Equal(selected, Address(List(dialog).SelectedItem));
				// Only series 0 is checked for a full row text.
				if (model == 0)
					Assert.Contains("40001".PadRight(12) + "Set value", List(dialog).Items.Cast<string>());
			});
		}
	}

	[Fact]
	public void PickingWritesTypeAndAddressWithTheBitPartInTheBitGroup()
	{
		using (Form host = new Form())
		{
			DeviceControl panel = Open(host, "guibitdevice", 2, "40", "0001.05", dialog =>
			{
				// Selecting a row rewrites the panel at once, while the list is still open: row 5
				// keeps the ".05" bit part, and row 1 shows none.
				List(dialog).SelectedIndex = 5;
				Assert.Equal("40 0002.05", Ui.Shown(host));
				List(dialog).SelectedIndex = 1;
				Assert.Equal("1 0001", Ui.Shown(host));
				Ui.Get<Button>(dialog, "btSelect").PerformClick();
				Assert.False(dialog.Visible);
			});
			Assert.Equal("1 0001", Ui.Shown(host));

			Ui.Modal(Ui.Get<Button>(panel, "bnDetails").PerformClick, dialog =>
			{
				ListBox list = List(dialog);
				list.SelectedIndex = 0;
				Rectangle item = list.GetItemRectangle(0);
				// The cursor is placed over row 0 before the protected OnDoubleClick is raised
				// through reflection, so the double click lands on row 0 as a real one would.
				Cursor.Position = list.PointToScreen(new Point(item.X + 5, item.Y + item.Height / 2));
				typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
				Assert.False(dialog.Visible);
			});
			Assert.Equal("0 0001", Ui.Shown(host));
		}
		using (Form host = new Form())
		{
			// Here the address has no bit part, and picking row 5 still writes one as ".00".
			Open(host, "guibitdevice", 0, "4", "0001", dialog => List(dialog).SelectedIndex = 5);
			Assert.Equal("4 0002.00", Ui.Shown(host));
		}
	}

	[Fact]
	public void SearchStepsThroughTheMatchesAndTellsWhenThereIsNone()
	{
		using (Form host = new Form())
		{
			Open(host, "guibitdevice", 2, "40", "0001.05", dialog =>
			{
				Button search = Ui.Get<Button>(dialog, "btSearch");
				Ui.Get<TextBox>(dialog, "tbSearch").Text = "ALARM";
				// A found match opens no window. With the list order 00001 … 400001 400002 410001,
				// the next click steps past 400002 and wraps to 00001.
				Assert.Empty(Ui.Modal(search.PerformClick));
				Assert.Equal("400002", Address(List(dialog).SelectedItem));
				Assert.Empty(Ui.Modal(search.PerformClick));
				Assert.Equal("00001", Address(List(dialog).SelectedItem));

				Ui.Get<TextBox>(dialog, "tbSearch").Text = "pressure";
				// With no match, an Information box shows and the selection stays where it was.
				Assert.Equal(new[] { "Information" }, Ui.Modal(search.PerformClick));
				Assert.Equal("00001", Address(List(dialog).SelectedItem));
				Ui.Get<TextBox>(dialog, "tbSearch").Text = "";
				// Empty search text gives a Warning.
				Assert.Equal(new[] { "Warning" }, Ui.Modal(search.PerformClick));
			});
		}
	}

	[Fact]
	public void CancelPutsTheOldAddressBack()
	{
		using (Form host = new Form())
		{
			Open(host, "guibitdevice", 2, "40", "0001.05", dialog =>
			{
				List(dialog).SelectedIndex = 1;
				// Selecting row 1 had already changed the panel, and Cancel restores the type and
				// address it held before the list opened.
				Ui.Get<Button>(dialog, "btCancel").PerformClick();
				Assert.False(dialog.Visible);
			});
			Assert.Equal("40 0001.05", Ui.Shown(host));
		}
	}

	[Fact]
	public void ResizingMovesTheButtonsAndKeepsTheGapAboveThem()
	{
		using (Form host = new Form())
		{
			Open(host, "guibitdevice", 2, "40", "0001.05", dialog =>
			{
				ListBox list = List(dialog);
				Button select = Ui.Get<Button>(dialog, "btSelect"), cancel = Ui.Get<Button>(dialog, "btCancel");
				int gap = select.Top - list.Bottom, width = list.Width, left = cancel.Left;

				dialog.Size += new Size(60, 80);
				Assert.Equal(new[] { gap, width + 60, left + 60 }, new[] { select.Top - list.Bottom, list.Width, cancel.Left });
				// This step takes the height 70 below where it started, and the gap between the
				// list and the buttons still holds.
				dialog.Size -= new Size(60, 150);
				Assert.Equal(new[] { gap, width, left }, new[] { select.Top - list.Bottom, list.Width, cancel.Left });
			});
		}
	}
}
